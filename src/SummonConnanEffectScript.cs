/*
 * Fires a set of aim markers. SetAim creates one ConnanAimEffectScript per given block,
 * initialised with that block's world and grid position and a range, and returns the array. Run
 * plays a summon particle at the caster for PrepareTime, then runs each marker in order with a
 * fire sound. SetAim must come before Run because cast iterates aimlist.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Common;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Data.Model;
using System.Collections.Generic;

public class SummonConnanEffectScript : BaseEffect
{
    [SerializeField] ConnanAimEffectScript aimPrefab;
    [SerializeField] ParticleSystem summonPS;
    [SerializeField] AudioClip fireClip;
    /// <summary>
    /// Defaults to 2 and is replaced by the range passed to SetAim.
    /// </summary>
    int Range = 2;
    public ConnanAimEffectScript[] aimlist {
        get;
        set;
    }
    public ConnanAimEffectScript[] SetAim(BaseBlock[] list, int range)
    {
        Range = range;
        aimlist = new ConnanAimEffectScript[list.Length];
        for (int i = 0; i < list.Length; i++)
        {
            var createPrefab = Instantiate(aimPrefab);
            createPrefab.Init(new BattlePosModel(list[i].transform.position, list[i].BattlePos), Range);
            aimlist[i] = createPrefab;
        }
        return aimlist;

    }
    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast());
    }
    IEnumerator cast()
    {
        summonPS.Play();
        summonPS.transform.position = Origin.ShowObjectSprite.transform.position;
        yield return new WaitForSeconds(PrepareTime);
        summonPS.Stop();
        foreach (var aim in aimlist)
        {
            // Each marker waits a random 0–0.1 s after the previous, so three markers finish
            // firing within at most 0.3 s.
            yield return new WaitForSeconds(Random.Range(0,0.1f));
            GameObjectAudioHelper.PlayClipOneShot(this,fireClip);
            aim.Run();
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
