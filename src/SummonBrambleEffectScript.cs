/*
 * Turns each block in a supplied list into a bramble enemy. For every target, a muzzle flash aimed
 * at it and a missile flying to it are spawned at the caster. The explosion particle is then set
 * at the target, the block is hidden and a bramble enemy is placed on its grid cell. SetTargetNum
 * must supply the list before Run, which starts one cast coroutine per element. The spawned
 * particle copies are destroyed after one to three seconds.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using System.Collections.Generic;

public class SummonBrambleEffectScript : BaseEffect
{
    [SerializeField] ParticleSystem muzzlePs;
    [SerializeField] ParticleSystem missilPs;
    [SerializeField] ParticleSystem exploPs;
    [SerializeField] BrambleManager bramblePrefab;
    private int targetNum = 1;
    private List<BaseBlock> targetList = new List<BaseBlock>();
    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
    }
    /// <summary>
    /// The list reference is stored and Run creates one shot per element of it.
    /// </summary>
    public void SetTargetNum(int num, List<BaseBlock> List)
    {
        targetNum = num;
        targetList = List;
    }
    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        for (int i = 0; i < targetList.Count; i++)
        {
            StartCoroutine(cast(i));
        }
    }
    IEnumerator cast(int index)
    {
        // A random start delay between 0 and 0.2 s spreads the shots so they do not all fire on
        // the same frame.
        yield return new WaitForSeconds(Random.Range(0, 0.2f));
        var muzzle = Instantiate(muzzlePs);
        muzzle.transform.position = Origin.transform.position;
        TransformHelper.Aim(muzzle.transform, targetList[index].gameObject);
        muzzle.gameObject.SetActive(true);
        muzzle.Play();
        Destroy(muzzle.gameObject, 1);
        var missile = Instantiate(missilPs);
        missile.transform.position = Origin.transform.position;
        missile.gameObject.SetActive(true);
        LeanTween.move(missile.gameObject, targetList[index].transform.position, PrepareTime).setEaseOutCirc();
        yield return new WaitForSeconds(PrepareTime);
        missile.Stop();
        Destroy(missile.gameObject, 1);
        var explo = Instantiate(exploPs);
        explo.transform.position = targetList[index].transform.position;
        explo.gameObject.SetActive(true);
        exploPs.Play();
        Destroy(explo.gameObject, 3);
        // The grid position is read before Hide so the bramble is placed on the cell the target
        // occupied.
        var battlepos = targetList[index].BattlePos;
        targetList[index].Hide(0, true, false, 0.25f, 0);
        Origin.Battle_Manager.SetSingleEnemy(bramblePrefab, battlepos);
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
