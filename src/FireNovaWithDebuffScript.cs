/*
 * Plays a fire nova on the target and waits PrepareTime plus EffectTime. It can then burn the
 * target and, if a player cast it, wound and can burn other enemies near the target's battle
 * position. Its settings are the decimal digits of Param, read left to right, so Param needs at
 * least five digits.
 */
using Assets.Script;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Effect.SubEffect;
using System.Collections;
using UnityEngine;

public class FireNovaWithDebuffScript : BaseSubEffect
{
    [SerializeField]
    private GameObject Nova;
    [SerializeField]
    private AudioClip novaClip;
    [SerializeField]
    private BuffBase burnbuff;

    public override void Run(RunMode runMode)
    {
        StartCoroutine(cast());
    }

    private IEnumerator cast()
    {
        // Each decimal digit becomes one setting. For Param 52134: 5 is the damage to nearby
        // enemies, 2 sets the nova scale and search radius, 1 turns burning on, and 3 and 4 go to
        // the burn buff's Init.
        char[] paramstr = Param.ToString().ToCharArray();
        int[] paramlist = new int[paramstr.Length];
        for (int i = 0; i < paramstr.Length; i++)
        {
            paramlist[i] = int.Parse(paramstr[i].ToString());
        }
        // The battle position is taken before the wait, so the later splash search centres on
        // where the target stood when the nova began.
        Vector2 targetbattlepos = Target.BattlePos;
        AudioHelper.PlayOneShot(Audio, novaClip, 1);

        // Scale is half the radius digit, so digit 2 gives a scale of 1.0.
        Nova.transform.localScale = new Vector3(0.5f * paramlist[1], 0.5f * paramlist[1]);
        transform.position = Target.transform.position;
        Nova.SetActive(true);
        yield return new WaitForSeconds(PrepareTime + EffectTime);
        if (Target.MainType == BlockType.Enemy)
        {
            EnemyBaseBlock enemy = Target as EnemyBaseBlock;
            if (paramlist[2] == 1)
            {
                BuffBase buff = Instantiate(burnbuff).GetComponent<BuffBase>();
                buff.Init(paramlist[4], this.Blocks, enemy, paramlist[3]);
                enemy.AddBuff(buff);
            }
        }
        // A radius digit of 0 skips the splash. The main target is excluded in the loop, so it
        // takes no DirectWound here but can still get its own burn above.
        if (Origin.MainType == BlockType.Player && paramlist[1] > 0)
        {
            var result = BlockHelper.SearchNearby(Blocks, targetbattlepos, paramlist[1], BlockType.Enemy);
            foreach (BaseBlock item in result)
            {
                if (item.MainType == BlockType.Enemy && item != this.Target)
                {
                    EnemyBaseBlock enemy = item as EnemyBaseBlock;
                    WoundResultType resultType = WoundResultType.Normal;
                    // The critical flag and result type from GetWoundStatus are passed to
                    // DirectWound together with the damage digit.
                    var iscritical = enemy.GetWoundStatus(out resultType);
                    enemy.DirectWound(this.Origin, iscritical, resultType, paramlist[0], 0, 0);
                    if (paramlist[2] == 1)
                    {
                        // Each burned enemy gets its own instantiated copy of the burn prefab.
                        BuffBase buff = Instantiate(burnbuff).GetComponent<BuffBase>();
                        buff.Init(paramlist[4], this.Blocks, enemy, paramlist[3]);
                        enemy.AddBuff(buff);
                    }
                }
            }
        }
    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
