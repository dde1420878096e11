/*
 * Throws a shield that bounces through a list of blocks and hits each one in turn. Init caches the
 * AudioSource, starts the cast coroutine and returns how long the whole flight lasts, so the
 * caller can wait for it. cast fades the shield in at the origin, flies it to the first block over
 * twice the fly time, and then to each remaining block over one fly time. At every arrival it
 * spawns a wound effect, applies damage if the block accepts a wound, and plays the hit sound. The
 * passed list is changed in place, because its first entry is removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Common;
using Assets.Script.Block.Base;
using Assets.Script.Effect.WoundEffect;

public class FlyShieldEffectScript : MonoBehaviour
{
    [SerializeField] SpriteRenderer shield;
    [SerializeField] BaseWoundEffect woundPrefab;
    [SerializeField] AudioClip hitClip;
    AudioSource Audio;
    float readytime = 0.3f;
    float flytime = 0.2f;
    float endtime = 0.3f;
    // Use this for initialization
    void Start()
    {

    }
    public float Init(List<BaseBlock> list, int damage, BaseBlock Origin)
    {
        Audio = GetComponent<AudioSource>();
        StartCoroutine(cast(list, damage, Origin));
        // Worked example for three blocks: 0.3 + 0.2 × 3 + 2 × 0.2 + 0.3 = 1.6 s.
        return readytime + flytime * 3 + (list.Count - 1) * flytime + endtime;
    }
    IEnumerator cast(List<BaseBlock> list, int damage, BaseBlock Origin)
    {
        transform.position = Origin.transform.position;
        shield.Hide();
        shield.Show(readytime, 0f, 1f);
        yield return new WaitForSeconds(readytime);

        //Bounce
        BaseBlock first = list[0];
        // The first block is removed so that the loop below visits only the later ones. The list
        // must hold at least one block.
        list.RemoveAt(0);
        transform.Aim(first.transform.position);
        // The shield stops half a unit up and right of the block, and the wound effect appears
        // midway between that stop and the block centre.
        Vector3 firstpos = first.transform.position.Shift(0.5f, 0.5f);
        LeanTween.move(gameObject, firstpos, flytime * 2)
             .setEaseInQuart()
            .setOnComplete(() =>
            {
                Vector3 hitpos = BlockHelper.GetBetweenPointByPercent(firstpos, first.transform.position, 0.5f);
                BaseWoundEffect effect = Instantiate(woundPrefab);
                effect.transform.position = hitpos;
                effect.DestorySelf();
                // Every block in the list is treated as an EnemyBaseBlock.
                EnemyBaseBlock target = first as EnemyBaseBlock;
                WoundResultType resulttype = WoundResultType.Normal;
                // Damage is applied only when GetWoundStatus grants it. resulttype carries the
                // outcome that is passed on to DirectWound.
                bool accessstatus = target.GetWoundStatus(out resulttype);
                if (accessstatus)
                {
                    target.DirectWound(Origin, accessstatus, resulttype, damage);
                }

                AudioHelper.PlayOneShot(Audio, hitClip, 1f);

            });
        yield return new WaitForSeconds(flytime * 2);

        foreach (var target in list)
        {
            transform.Aim(target.transform.position);
            Vector3 aimpos = target.transform.position.Shift(0.5f, 0.5f);
            LeanTween.move(gameObject, aimpos, flytime)
                .setOnComplete(() =>
                {
                    Vector3 hitpos = BlockHelper.GetBetweenPointByPercent(aimpos, target.transform.position, 0.5f);
                    BaseWoundEffect effect = Instantiate(woundPrefab);
                    effect.transform.position = hitpos;
                    effect.DestorySelf();
                    EnemyBaseBlock enemy = target as EnemyBaseBlock;
                    WoundResultType resulttype = WoundResultType.Normal;
                    bool accessstatus = enemy.GetWoundStatus(out resulttype);
                    if (accessstatus)
                    {
                        enemy.DirectWound(Origin, accessstatus, resulttype, damage);
                    }

                    AudioHelper.PlayOneShot(Audio, hitClip, 1f);
                });
            // Each wait matches one leg's tween, so the next throw starts as the previous one
            // lands.
            yield return new WaitForSeconds(flytime);
        }
        // Fades the shield out over endtime after the last leg.
        shield.Hide(endtime, 0f, 0f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
