/*
 * Heals the blocks around a block. Init moves the effect to the origin and starts cast. cast finds
 * nearby blocks with SearchNearbyNature around the origin's battle position, plays the particles,
 * and waits 0.2 s. Then it gives each found block its own heal buff, initialised with the heal
 * amount and the round count.
 */
using Assets.Script.Buff;
using Assets.Script.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealNovaEffectScript : MonoBehaviour
{
    [SerializeField] private ParticleSystem ps;
    [SerializeField] private BuffBase healBuff;

    // Use this for initialization
    void Start()
    {

    }
    public void Init(List<BaseBlock> blocks, BaseBlock Origin, int heal,int round)
    {
        transform.position = Origin.transform.position;
        StartCoroutine(cast(blocks, Origin, heal, round));
    }
    IEnumerator cast(List<BaseBlock> blocks, BaseBlock Origin, int heal, int round)
    {
        var list = BlockHelper.SearchNearbyNature(blocks, Origin.BattlePosX, Origin.BattlePosY, true, 1);
        ps.Play();

        yield return new WaitForSeconds(0.2f);
        foreach (var block in list)
        {
            // A fresh copy is made for each block, so no two blocks share a buff object.
            BuffBase buff = Instantiate(healBuff).GetComponent<BuffBase>();
            buff.Init(heal, blocks, block, round);
            block.AddBuff(buff);
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
