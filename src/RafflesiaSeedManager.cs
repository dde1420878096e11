/*
 * Defines an enemy marked CanNotDie that appears through a particle reveal and picks its attack by
 * HP. Show fades and scales the sprite in after a one-second particle lead-in, then returns the
 * total time the reveal needs. CalcEnemyAttack plays a death effect once IsCloseToDead holds,
 * fires AttackEffect once when HP first falls to half, and otherwise fires a double-damage shot
 * with a 3-round poison buff.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Block.Base;
using Assets.Script.Data.Model;
using Assets.Script.Data;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Buff;

public class RafflesiaSeedManager : EnemyBaseBlock
{
    [SerializeField]
    private BaseEffect connanPrefab;

    [SerializeField]
    private GameObject startPSPrefab;

    [SerializeField]
    private ParticleSystem showPS;

    [SerializeField]
    private ParticleSystem cloudPS;

    [SerializeField]
    private BuffBase beePoisonBuffPrefab;

    [SerializeField]
    private BaseEffect deadEffect;

    private bool hasfog = false;

    protected override void OnInit()
    {
        DamageOrigin = UnityEngine.Random.Range(5, 8);
        HpOrigin = UnityEngine.Random.Range(70, 85);
        ShieldOrigin = 0;
        ActionPoint = 1;
        AttackRange = 8;
        base.OnInit();
        // CanNotDie is set after base setup, and CalcEnemyAttack checks IsCloseToDead before any
        // other branch.
        CanNotDie = true;
    }

    public override float Show(float delay)
    {
        // The sprite starts fully transparent and at half scale so the later tweens can fade and
        // grow it in.
        ShowObjectSprite.color = new Color(1, 1, 1, 0);

        LeanTween.scale(gameObject, (Vector2)(Vector2.one * Global.BattleBlockScale * 0.5f), 0);
        float showtime = 1;
        startShowPS(showtime);
        showPS.Play();

        // This value tween animates nothing and serves as a showtime-long timer. Its completion
        // starts the fade and scale, both delayed by delay and lasting showTime, which is a
        // different member from the local showtime.
        LeanTween.value(0, 1, showtime).setOnComplete(() =>
        {

            LeanTween.value(gameObject, new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), showTime)
                .setOnUpdate((Color val) =>
                {
                    ShowObjectSprite.color = val;
                })
                .setDelay(delay);

            LeanTween.scale(gameObject, (Vector2)(Vector2.one * Global.BattleBlockScale * 0.5f), 0);

            LeanTween.scale(gameObject, (Vector2)(Vector2.one * Global.BattleBlockScale), showTime)
                .setDelay(delay)
                .setOnStart(()=>
                {
                    PlayShowSound();
                });

            BackComponent.Show(showTime, delay);
        });

        float startEmojiTime = ShowStartEmoji(showtime + delay + showTime);
        // The returned time adds the lead-in, the delay, the reveal and the start emoji time: with
        // delay 0.2, showTime 0.5 and an emoji time of 0.3 it comes to 1 + 0.2 + 0.5 + 0.3 = 2.0
        // seconds.
        return showtime + delay + showTime + startEmojiTime;
    }

    private void startShowPS(float showtime)
    {
        // Spawns the start particle prefab at the block's position and makes it and its child
        // named Cloud non-looping, with a duration of twice showtime (2 seconds for the value Show
        // passes).
        ParticleSystem instance = Instantiate(startPSPrefab).GetComponent<ParticleSystem>();
        instance.transform.position = this.transform.position;
        ParticleSystem cloudInstance = instance.transform.Find("Cloud").GetComponent<ParticleSystem>();
        ParticleSystem.MainModule main = instance.main;
        main.loop = false;
        main.duration = showtime*2;
        ParticleSystem.MainModule cmain = cloudInstance.main;
        cmain.loop = false;
        cmain.duration = showtime*2;
        instance.Play();
    }

    protected override bool CheckAttackRange(float xrange, int xdir, float yrange, int ydir)
    {
        return true;
    }

    public override string GetDesc()
    {
        return Local.GetEnemyText(EnemyText.E_RafflesiaSeedDesc);
    }

    public override string GetName()
    {
        return Local.GetEnemyText(EnemyText.E_RafflesiaSeed);
    }

    public override BlockActiveModel[] CalcEnemyAttack(int currentAP)
    {
        

        if(IsCloseToDead)
        {
            BlockActiveModel[] activelist = new BlockActiveModel[1];
            BlockActiveModel active = new BlockActiveModel();
            int damage = Damage;

            BaseEffect effect = Instantiate(deadEffect).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            active.Damage = 0;
            active.Effect = effect;

            activelist[0] = active;

            return activelist;
        }

        // hasfog makes this branch fire only once, the first time HP is at or below half; later
        // calls go to the shot below.
        if (HpCurrent <= HpMax / 2f && !hasfog)
        {
            hasfog = true;
            BlockActiveModel[] activelist = new BlockActiveModel[1];
            BlockActiveModel active = new BlockActiveModel();
            int damage = Damage;

            BaseEffect effect = Instantiate(AttackEffect).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            active.Damage = damage;
            active.Effect = effect;

            activelist[0] = active;

            return activelist;
        }
        else
        {
            BlockActiveModel[] activelist = new BlockActiveModel[1];
            BlockActiveModel active = new BlockActiveModel();
            int damage = Damage;

            // This shot deals twice Damage (6 becomes 12) and attaches a fresh poison buff
            // instance to the target for 3 rounds.
            BaseEffect effect = Instantiate(connanPrefab).GetComponent<BaseEffect>();
            effect.Init(this, Target, Blocks);
            active.Damage = damage*2;
            active.Effect = effect;

            BuffBase buffPre = Instantiate(beePoisonBuffPrefab).GetComponent<BuffBase>();

            BuffModel bm = new BuffModel()
            {
                Buff = buffPre,
                BuffTarget = BuffModel.Target.Target,
                Tag = 0,
                Round = 3
            };

            active.Buffs.Add(bm);

            activelist[0] = active;

            return activelist;
        }
    }

    public override IEnumerator ReadyAttack(BaseBlock target)
    {
        yield return null;
    }

    public override IEnumerator FinishAttack()
    {
        yield return null;
    }
}
