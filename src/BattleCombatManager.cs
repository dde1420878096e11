/*
 * Resolves combat for the battle. While a link is drawn, it keeps a running preview total. It
 * applies each activated tile's result to the player as buffs and sub-effects. It runs player and
 * enemy attacks as coroutines that play an effect, wait out its timings, apply damage and then
 * attach buffs. A player attack goes through CalcPlayerAttack, which copies the player's combat
 * info, picks the melee or ranged effect and lets CalcPrefix scale the damage or split it into a
 * second hit. PlayerAttack then plays each hit and PlayerRealAttack adds level bonuses. The two
 * pre-battle buff phases report back through FinishSubStep. Init or InitContinue must run first,
 * because every method reads battleManager.
 */
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Effect.SubEffect;
using Assets.Script.Main;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleCombatManager : MonoBehaviour
{
    /// <summary>
    /// Source of Player, Blocks, CurrentStep-driven callbacks and FinishSubStep; set only by Init
    /// or InitContinue.
    /// </summary>
    private BattleManager battleManager;

    /// <summary>
    /// Buff prefabs set in the inspector; RunPrefixAfterEffect looks up the one with ID "b-1" here.
    /// </summary>
    [SerializeField]
    private List<Assets.Script.Buff.BuffBase> BuffList;
    /// <summary>
    /// Key passed to battleManager.FinishSubStep when either buff phase ends.
    /// </summary>
    public string ManagerName
    {
        get
        {
            return "BattleBlockManager";
        }
    }

    public void Init(BattleManager _battleManager)
    {
        battleManager = _battleManager;
    }

    #region 活跃预测
    /// <summary>
    /// Rebuilds a live buff component for each saved player buff from its ID, tag and round count,
    /// and registers it with SetCombatBuff under the same ID.
    /// </summary>
    public void InitContinue(BattleManager _battleManager)
    {
        battleManager = _battleManager;
        //初始化buff
        if (GameManager.Instance.PlayerInfo.Buffs != null)
        {
            foreach (var buff in GameManager.Instance.PlayerInfo.Buffs)
            {
                var buffobj = BlockHelper.GetBuffByID(buff.BuffID);
                // Instantiate returns an Object here, so it is cast to GameObject before the
                // BuffBase component is fetched.
                var buffscript = (Instantiate(buffobj) as GameObject).GetComponent<Assets.Script.Buff.BuffBase>();
                buffscript.Init(buff.SavedTag, battleManager.Blocks, battleManager.Player, buff.SavedRound);
                GameManager.Instance.PlayerInfo.SetCombatBuff(buff.BuffID, buffscript);
            }
        }
    }

    public BlockActiveModel InitActiveTest()
    {
        var model = new BlockActiveModel();
        return model;
    }

    /// <summary>
    /// 更改攻击力改动
    /// </summary>
    public void InitActive()
    {
        // Seeds CombatInfo from the player's base Damage; CalcPlayerAttack later copies
        // CombatInfo, so this must run before an attack is calculated.
        GameManager.Instance.PlayerInfo.CombatInfo.Init(GameManager.Instance.PlayerInfo.Damage);
    }
    /// <summary>
    /// The base damage is added on every call while the first confirmed tile is Attack or Enemy.
    /// With Damage 5 and a tile result of 3, each extension raises the total by 8. The merged total
    /// goes to the UI as the Copy() result rather than as the running model itself.
    /// </summary>
    public void ActiveIncreaseTest(ref BlockActiveModel activeTestResult, ref BlockActiveModel showTestResult, BlockActiveModel blockactiveResult, BlockType firstComfirmType)
    {
        //伤害
        if (firstComfirmType == BlockType.Attack || firstComfirmType == BlockType.Enemy)
        {
            activeTestResult.Damage += GameManager.Instance.PlayerInfo.Damage;
        }
        //合并
        activeTestResult = activeTestResult + blockactiveResult;
        //uiview刷新
        showTestResult = activeTestResult.Copy();
    }
    /// <summary>
    /// Undoes one linked tile; when the link has shrunk back to the player tile, the whole total
    /// is cleared instead of being subtracted.
    /// </summary>
    public void ActiveDescTest(ref BlockActiveModel activeTestResult, ref BlockActiveModel showTestResult, BlockActiveModel blockactiveResult, BlockType lastComfirmType)
    {
        if (lastComfirmType == BlockType.Player)
        {
            activeTestResult.Clear();
        }
        else
        {
            // Relies on the model's subtraction operator to remove exactly what the matching
            // increase added.
            activeTestResult = activeTestResult - blockactiveResult;
        }
        //uiview刷新
        showTestResult = activeTestResult.Copy();
    }

    #endregion

    /// <summary>
    /// 战斗前计算直接跳步的BUFF
    /// </summary>
    /// <returns></returns>
    public float PlayerActiveBuffBeforeMove(IEnumerable<Assets.Script.Data.Model.PlayerBuff> buffs,out bool isBreakMove)
    {
        // isBreakMove ends true if any buff reports a break. The returned time is the longest buff
        // time, so the caller waits once for all of them. Times 0.5 and 1.2 give 1.2; an empty
        // sequence gives 0 and false.
        isBreakMove = false;
        float time = 0f;
        foreach (var buff in buffs)
        {
            bool isBreak = false;
            float t = buff.Buff.PlayerMoveActive(out isBreak);
            if (isBreak) isBreakMove = true;
            if (t > time) time = t;
        }
        return time;
    }

    public bool Active(BaseBlock block)
    {
        // The tile's result is recorded on the player together with the tile's own activation
        // animation time.
        BlockActiveModel Result = block.ActiveBlock();
        GameManager.Instance.PlayerInfo.AddBlockActiveResult(Result, new AnimationConfig()
        {
            AnimationTime = block.AciveAnimationTime()
        });

        //更新checker看看有哪些buff方块有作用
        if(block.BuffList != null && block.BuffList.Count > 0)
        {
            // Lets each buff sitting on the activated tile react to the player linking it.
            foreach (var t in block.BuffList)
            {
                t.LinkActive(battleManager.Player);
            }
        }

        //增加buff
        foreach (var buff in Result.Buffs)
        {
            // Only Self-targeted buffs are applied at activation; buffs aimed at a target are
            // ignored here.
            if (buff.BuffTarget != BuffModel.Target.Self) continue;
            var tmp = Instantiate(buff.Buff).GetComponent<Assets.Script.Buff.BuffBase>();
            tmp.Init(buff.Tag, battleManager.Blocks, battleManager.Player, buff.Round);
            GameManager.Instance.PlayerInfo.AddBuff(tmp, battleManager);
        }

        //Sub效果
        if (Result.SubEffects != null)
        {
            foreach (var s in Result.SubEffects)
            {
                // Each sub-effect instance runs synchronously in Active mode against the activated
                // tile, then destroys itself at once.
                var subEffect = Instantiate(s.SubEffect);
                subEffect.Init(battleManager.Player,block, battleManager.Blocks);
                subEffect.Param = s.Param;
                subEffect.Run(Assets.Script.Effect.SubEffect.BaseSubEffect.RunMode.Active);
                subEffect.DestorySelf();
            }
        }

        // Returns true on every path.
        return true;
    }

    /// <summary>
    /// 直接攻击敌人
    /// </summary>
    /// <param name="enemy"></param>
    /// <returns></returns>
    public IEnumerator PlayerAttack(EnemyBaseBlock enemy)
    {
        //计算攻击设置
        var attacklist = CalcPlayerAttack(enemy);
        // Summed across all hits so that AfterDirectWound sees the whole attack once, after the
        // loop.
        int totalDamage = 0;

        for(int i = 0; i < attacklist.Count;i++)
        {
            var attack = attacklist[i];

            //播放攻击效果
            WoundResultType resultType = WoundResultType.Normal;
            // Decides whether the hit lands with effects and reports the wound type that the
            // effect animation plays.
            bool AcceptEffect = enemy.GetWoundStatus(out resultType);
            attack.Effect.Run(AcceptEffect,resultType);

            //运行子效果
            float subdelay = RunSubEffect(attack, enemy);

            //攻击是有效果的
            yield return new WaitForSeconds(attack.Effect.PrepareTime);
            // Damage is applied only after both PrepareTime and EffectTime have passed, so it
            // lands at the end of the effect animation.
            yield return new WaitForSeconds(attack.Effect.EffectTime);

            //启动攻击实际效果
            DirectWoundResult woundResult = PlayerRealAttack(battleManager.Player, AcceptEffect, resultType, attack, enemy);
            totalDamage += woundResult.TotalDamage;
            //攻击后近接效果
            attack.Effect.AfterAttack(woundResult);

            //敌人中毒状态也算攻击有效果
            if (AcceptEffect)
            {
                // Debuffs are attached only when the enemy accepted the effect.
                RunBuffAfterEffect(attack, enemy);
            }
            //攻击后摇
            float subdelayrest = subdelay - attack.Effect.PrepareTime - attack.Effect.EffectTime;
            // The after-wait is the longer of AfterTime and the sub-effect time still left. With
            // subdelay 2.0, PrepareTime 0.3 and EffectTime 0.5, 1.2 remains. An AfterTime of 0.4
            // therefore waits 1.2, and an AfterTime of 1.5 waits 1.5.
            if(subdelayrest > attack.Effect.AfterTime)
            {
                yield return new WaitForSeconds(subdelayrest);
            }
            else
            {
                yield return new WaitForSeconds(attack.Effect.AfterTime);
            }

            // AfterRun comes before destruction of the effect instance that CalcPlayerAttack
            // created for this hit.
            attack.Effect.AfterRun(woundResult);
            if (attack != null && attack.Effect != null)
                attack.Effect.DestorySelf();
        }
        // The enemy may return an extra delay; it is waited only when positive.
        float afterWoundDelay = enemy.AfterDirectWound(totalDamage, battleManager.Player);
        if (afterWoundDelay > 0)
        {
            yield return new WaitForSeconds(afterWoundDelay);
        }

    }

    /// <summary>
    /// Starts each sub-effect as its own coroutine without blocking. It returns the longest
    /// RunDelay plus PrepareTime, EffectTime and AfterTime, so the caller can wait for the slowest
    /// one. No sub-effects gives 0.
    /// </summary>
    private float RunSubEffect(BlockActiveModel attack, BaseBlock enemy)
    {
        float maxDelay = 0;
        //运行子效果
        foreach (var sub in attack.SubEffects)
        {
            var t = sub.RunDelay + sub.SubEffect.PrepareTime +
                sub.SubEffect.EffectTime + sub.SubEffect.AfterTime;
            if (t > maxDelay) maxDelay = t;
            StartCoroutine(runSingleSubEffect(sub, enemy));
        }
        return maxDelay;
    }

    private IEnumerator runSingleSubEffect(SubEffectModel sub, BaseBlock target)
    {
        // Each sub-effect waits its own RunDelay, then runs in InCombat mode with the player as
        // source and the enemy as target.
        yield return new WaitForSeconds(sub.RunDelay);
        var effect = Instantiate(sub.SubEffect);
        effect.Init(battleManager.Player, target, battleManager.Blocks);
        effect.Param = sub.Param;
        effect.Run(Assets.Script.Effect.SubEffect.BaseSubEffect.RunMode.InCombat);
        effect.DestorySelf();
    }

    /// <summary>
    /// 计算玩家攻击
    /// </summary>
    /// <param name="enemy"></param>
    /// <returns></returns>
    public List<BlockActiveModel> CalcPlayerAttack(EnemyBaseBlock enemy)
    {
        var result = new List<BlockActiveModel>();

        // CalcPrefix rewrites Damage on the model it receives, and it receives this Copy() result
        // rather than CombatInfo.
        var cloneAM = GameManager.Instance.PlayerInfo.CombatInfo.Copy();
        // Tiles beyond one step from the player switch to the ranged effect and its parameter.
        bool isNear = BlockHelper.IsNearbyWithCenter(battleManager.Player.BattlePos, enemy.BattlePos,1);
        //全局默认攻击区分
        if (!isNear)
        {
            cloneAM.Effect = cloneAM.RangeEffect;
            cloneAM.EffectParam = cloneAM.RangeEffectParam;
            cloneAM.RangeEffectQuality = cloneAM.RangeEffectQuality;
        }
        //如果是默认攻击
        if (cloneAM.Effect == null)
        {
            // With no effect configured, the player's MainAttackEffect is the fallback.
            var defaultEffect = battleManager.Player.MainAttackEffect as BaseEffect;
            cloneAM.Effect = defaultEffect;
        }

        result = CalcPrefix(cloneAM, enemy);
        for(int i = 0; i < result.Count; i++)
        {
            // Entries hold effect prefabs, so each is replaced by an instance set up with player,
            // enemy, blocks, its parameter and that hit's damage.
            var achieveEffect = Instantiate(result[i].Effect).GetComponent<BaseEffect>();
            result[i].Effect = achieveEffect;
            result[i].Effect.Init(battleManager.Player, enemy,battleManager.Blocks);
            result[i].Effect.Param = result[i].EffectParam;
            result[i].Effect.CurrentDamageInCombat = result[i].Damage;
        }

        return result;
    }

    /// <summary>
    /// 攻击后附加debuff
    /// </summary>
    /// <param name="attack"></param>
    /// <param name="enemy"></param>
    public void RunBuffAfterEffect(Assets.Script.Data.Model.BlockActiveModel attack, Assets.Script.Block.Base.EnemyBaseBlock enemy)
    {
        //增加buff
        foreach (var buff in attack.Buffs)
        {
            // A buff is instantiated and initialised on the enemy for every entry, but only
            // Target-targeted ones are added to the enemy.
            var buffins = Instantiate(buff.Buff).GetComponent<Assets.Script.Buff.BuffBase>();
            buffins.Init(buff.Tag, battleManager.Blocks, enemy, buff.Round);
            if (buff.BuffTarget == BuffModel.Target.Target)
                enemy.AddBuff(buffins);
        }
    }

    /// <summary>
    /// 计算伤害前缀
    /// </summary>
    /// <param name="BAM"></param>
    /// <param name="enemy"></param>
    /// <returns></returns>
    public List<BlockActiveModel> CalcPrefix(BlockActiveModel BAM, EnemyBaseBlock enemy)
    {
        // The first entry is BAM itself, changed in place below; a split prefix appends a second
        // hit.
        var res = new List<BlockActiveModel>();
        res.Add(BAM);
        //全局攻撃力
        if (BAM.Prefixs.Contains(Prefix.ThreeTimesAttack))
        {
            // ThreeTimes takes precedence over TwoTimes, and the result then stacks with the burn
            // and health multipliers. Base 10 with ThreeTimes, a burning enemy and FatAttackPlus
            // at half health gives 10×3×2×2 = 120.
            BAM.Damage = BAM.Damage * 3;
        }
        else if (BAM.Prefixs.Contains(Prefix.TwoTimesAttack))
        {
            BAM.Damage = BAM.Damage * 2;
        }
        //带有烧伤的敌人双倍攻击
        if (BAM.Prefixs.Contains(Prefix.TwoTimesWithBurn))
        {
            bool hasBurnBuff = false;
            // Any BurnBuffScript among the enemy's buffs enables the doubling.
            foreach (var buff in enemy.BuffList)
            {
                if (buff is BurnBuffScript)
                {
                    hasBurnBuff = true;
                    break;
                }
            }
            if (hasBurnBuff)
                BAM.Damage *= 2;
        }
        //满血加成
        if (BAM.Prefixs.Contains(Prefix.FatAttackPlus))
        {
            // Inclusive at half health: HpMax 100 with CurrentHp 50 qualifies.
            if (GameManager.Instance.PlayerInfo.CurrentHp >= GameManager.Instance.PlayerInfo.HpMax * 0.5f)
            {
                BAM.Damage = BAM.Damage * 2;
            }
        }
        else if (BAM.Prefixs.Contains(Prefix.FatAttack))
        {
            if (GameManager.Instance.PlayerInfo.CurrentHp >= GameManager.Instance.PlayerInfo.HpMax * 0.5f)
            {
                // Truncated to int, so 7 becomes 10 (from 10.5).
                BAM.Damage = (int)(BAM.Damage * 1.5f);
            }
        }
        //拆单前缀
        if (BAM.Prefixs.Contains(Prefix.DoubleAttack) || BAM.Prefixs.Contains(Prefix.DoubleAttackPlus))
        {
            // The second hit takes a fraction of the already multiplied damage, and DoubleAttack
            // wins if both prefixes are present. 50 gives 10 at 0.2 or 20 at 0.4; 3 gives 0 at
            // 0.2.
            var helper = BAM.Copy();
            if (BAM.Prefixs.Contains(Prefix.DoubleAttack))
            {
                helper.Damage = (int)(helper.Damage * 0.2f);
            }
            else
            {
                helper.Damage = (int)(helper.Damage * 0.4f);
            }
            //如果是天羽剑在怪物身上则更改效果
            if (enemy != null && BAM.Effect is NormalEffect1Script)
            {
                var effect = battleManager.Player.SecondAttackEffect as BaseEffect;
                helper.Effect = effect;
            }
            res.Add(helper);
        }

        return res;
    }

    /// <summary>
    /// 玩家直接攻击
    /// </summary>
    /// <param name="player"></param>
    /// <param name="AcceptEffect"></param>
    /// <param name="resultType"></param>
    /// <param name="attackmodel"></param>
    /// <param name="enemy"></param>
    /// <returns></returns>
    public DirectWoundResult PlayerRealAttack(PlayerBaseBlock player, bool AcceptEffect, WoundResultType resultType, BlockActiveModel attackmodel, EnemyBaseBlock enemy)
    {
        int damage = attackmodel.Damage;

        //ドキュメント.txtの150
        if (GameManager.Instance.PlayerInfo.LvStatus.IncreaseDmgOnRange> 0)
        {
            // The ranged bonus applies when the enemy is more than one step away on either axis,
            // so diagonal neighbours count as near.
            if (Mathf.Abs(player.BattlePosX - enemy.BattlePosX) > 1 || Mathf.Abs(player.BattlePosY - enemy.BattlePosY) > 1)
            {
                damage += GameManager.Instance.PlayerInfo.LvStatus.IncreaseDmgOnRange;
            }
        }
        //ドキュメント.txtの153
        if (damage > 0 && enemy.Enemyquality == EnemyQuality.Elite
            && GameManager.Instance.PlayerInfo.LvStatus.ImporveDmgToElite> 0)
        {
            // The percentage bonus is at least 1 once it applies. With damage 10 and
            // ImporveDmgToElite 5, 0.5 truncates to 0, is raised to 1 and gives 11. Zero damage
            // gets no bonus.
            int t = (int)(damage * (GameManager.Instance.PlayerInfo.LvStatus.ImporveDmgToElite/ 100f));
            if (t < 1) t = 1;
            damage += t;
        }
        //ドキュメント.txtの154
        if (damage > 0 && enemy.Enemyquality == EnemyQuality.Boss
            && GameManager.Instance.PlayerInfo.LvStatus.ImporveDmgToBoss> 0)
        {
            int t = (int)(damage * (GameManager.Instance.PlayerInfo.LvStatus.ImporveDmgToBoss / 100f));
            if (t < 1) t = 1;
            damage += t;
        }

        // Each rate is clamped to 0..1 and taken from the enemy's current value, then the flat
        // amount is added and the sum truncated. ShieldCurrent 40, rate 0.25 and ShieldDamage 3
        // give 13.
        float rateShieldDamage = Mathf.Clamp01(attackmodel.ShieldDamageRate);
        float shieldDmg = enemy.ShieldCurrent * rateShieldDamage + attackmodel.ShieldDamage;
        float rateHealthDamage = Mathf.Clamp01(attackmodel.HealthDamageRate);
        float healthDmg = enemy.HpCurrent * rateHealthDamage + attackmodel.HealthDamage;

        DirectWoundResult res = enemy.DirectWound(player, AcceptEffect, resultType, damage, (int)shieldDmg, (int)healthDmg);

        //UIView内容
        return res;
    }

    #region 战斗阶段
    /// <summary>
    /// 敌人攻击
    /// </summary>
    /// <returns></returns>
    public IEnumerator EnemyAttack(EnemyBaseBlock enemy, int currentAP)
    {
        //计算攻击设置
        var attacklist = enemy.CalcEnemyAttack(currentAP);
  
        // Null slots in the enemy's attack array are skipped. Timing matches PlayerAttack, but
        // prefix after-effects run once the after-wait ends and no total is reported.
        for (int i = 0; i < attacklist.Length; i++)
        {
            if (attacklist[i] == null) continue;
            WoundResultType resultType = WoundResultType.Normal;
            // The player's own wound status decides whether enemy buffs land.
            bool AcceptEffect = GameManager.Instance.PlayerInfo.GetWoundStatus(out resultType);
            var attack = attacklist[i];
            attack.Effect.Run(AcceptEffect, resultType);
            //运行子效果
            float subdelay = RunEnemySubEffect(enemy, attack);

            yield return new WaitForSeconds(attack.Effect.PrepareTime);
            yield return new WaitForSeconds(attack.Effect.EffectTime);
            EnemyRealAttack(enemy, AcceptEffect, resultType, attack);

            //伤害时才附带特效
            if (AcceptEffect)
            {
                EnemyRunBuffAfterEffect(attack);
            }

            float subdelayrest = subdelay - attack.Effect.PrepareTime - attack.Effect.EffectTime;
            if (subdelayrest > attack.Effect.AfterTime)
            {
                yield return new WaitForSeconds(subdelayrest);
            }
            else
            {
                yield return new WaitForSeconds(attack.Effect.AfterTime);
            }
            RunPrefixAfterEffect(attack);
            if (attack != null && attack.Effect != null)
                attack.Effect.DestorySelf();
        }
    }

    /// <summary>
    /// 敌人攻击后附加buff
    /// </summary>
    /// <param name="attack"></param>
    public void EnemyRunBuffAfterEffect(BlockActiveModel attack)
    {
        //增加buff
        foreach (var buff in attack.Buffs)
        {
            // The buff objects from the model are initialised on the player and added as they are,
            // without instantiation; only Target-targeted ones are added.
            buff.Buff.Init(buff.Tag, battleManager.Blocks, battleManager.Player, buff.Round);
            if (buff.BuffTarget == BuffModel.Target.Target)
                GameManager.Instance.PlayerInfo.AddBuff(buff.Buff, battleManager);
        }
    }

    /// <summary>
    /// FireNova puts buff b-1 on every non-enemy, non-event, non-player tile within Manhattan
    /// distance 2 of the target, using tag 2 and 99 rounds.
    /// </summary>
    public void RunPrefixAfterEffect(BlockActiveModel attack)
    {
        if (attack.Prefixs.Contains(Prefix.FireNova))
        {
            //火焰星
            var buff = BuffList.Find(t => t.ID == "b-1");
            if (buff != null)
            {
                foreach (var block in battleManager.Blocks)
                {
                    // 上下左右两格皆设置。
                    if (Mathf.Abs(block.BattlePos.x - attack.Target.BattlePos.x) + Mathf.Abs(block.BattlePos.y - attack.Target.BattlePos.y) <= 2 &&
                        block.MainType != BlockType.Enemy &&
                        block.MainType != BlockType.Event &&
                        block.MainType != BlockType.Player)
                    {
                        // Each affected tile gets its own instance.
                        var newBuff = Instantiate(buff);
                        newBuff.Init(2, battleManager.Blocks, block, 99);
                        block.AddBuff(newBuff);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 运行子效果
    /// </summary>
    /// <param name="enemy"></param>
    /// <param name="attack"></param>
    private float RunEnemySubEffect(EnemyBaseBlock enemy, BlockActiveModel attack)
    {
        // Mirrors RunSubEffect with the enemy as source and the player as target.
        float maxDelay = 0;
        foreach (var sub in attack.SubEffects)
        {
            var t = sub.RunDelay + sub.SubEffect.PrepareTime +
                sub.SubEffect.EffectTime + sub.SubEffect.AfterTime;
            if (t > maxDelay) maxDelay = t;
            StartCoroutine(runSingleEnemySubEffect(enemy, sub, battleManager.Player));
        }
        return maxDelay;
    }

    private IEnumerator runSingleEnemySubEffect(EnemyBaseBlock enemy, SubEffectModel sub, BaseBlock target)
    {
        yield return new WaitForSeconds(sub.RunDelay);
        var effect = Instantiate(sub.SubEffect) as BaseSubEffect;
        effect.Init(enemy, target, battleManager.Blocks);
        effect.Param = sub.Param;
        effect.Run(Assets.Script.Effect.SubEffect.BaseSubEffect.RunMode.InCombat);
        effect.DestorySelf();
    }

    public void EnemyRealAttack(EnemyBaseBlock enemy, bool AcceptEffect, WoundResultType resultType, BlockActiveModel attackmodel)
    {
        int damage = attackmodel.Damage;
        // Enemy damage goes to the player unchanged; no bonuses apply on this side.
        GameManager.Instance.PlayerInfo.DirectWound(enemy, battleManager.Player, AcceptEffect,resultType, damage);
    }
    #endregion

    #region 主角战斗前Buff阶段

    public void PlayerReady()
    {
        // Runs the player buff phase as a coroutine that ends by calling FinishSubStep.
        StartCoroutine(ActiveBuff());
    }

    IEnumerator ActiveBuff()
    {
        // delay is 0, so each buff's BuffActive receives an offset of 0. The phase waits once for
        // the longest runtime any buff returns.
        float delay = 0f;
        float totaldelay = 0;
        for (int i = 0; i < GameManager.Instance.PlayerInfo.Buffs.Count; i++)
        {
            yield return new WaitForSeconds(i*delay);
            var buff = GameManager.Instance.PlayerInfo.Buffs[i].Buff;
            // Entries whose buff no longer exists are skipped here and removed after the wait.
            if (buff == null) continue;
            float runtime = buff.BuffActive(i * delay);
            totaldelay = runtime > totaldelay ? runtime : totaldelay; 
        }
        yield return new WaitForSeconds(totaldelay);
        // Cleared only after every buff has finished, so the indices used in the loop stay valid
        // while it runs.
        GameManager.Instance.PlayerInfo.Buffs.RemoveAll(t => t.Buff == null);
        battleManager.FinishSubStep(ManagerName);
    }
    #endregion
    #region 同色块Buff阶段

    public void BlockReady()
    {
        StartCoroutine(BlockActiveBuff());
    }

    IEnumerator BlockActiveBuff()
    {
        //本来设定是有动画的，但是直接省略
        float totaldelay = 0f;
        //播放BUFF
        var blocklist = battleManager.Blocks.FindAll(t => t.BuffList.Count > 0);
        // Only tiles carrying buffs are played. The phase waits the longest returned time plus 0.1
        // s, then clears buffs on that same list before reporting completion.
        foreach (var block in blocklist)
        {
            float t = block.ActiveBuff();
            if(t > totaldelay)
            {
                totaldelay = t;
            }
        }
        //播放完成后，清除buff
        yield return new WaitForSeconds(totaldelay + 0.1f);
        foreach (var block in blocklist)
        {
            block.ClearBuff();
        }
        battleManager.FinishSubStep(ManagerName);
    }
    #endregion
}
