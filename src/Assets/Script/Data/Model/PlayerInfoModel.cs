/*
 * Holds the player's run state (HP, shield, damage, defence rates, coin, owned blocks, buffs and
 * kill counters) and applies combat changes to it, raising events for listeners. A hit flows from
 * GetWoundStatus, which rolls dodge, obstruct and block, into DirectWound. DirectWound scales the
 * damage, drains shield first and then HP, fires OnWound and speech, and reflects damage back.
 * Heals, coin and shield changes come in through AddBlockActiveResult or the AddCombat methods.
 * The HP setter clamps values and spends a single revive through LvStatus.Reborn before marking
 * death. Buffs are stored as PlayerBuff entries, and a new buff with the same ID is merged into
 * the existing one.
 */
using Assets.Script.Buff;
using Assets.Script.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace Assets.Script.Data.Model
{
    /// <summary>
    /// 玩家属性模型
    /// </summary>
    public class PlayerInfoModel
    {
        public delegate void AttrChangeDelegate(PlayerInfoModel sender, AnimationConfig AnimationConfig);
        public delegate void BuffChangeDelegate(PlayerInfoModel sender, BuffBase buff,string buffkey);
        public delegate void SpeechDelegate(PlayerInfoModel sender, PlayerSpeechText[] text);
        /// <summary>
        /// Unlike the other delegates, this one carries the attacking block rather than the model.
        /// IndirectWound passes null as origin, so handlers must accept a null origin.
        /// </summary>
        public delegate void WoundDelegate(BaseBlock origin, WoundResultType woundResultType, int wound);
        public delegate void WoundResultDelegate(PlayerInfoModel sender);

        /// <summary>
        /// OnCurrentHpChange and OnCurrentShieldChange receive the caller's AnimationConfig. The
        /// HpMax, ShieldMax and Damage setters send a new default AnimationConfig instead.
        /// </summary>
        public event AttrChangeDelegate OnHpMaxChange;
        public event AttrChangeDelegate OnCurrentHpChange;
        public event AttrChangeDelegate OnShieldMaxChange;
        public event AttrChangeDelegate OnCurrentShieldChange;
        public event AttrChangeDelegate OnNormalBlockKeysChange;
        public event AttrChangeDelegate OnRareBlockKeysChange;
        public event AttrChangeDelegate OnEpicBlockKeysChange;
        public event AttrChangeDelegate OnCoinChange;
        public event AttrChangeDelegate OnDamageChange;
        public event AttrChangeDelegate OnEpicPercentChange;
        public event AttrChangeDelegate OnRarePercentChange;

        public event BuffChangeDelegate OnBuffAdd;
        public event WoundDelegate OnWound;
        public event SpeechDelegate OnSpeech;

        public event WoundResultDelegate OnBlock;
        public event WoundResultDelegate OnObstruct;
        public event WoundResultDelegate OnDodge;

        /// <summary>
        /// 职业
        /// </summary>
        [SerializeField]
        private PlayerClass playerclass;
        public PlayerClass Playerclass { get => playerclass; set => playerclass = value; }

        [SerializeField]
        private StageText stage = StageText.CurseCave;
        public StageText Stage { get => stage; set => stage = value; }

        /// <summary>
        /// 是否保存过
        /// </summary>
        [SerializeField]
        private bool hasSaved;
        public bool HasSaved { get => hasSaved; set => hasSaved = value; }

        /// <summary>
        /// 玩家已获得的普通方块
        /// </summary>
        [SerializeField]
        private List<PlayerOwnedBlock> normalBlocks = new List<PlayerOwnedBlock>();
        /// <summary>
        /// Its size is capped by CurrentNormalSlot in AddBlock. ChangeBlock and ChangeLearnBlock
        /// add to it without checking that cap.
        /// </summary>
        public List<PlayerOwnedBlock> NormalBlocks { get => normalBlocks; set => normalBlocks = value; }

        /// <summary>
        /// 玩家已获得的稀有方块
        /// </summary>
        [SerializeField]
        private List<PlayerOwnedBlock>  rareBlocks = new List<PlayerOwnedBlock>();
        public List<PlayerOwnedBlock> RareBlocks { get => rareBlocks; set => rareBlocks = value; }

        /// <summary>
        /// 玩家已获得的史诗方块
        /// </summary>
        [SerializeField]
        private List<PlayerOwnedBlock> epicBlocks = new List<PlayerOwnedBlock>();
        public List<PlayerOwnedBlock> EpicBlocks { get => epicBlocks; set => epicBlocks = value; }

        [SerializeField]
        private List<KeyValueModel> blockRateList = new List<KeyValueModel>();

        /// <summary>
        /// 玩家出生Hp（不变）
        /// </summary>
        [SerializeField]
        private int originHp;
        public int OriginHp { get => originHp; set => originHp = value; }

        /// <summary>
        /// 玩家当前最大Hp
        /// </summary>
        [SerializeField]
        private int hpMax;
        /// <summary>
        /// Changing the cap shifts current HP by the same delta, writing the field directly and
        /// skipping the CurrentHp clamps and revive logic. Example: raising 100 to 120 with 80 HP
        /// gives 100 HP; lowering 100 to 90 with 95 HP gives 85 HP.
        /// </summary>
        public int HpMax
        {
            get => hpMax;
            set
            {
                var heal = value - hpMax;
                hpMax = value;
                currentHp += heal;
                OnHpMaxChange?.Invoke(this,new AnimationConfig());
            }
        }

        /// <summary>
        /// 玩家是否已死亡
        /// </summary>
        private bool isDead;
        /// <summary>
        /// Set to true only by the CurrentHp setter, and nothing in this class sets it back. After
        /// death, every CurrentHp assignment is ignored.
        /// </summary>
        public bool IsDead { get { return isDead; } }

        /// <summary>
        /// 当前Hp
        /// </summary>
        [SerializeField]
        private int currentHp;
        public int CurrentHp
        {
            get => currentHp;
            private set
            {
                // Once dead, all HP writes are dropped, including the refill in ResetPlayer and
                // any heal.
                if(isDead)
                {
                    return;
                }
                currentHp = value;
                //复活
                if (currentHp < 0)
                {
                    // A Reborn value of 1 means a revive is available. It is spent by setting
                    // Reborn to 2, and HP becomes 20% of HpMax, truncated: HpMax 95 gives 19. Any
                    // other value leaves the player dead at 0. Only a negative value enters this
                    // branch, so landing on exactly 0 HP does not mark death.
                    if (LvStatus.Reborn == 1)
                    {
                        currentHp = (int)(HpMax * 0.2f);
                        LvStatus.Reborn = 2;
                    }
                    else
                    {
                        currentHp = 0;
                        isDead = true;
                    }
                        
                }
                // The upper clamp runs after the revive branch, so a heal never leaves HP above
                // HpMax.
                if (currentHp > HpMax)
                {
                    currentHp = HpMax;
                }
                
            }
        }

        /// <summary>
        /// 出生护盾（不变）
        /// </summary>
        [SerializeField]
        private int originShield;
        public int OriginShield { get => originShield; set => originShield = value; }

        /// <summary>
        /// 护盾上限
        /// </summary>
        [SerializeField]
        private int shieldMax;
        /// <summary>
        /// Unlike HpMax, this setter leaves current shield untouched. Lowering the cap can
        /// therefore leave current shield above it, and AddCombatShield then refuses further gains
        /// until the shield drops below the cap.
        /// </summary>
        public int ShieldMax
        {
            get => shieldMax;
            set
            {
                var heal = value - shieldMax;
                shieldMax = value;
                OnShieldMaxChange?.Invoke(this, new AnimationConfig());
            }
            
        }

        /// <summary>
        /// 当前护盾
        /// </summary>
        [SerializeField]
        private int currentShield;
        public int CurrentShield
        {
            get => currentShield;
            // Only a floor of 0 is applied here; the cap on gains is enforced in AddCombatShield.
            private set {
                currentShield = value;
                if(currentShield<0)
                {
                    currentShield = 0;
                }
            }
        }

        /// <summary>
        /// 当前普通物品栏数
        /// </summary>
        [SerializeField]
        private int currentNormalSlot;
        /// <summary>
        /// AddBlock compares this count against NormalBlocks.Count and refuses a new normal block
        /// once they are equal.
        /// </summary>
        public int CurrentNormalSlot { get => currentNormalSlot; set => currentNormalSlot = value; }

        /// <summary>
        /// 当前稀有物品栏数
        /// </summary>
        [SerializeField]
        private int currentRareSlot;
        public int CurrentRareSlot { get => currentRareSlot; set => currentRareSlot = value; }

        /// <summary>
        /// 当前史诗物品册数
        /// </summary>
        [SerializeField]
        private int currentEpicSlot;
        public int CurrentEpicSlot { get => currentEpicSlot; set => currentEpicSlot = value; }


        /// <summary>
        /// 出生攻击力（不变）
        /// </summary>
        [SerializeField]
        private int damageOrigin;
        public int DamageOrigin { get => damageOrigin; set => damageOrigin = value; }

        /// <summary>
        /// 攻击力
        /// </summary>
        [SerializeField]
        private int damage;
        public int Damage
        {
            get => damage;
            set
            {
                damage = value;
                OnDamageChange?.Invoke(this, new AnimationConfig());
            }
        }

        /// <summary>
        /// 格挡率
        /// </summary>
        [SerializeField]
        private float blockRate;
        /// <summary>
        /// This rate, like the obstruct and dodge rates, is a probability compared with
        /// Random.Range(0f, 1f) in GetWoundStatus. Only negative values are clamped, so a value of
        /// 1 or more makes the roll always succeed.
        /// </summary>
        public float BlockRate
        {
            get => blockRate;
            set
            {
                blockRate = value;
                if(blockRate<0)
                {
                    blockRate = 0;
                }
            }
        }

        /// <summary>
        /// 遮挡率
        /// </summary>
        [SerializeField]
        private float obstructRate;
        public float ObstructRate
        {
            get => obstructRate;
            set
            {
                obstructRate = value;
                if (obstructRate<0)
                {
                    obstructRate = 0;
                }
            }
        }

        /// <summary>
        /// 闪避率
        /// </summary>
        [SerializeField]
        private float dodgeRate;
        public float DodgeRate
        {
            get => dodgeRate;
            set
            {
                dodgeRate = value;
                if (dodgeRate<0)
                {
                    dodgeRate = 0;
                }
            }
        }

        /// <summary>
        /// 治疗倍率
        /// </summary>
        [SerializeField]
        private float healRate = 1;
        /// <summary>
        /// Multiplies every heal passed to AddCombatHp; the default of 1 leaves heals unchanged.
        /// </summary>
        public float HealRate { get => healRate; set => healRate = value; }

        /// <summary>
        /// 护盾转换率
        /// </summary>
        [SerializeField]
        private int absorbRate;
        public int AbsorbRate { get => absorbRate; set => absorbRate = value; }

        /// <summary>
        /// 反伤倍率
        /// </summary>
        [SerializeField]
        private float reflectDamageRate;
        /// <summary>
        /// DirectWound clamps this rate to the range 0 to 1 before reflecting, so larger values act
        /// as 1.
        /// </summary>
        public float ReflectDamageRate { get => reflectDamageRate; set => reflectDamageRate = value; }

        /// <summary>
        /// 玩家当前金币
        /// </summary>
        [SerializeField]
        private int coin;
        /// <summary>
        /// Setting this property directly raises no event; AddCombatCoin is the path that fires
        /// OnCoinChange.
        /// </summary>
        public int Coin
        {
            get => coin;
            set
            {
                coin = value;
            }
        }

        /// <summary>
        /// 强化概率上升率
        /// </summary>
        [SerializeField]
        private int epicPercent;
        public int EpicPercent { get => epicPercent; set => epicPercent = value; }

        /// <summary>
        /// 强化概率上升率
        /// </summary>
        [SerializeField]
        private int rarePercent;
        public int RarePercent { get => rarePercent; set => rarePercent = value; }

        [SerializeField]
        private List<PlayerBuff> buffs;
        /// <summary>
        /// The list is created on first access when the field is null, so callers always get a
        /// list.
        /// </summary>
        public List<PlayerBuff> Buffs
        {
            get
            {
                if (buffs == null)
                {
                    buffs = new List<PlayerBuff>();
                }
                return buffs;
            }
            set => buffs = value;
        }

        /// <summary>
        /// 刷新消耗金币
        /// </summary>
        [SerializeField]
        private int upgradeCoin = 50;
        /// <summary>
        /// Base price of a refresh. UpgradeOnce raises it by 50 each time, and GetUpgradeCoin
        /// applies the discount to it.
        /// </summary>
        public int UpgradeCoinOrigin { get => upgradeCoin; set => upgradeCoin = value; }


        /// <summary>
        /// 史诗槽上限
        /// </summary>
        [SerializeField]
        private int epicMax = 1;
        public int EpicMax { get => epicMax; set => epicMax = value; }

        /// <summary>
        /// 稀有槽上限
        /// </summary>
        [SerializeField]
        private int rareMax = 1;
        public int RareMax { get => rareMax; set => rareMax = value; }

        /// <summary>
        /// 刷一次后实际的钱
        /// </summary>
        private int UpgradeCoinReal;

        /// <summary>
        /// 是否有折扣
        /// </summary>
        private bool HaveDiscount;

        /// <summary>
        /// 关卡难度
        /// </summary>
        [SerializeField]
        private int currentGameLevel;
        public int CurrentGameLevel { get => currentGameLevel; set => currentGameLevel = value; }


        /// <summary>
        /// 玩家大厅状态
        /// </summary>
        [SerializeField]
        private LevelStatus lvStatus;
        /// <summary>
        /// Supplies the revive flag and the percentage chances, rolled as integers 1 to 100, for
        /// the shield-based defences, the range dodge, the flat shield reduction and debuff
        /// resistance.
        /// </summary>
        public LevelStatus LvStatus { get => lvStatus; set => lvStatus = value; }

        /// <summary>
        /// 初始化玩家属性
        /// </summary>
        /// <param name="hp"></param>
        /// <param name="shield"></param>
        /// <param name="damage"></param>
        public void Init(int hp,int shield,int damage)
        {
            // Order matters. The HpMax setter adds the delta from the old cap to currentHp, and
            // CurrentHp then sets the value explicitly through the clamping setter. The shield
            // starts empty with only its cap set. The HpMax, ShieldMax and Damage setters each
            // fire their change event here.
            int curret = hp;

            OriginHp = curret;
            HpMax = curret;
            CurrentHp = curret;

            curret = shield;

            OriginShield = curret;
            ShieldMax = curret;
            CurrentShield = 0;

            curret = damage;
            DamageOrigin = curret;
            Damage = curret;
        }

        /// <summary>
        /// 设置初始血量
        /// </summary>
        /// <param name="hp"></param>
        public void SetHpCurrent(int hp)
        {
            // Goes through the CurrentHp setter, so the value is clamped to HpMax, a negative
            // value triggers revive or death, and the call is ignored after death. No event is
            // fired.
            CurrentHp = hp;
        }

        /// <summary>
        /// 经典模式数据
        /// </summary>
        [SerializeField]
        private int totalKill;
        public int TotalKill { get => totalKill; set => totalKill = value; }
        [SerializeField]
        private int totalEliteKill;
        public int TotalEliteKill { get => totalEliteKill; set => totalEliteKill = value; }
        [SerializeField]
        private int bossKill;
        public int BossKill { get => bossKill; set => bossKill = value; }
        [SerializeField]
        private int totalRound;
        public int TotalRound { get => totalRound; set => totalRound = value; }

        /// <summary>
        /// 战斗属性
        /// </summary>
        [NonSerialized]
        private BlockActiveModel combatInfo;
        /// <summary>
        /// The field is not serialized and is created on first read, so the combat totals restart
        /// empty for each new instance.
        /// </summary>
        public BlockActiveModel CombatInfo
        {
            get
            {
                if (combatInfo == null)
                {
                    combatInfo = new BlockActiveModel();
                }
                return combatInfo;
            }
            private set => combatInfo = value;
        }

        /// <summary>
        /// 添加战斗中的属性
        /// </summary>
        /// <param name="model"></param>
        public void AddBlockActiveResult(BlockActiveModel model,AnimationConfig config)
        {
            // The whole model is added to the combat totals through BlockActiveModel's + operator.
            // Coin, heal and shield are then applied one by one, each only when nonzero, so no
            // needless change events fire.
            combatInfo += model;
            if (model.Coin != 0)
            {
                AddCombatCoin(model.Coin,config);
            }
            if (model.HpRecover != 0)
            {
                AddCombatHp(model.HpRecover, config);
            }
            if (model.Shield != 0)
            {
                AddCombatShield(model.Shield, config);
            }

        }

        /// <summary>
        /// 添加战斗中的金币
        /// </summary>
        /// <param name="coin"></param>
        public void AddCombatCoin(int coin, AnimationConfig config)
        {

            Coin += coin;
            OnCoinChange?.Invoke(this,config);
        }

        /// <summary>
        /// 添加战斗中的护盾
        /// </summary>
        /// <param name="shield"></param>
        public void AddCombatShield(int shield, AnimationConfig config)
        {
            //已满
            if (shield >= 0 && CurrentShield >= ShieldMax)
            {
                return;
            }

            // A loss skips animation and relies on the setter's floor at 0. A gain animates and is
            // capped at ShieldMax: 8 shield with a cap of 10 plus 5 becomes 13, then 10. A gain of
            // zero or more while already at or above the cap returns earlier with no event. The
            // caller's config object is modified.
            if (shield < 0)
            {
                config.NeedAnimation = false;
                CurrentShield += shield;
                OnCurrentShieldChange?.Invoke(this,config);
            }
            else
            {
                config.NeedAnimation = true;
                CurrentShield += shield;
                if(CurrentShield > ShieldMax)
                {
                    CurrentShield = ShieldMax;
                }
                OnCurrentShieldChange?.Invoke(this,config);
            }
            
        }

        /// <summary>
        /// 添加战斗中的回血
        /// </summary>
        /// <param name="hp"></param>
        public void AddCombatHp(int hp, AnimationConfig config)
        {
            // The heal is scaled by HealRate and truncated: 15 at a rate of 1.5 gives 22. The
            // setter then clamps the result to HpMax and ignores the call if the player is dead.
            CurrentHp += (int)(hp * HealRate);

            // The event fires even when the setter dropped the change because the player is dead.
            OnCurrentHpChange?.Invoke(this, config);

            SetHealSpeech();
        }

        /// <summary>
        /// 添加战斗中的受伤
        /// </summary>
        /// <param name="hp"></param>
        private void CombatHpWound(int hp, AnimationConfig config)
        {
            // Subtracts raw damage, with no HealRate scaling. The setter handles the revive or
            // death when the result goes below zero.
            CurrentHp -= hp;
            OnCurrentHpChange?.Invoke(this,config);

        }

        /// <summary>
        /// 添加战斗中的词缀
        /// </summary>
        /// <param name="prefix"></param>
        public void AddCombatPrefix(Prefix prefix)
        {
            
        }

        /// <summary>
        /// 判断是否命中，遮挡，闪避
        /// </summary>
        /// <returns></returns>
        public bool GetWoundStatus(out WoundResultType resultType)
        {
            // The rolls are independent and ordered: dodge, then obstruct, then block, so an
            // earlier outcome wins. Only a dodge returns false. The shield-based chances use
            // Random.Range(1, 101), which gives an integer from 1 to 100, so a value of 30
            // succeeds 30% of the time, and they apply only while shield is above zero.
            resultType = WoundResultType.Normal;
            //闪避
            if (UnityEngine.Random.Range(0f, 1f) <= DodgeRate)
            {
                resultType = WoundResultType.Dodge;
                return false;
            }

            //遮挡
            if (UnityEngine.Random.Range(0f,1f) <= ObstructRate)
            {
                resultType = WoundResultType.Obstruct;
                return true;
            }
            if(LvStatus.ObstructOnShield>0 && CurrentShield>0 && UnityEngine.Random.Range(1,101) <= LvStatus.ObstructOnShield)
            {
                resultType = WoundResultType.Obstruct;
                return true;
            }

            //格挡
            if (UnityEngine.Random.Range(0f,1f) <= BlockRate)
            {
                resultType = WoundResultType.Block;
                return true;
            }
            if (LvStatus.BlockOnShield > 0 && CurrentShield > 0 && UnityEngine.Random.Range(1, 101) <= LvStatus.BlockOnShield)
            {
                resultType = WoundResultType.Block;
                return true;
            }

            //命中
            return true;
        }

        /// <summary>
        /// 玩家直接受伤
        /// </summary>
        /// <param name="enemy"></param>
        /// <param name="player"></param>
        /// <param name="AcceptEffect"></param>
        /// <param name="resultType"></param>
        /// <param name="dmg"></param>
        public void DirectWound(Assets.Script.Block.Base.EnemyBaseBlock enemy, BaseBlock player, bool AcceptEffect, WoundResultType resultType, int dmg)
        {
            //无伤害就不受伤
            if(dmg==0)
            {
                // Zero damage returns before anything else, so even a dodge fires no events.
                return;
            }

            int realDamage = 0;
            //闪避
            if (resultType == WoundResultType.Dodge)
            {
                //无事发生
                OnWound?.Invoke(enemy, resultType, 0);
                // A dodge reports 0 damage through OnWound and then raises OnDodge.
                OnDodge?.Invoke(this);
                return;
            }

            // Range dodge applies only while shield is up. If the enemy is more than one cell away
            // on either axis, that is, outside the surrounding 3x3, a DodgeOnRange percentage roll
            // turns the hit into a dodge. This roll also runs for hits already marked as obstruct
            // or block.
            if(LvStatus.DodgeOnRange>0 &&CurrentShield > 0)
            {
                if (Mathf.Abs(enemy.BattlePosX - player.BattlePosX) > 1 || Mathf.Abs(enemy.BattlePosY - player.BattlePosY) > 1)
                {
                    if (UnityEngine.Random.Range(1, 101) <= LvStatus.DodgeOnRange)
                    {
                        OnWound?.Invoke(enemy, WoundResultType.Dodge, 0);
                        OnDodge?.Invoke(this);
                        return;
                    }
                }
            }

            // An obstruct keeps 25% of the damage and a block keeps 75%, using Mathf.RoundToInt,
            // which rounds halves to even. Damage of 10 gives 2.5, which becomes 2, when
            // obstructed, and 7.5, which becomes 8, when blocked.
            if (resultType == WoundResultType.Obstruct)
            {
                dmg = Mathf.RoundToInt(dmg * 0.25f);
            }
            else if (resultType == WoundResultType.Block)
            {
                dmg = Mathf.RoundToInt(dmg * 0.75f);
            }
            //护盾受伤
            if(CurrentShield>0 && LvStatus.ReduceDmgOnShield>0)
            {
                dmg -= LvStatus.ReduceDmgOnShield;
                if(dmg<0)
                {
                    dmg = 0;
                }
            }

            // Shield absorbs first. Damage of 4 against 5 shield leaves 1 shield and HP untouched.
            // Damage of 12 against 5 shield empties the shield and takes 7 HP. Damage equal to the
            // shield takes the else branch, emptying the shield and dealing 0 to HP.
            if(dmg<CurrentShield)
            {
                AddCombatShield(-dmg,new AnimationConfig { AnimationTime = 0 });
            }
            else
            {
                var helthdamage = dmg - CurrentShield;
                AddCombatShield(-CurrentShield, new AnimationConfig { AnimationTime = 0});
                CombatHpWound(helthdamage,new AnimationConfig { AnimationTime = 0 });

            }
            // The reported damage is the full amount after reduction, shield and HP together, not
            // only the HP lost.
            realDamage = dmg;

            //触发受伤代理
            OnWound?.Invoke(enemy, resultType, realDamage);

            //设置受伤台词
            SetWoundSpeech(realDamage);

            // The block and obstruct events fire after OnWound and the speech check.
            if (resultType == WoundResultType.Block)
            {
                OnBlock?.Invoke(this);
            }
            else if (resultType == WoundResultType.Obstruct)
            {
                OnObstruct?.Invoke(this);
            }
            //反伤
            if (ReflectDamageRate > 0 && realDamage > 0)
            {
                float reflectRate = Mathf.Clamp01(ReflectDamageRate);
                enemy.IndirectWound((int)(realDamage * reflectRate));
            }
        }

        /// <summary>
        /// 玩家间接受伤
        /// </summary>
        /// <param name="dmg"></param>
        public void IndirectWound(int dmg)
        {
            // Skips dodge, mitigation, speech and reflect, and goes straight through shield and
            // then HP. The hit is reported with a null origin as Normal. There is no zero check
            // here.
            int realDamage = 0;

            if (dmg < CurrentShield)
            {
                AddCombatShield(-dmg, new AnimationConfig { AnimationTime=0});
            }
            else
            {
                var helthdamage = dmg - CurrentShield;
                AddCombatShield(-CurrentShield, new AnimationConfig { AnimationTime = 0 });
                CombatHpWound(helthdamage, new AnimationConfig { AnimationTime = 0 });

            }

            realDamage = dmg;


            //触发受伤代理
            OnWound?.Invoke(null , WoundResultType.Normal, realDamage);
        }

        /// <summary>
        /// 添加战斗中的Buff
        /// </summary>
        /// <param name="buff"></param>
        public void AddBuff(BuffBase buff, BattleManager battleManager)
        {
            //抵抗
            if(buff.Bufftype==BuffBase.BuffType.Debuff && LvStatus.ResisDebuffChange>0 && UnityEngine.Random.Range(1,101) <= LvStatus.ResisDebuffChange)
            {
                // A debuff is resisted through a 1 to 100 percentage roll against
                // ResisDebuffChange. The resist is shown and the buff is not added.
                battleManager.ShowResist(battleManager.Player);
                return;
            }   
            //持续Buff数量上限
            if (Buffs.FindAll(t=>t.Buff.CurrentRound>0).Count>=10)
            {
                // At ten or more buffs with rounds left, any new buff is refused silently. Entries
                // at zero rounds do not count toward this cap.
                return;
            }

            #region 生成Buff实例
            // A new buff merges only into a same-ID entry whose live buff exists and is not
            // waiting to end. Otherwise a fresh entry is added, even if an ended entry with that
            // ID is still in the list.
            var sameBuff = Buffs.FirstOrDefault(t => t.BuffID == buff.ID && t.Buff!=null && !t.Buff.IsWaitOver);
            if (sameBuff == null)
            {
                // A new buff is placed on the player, wrapped in a PlayerBuff that records its
                // current round, started, and then announced through OnBuffAdd.
                buff.SetPlayerPlace();
                Buffs.Add(new PlayerBuff(buff.ID,buff));
                buff.BuffStart(0f);

                OnBuffAdd?.Invoke(this,buff,buff.Key);
            }
            else
            {
                // AddSame merges the incoming buff into the existing one and reports whether that
                // buff should restart. The incoming GameObject is destroyed because only the
                // existing instance is kept.
                var restart = sameBuff.Buff.AddSame(buff);
                if(restart)
                {
                    sameBuff.Buff.BuffStart(0f);
                }
                UnityEngine.Object.Destroy(buff.gameObject);
            }
            #endregion
        }

        /// <summary>
        /// 新加buff
        /// </summary>
        /// <param name="buffid"></param>
        /// <param name="buff"></param>
        public void SetCombatBuff(string buffid,BuffBase buff)
        {
            // Gives the first stored entry with this ID its live buff again, which is how an entry
            // whose non-serialized Buff is empty gets one back. An unknown ID is ignored and
            // nothing fires.
            var temp = Buffs.Find(t => t.BuffID == buffid);
            if (temp != null)
            {
                temp.BuffSet(buff);

                OnBuffAdd?.Invoke(this, buff,buff.Key);
            }
        }

        /// <summary>
        /// 爆炸结算buff
        /// </summary>
        public bool ExplosionBuff<T>()
        {
            // Only the first buff of type T is considered, since an entry with a null Buff never
            // matches the type test. It is removed only when ExplosionBuffSelf returns true, and
            // the return value tells the caller whether that happened.
            PlayerBuff remove = null;
            foreach (var s in Buffs)
            {
                if (s.Buff is T)
                {
                    remove = s;
                    break;
                }
            }

            if (remove != null && remove.Buff!=null)
            {
                if (remove.Buff.ExplosionBuffSelf())
                {
                    Buffs.Remove(remove);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 直接治疗
        /// </summary>
        /// <param name="heal"></param>
        public virtual void Heal(int heal,float animationTime = 0)
        {
            // Wraps AddCombatHp, so HealRate scaling, clamping and heal speech all apply.
            AddCombatHp(heal,new AnimationConfig { AnimationTime = animationTime });
        }

        /// <summary>
        /// 添加方块
        /// </summary>
        /// <param name="blockid"></param>
        public void AddBlock(string blockid)
        {
            // The prefab is looked up by ID and class, and the quality of its BaseBlock picks the
            // list. A list already holding as many blocks as its slot count refuses the block with
            // no event: with 3 slots and 3 blocks, nothing is added. Duplicate IDs are not
            // checked.
            var prefab = BlockHelper.GetBlockPrefabByID(blockid, Playerclass); ;

            var blockcom = (prefab as GameObject).GetComponent<BaseBlock>();

            switch (blockcom.Quality)
            {
                case BlockQuality.Normal:
                    if (NormalBlocks.Count >= this.CurrentNormalSlot)
                    {
                        return;
                    }
                    var normalmodel = new PlayerOwnedBlock { BlockID = blockid, BlockLv = 0, BlockPrefab = prefab };
                    NormalBlocks.Add(normalmodel);
                    OnNormalBlockKeysChange?.Invoke(this, null);
                    break;
                case BlockQuality.Rare:
                    if (RareBlocks.Count >= this.CurrentRareSlot)
                    {
                        return;
                    }
                    var raremodel = new PlayerOwnedBlock { BlockID = blockid, BlockLv = 0, BlockPrefab = prefab };
                    RareBlocks.Add(raremodel);
                    OnRareBlockKeysChange?.Invoke(this, null);
                    break;
                case BlockQuality.Epic:
                    if (EpicBlocks.Count >= this.CurrentEpicSlot)
                    {
                        return;
                    }
                    var epicmodel = new PlayerOwnedBlock { BlockID = blockid, BlockLv = 0, BlockPrefab = prefab };
                    EpicBlocks.Add(epicmodel);
                    OnEpicBlockKeysChange?.Invoke(this, null);
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// 进化方块
        /// </summary>
        /// <param name="oldid"></param>
        /// <param name="newid"></param>
        public void ChangeBlock(string oldid, string newid)
        {
            // The list is chosen by the new block's quality, and entries with the old ID are
            // removed only from that list. The replacement starts at level 0, and no slot limit is
            // checked.
            var prefab = BlockHelper.GetBlockPrefabByID(newid, Playerclass); ;

            var blockcom = (prefab as GameObject).GetComponent<BaseBlock>();

            switch (blockcom.Quality)
            {
                case BlockQuality.Normal:
                    NormalBlocks.RemoveAll(t => t.BlockID == oldid);
                    var normalmodel = new PlayerOwnedBlock { BlockID = newid, BlockLv = 0, BlockPrefab = prefab };
                    NormalBlocks.Add(normalmodel);
                    OnNormalBlockKeysChange?.Invoke(this, null);
                    break;
                case BlockQuality.Rare:
                    RareBlocks.RemoveAll(t => t.BlockID == oldid);
                    var raremodel = new PlayerOwnedBlock { BlockID = newid, BlockLv = 0, BlockPrefab = prefab };
                    RareBlocks.Add(raremodel);
                    OnRareBlockKeysChange?.Invoke(this, null);
                    break;
                case BlockQuality.Epic:
                    EpicBlocks.RemoveAll(t => t.BlockID == oldid);
                    var epicmodel = new PlayerOwnedBlock { BlockID = newid, BlockLv = 0, BlockPrefab = prefab };
                    EpicBlocks.Add(epicmodel);
                    OnEpicBlockKeysChange?.Invoke(this, null);
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// 更换习得的方块
        /// </summary>
        /// <param name="blocks"></param>
        public void ChangeLearnBlock(string[] blocks)
        {
            // Replaces all owned blocks. Every list is cleared, and each given ID is added to the
            // normal list whatever its quality, with no slot check. Only the normal-list event
            // fires.
            NormalBlocks.Clear();
            RareBlocks.Clear();
            EpicBlocks.Clear();

            foreach (var blockid in blocks)
            {
                var prefab = BlockHelper.GetBlockPrefabByID(blockid, Playerclass); ;

                var blockcom = (prefab as GameObject).GetComponent<BaseBlock>();

                var normalmodel = new PlayerOwnedBlock { BlockID = blockid, BlockLv = 0, BlockPrefab = prefab };
                NormalBlocks.Add(normalmodel);
            }


            OnNormalBlockKeysChange?.Invoke(this, null);
        }

        /// <summary>
        /// 获取刷新消耗的金额
        /// </summary>
        /// <returns></returns>
        public int GetUpgradeCoin(int blacksmithLv)
        {
            // Price by blacksmith level: 0 pays the full price, 1 pays 75%, 2 pays 50%, and 3 pays
            // 50% with a 30% chance of a flat 10. Any other level gives 0. With a base of 50 this
            // yields 50, 37, 25, and 25 or 10. The price is also kept in UpgradeCoinReal.
            var specialcost = 10;
            int result = 0;
            if (blacksmithLv == 0)
            {
                result = UpgradeCoinOrigin;
            }
            else if (blacksmithLv == 1)
            {
                result = (int)(UpgradeCoinOrigin * 0.75f);
            }
            else if (blacksmithLv == 2)
            {
                result = (int)(UpgradeCoinOrigin * 0.5f);
            }
            else if (blacksmithLv == 3)
            {
                result = (int)(UpgradeCoinOrigin * 0.5f);
                if (UnityEngine.Random.Range(0f,1f) <=0.3f)
                {
                    result = specialcost;
                }
            }
            UpgradeCoinReal = result;
            return result;
        }

        /// <summary>
        /// 刷新一次
        /// </summary>
        /// <param name="coin"></param>
        public void UpgradeOnce(int coin)
        {
            // Charges the amount through AddCombatCoin, which fires OnCoinChange, and raises the
            // base by 50. Base prices therefore go 50, 100, 150 before any discount.
            HaveDiscount = false;

            AddCombatCoin(-coin,new AnimationConfig());
            UpgradeCoinOrigin += 50;
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void ResetPlayer()
        {
            
            // Each buff is told to clear before the list is emptied. HP refills to HpMax unless
            // the player is dead, and the shield is emptied; none of this fires change events.
            CurrentHp = HpMax;
            foreach (var buff in Buffs)
            {
                buff.Buff.BuffClear();
            }
            CurrentHp = HpMax;
            CurrentShield = 0;
            Buffs.Clear();

        }
        
        /// <summary>
        /// 清理Debuff
        /// </summary>
        public void ClearDebuff()
        {
            // Debuffs are only told to clear here; their entries stay in Buffs.
            foreach (var buff in Buffs)
            {
                if(buff.Buff.Bufftype == BuffBase.BuffType.Debuff)
                {
                    buff.Buff.BuffClear();
                }
            }
        }

        /// <summary>
        /// 受伤语言反馈
        /// </summary>
        private void SetWoundSpeech(int totaldamage)
        {
            // At most one line fires per hit, and each check needs HP above 0. The checks run in
            // order: a light hit (damage at most 10% of HpMax, 5% chance), near death (HP at most
            // 20% of HpMax, 5% chance), then a heavy hit (damage at least 20% of HpMax, 10%
            // chance). Example: with HpMax 100, a 25-damage hit that leaves 15 HP tries near death
            // first and then heavy hit.
            bool trigger = false;
            if (CurrentHp > 0 && totaldamage <= HpMax * 0.1f && UnityEngine.Random.Range(0f,1f) <= 0.05f    )
            {
                trigger = true;
                OnSpeech?.Invoke(this,new PlayerSpeechText[]
                {
                    PlayerSpeechText.LittlePain1,
                    PlayerSpeechText.LittlePain2,
                    PlayerSpeechText.LittlePain3
                });
            }

            if (!trigger && CurrentHp > 0 && CurrentHp <= HpMax * 0.2f && UnityEngine.Random.Range(0f,1f) <= 0.05f   )
            {
                trigger = true;
                OnSpeech?.Invoke(this, new PlayerSpeechText[]
                {
                    PlayerSpeechText.AlmostDead1,
                    PlayerSpeechText.AlmostDead2,
                    PlayerSpeechText.AlmostDead3
                });
            }

            if (!trigger && CurrentHp > 0 && totaldamage >= HpMax * 0.2f && UnityEngine.Random.Range(0f,1f) <= 0.1f    )
            {
                OnSpeech?.Invoke(this, new PlayerSpeechText[]
                {
                    PlayerSpeechText.Pain1,
                    PlayerSpeechText.Pain2,
                    PlayerSpeechText.Pain2
                });
            }
        }

        /// <summary>
        /// 治疗后语言反馈
        /// </summary>
        private void SetHealSpeech()
        {
            // When HP sits at the cap after a heal, there is a 10% chance of a full-HP line; the
            // handler receives the candidate lines.
            if (CurrentHp >= HpMax && UnityEngine.Random.Range(0f, 1f) <= 0.1f)
            {
                OnSpeech?.Invoke(this, new PlayerSpeechText[]
                {
                    PlayerSpeechText.FullHp1,
                    PlayerSpeechText.FullHp2,
                });
            }
        }
    }

    /// <summary>
    /// A serializable pair of a string key and a float value, used as the element type of
    /// blockRateList.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 配置模型
    /// </summary>
    public class KeyValueModel
    {
        /// <summary>
        /// 键
        /// </summary>
        [SerializeField]
        private string key;
        public string Key { get => key; set => key = value; }

        /// <summary>
        /// 值
        /// </summary>
        [SerializeField]
        private float val;
        public float Val { get => val; set => val = value; }
    }
}
