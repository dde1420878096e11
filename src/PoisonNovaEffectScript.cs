/*
 * Releases a poison burst at the origin and, after PrepareTime, gives each affected block one
 * randomly chosen debuff. Nature blocks in Blocks receive one of three buff prefabs unless they
 * already carry a Poison-type buff. The player block receives one of the same three on the player
 * info, with no such check. Run ignores its arguments, and no wound is applied.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



using Assets.Script.Block.Base;

using Assets.Script.Common;

using Assets.Script.Main;

using Assets.Script.Buff;


using Assets.Script.Effect.MainEffect;



public class PoisonNovaEffectScript : BaseEffect {

    [SerializeField] ParticleSystem ps;

    [SerializeField] AudioClip runClip;

    [SerializeField] BuffBase beePoisonBuffPrefab, unhealBuffPrefab, aimBuffPrefab;



    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {

        base.Init(origin, target, blocks);

        transform.position = Origin.transform.position;

    }



    public override void Run(bool AcceptEffect, WoundResultType resultType) {

        StartCoroutine(cast());

    }

    IEnumerator cast() {

        ps.Play();

        yield return new WaitForSeconds(PrepareTime);

        foreach (BaseBlock block in Blocks) {

            if (BlockHelper.IsNature(block)) {

                // A buff with AttackType.Poison already on the block skips it, so repeated novas
                // don't stack poison on nature blocks.
                bool noPoison = true;

                if (block.BuffList.Count > 0) {

                    for (int i = 0; i < block.BuffList.Count; i++) {

                        if (block.BuffList[i].BuffAttackType == AttackType.Poison) {

                            noPoison = false;

                            break;

                        }

                    }

                }

                if (noPoison) {

                    // Random.Range with int bounds excludes the upper one, so this yields 0, 1 or
                    // 2, each a third of the time.
                    switch (Random.Range(0, 3)) {

                        case 0:

                            setNaturePoison(block, beePoisonBuffPrefab);

                            break;

                        case 1:

                            setNaturePoison(block, unhealBuffPrefab);

                            break;

                        case 2:

                            setNaturePoison(block, aimBuffPrefab);

                            break;

                    }

                }

            }

            else {

                if (block.MainType == BlockType.Player) {

                    switch (Random.Range(0, 3)) {

                        case 0:

                            setPlayerPoison(beePoisonBuffPrefab);

                            break;

                        case 1:

                            setPlayerPoison(unhealBuffPrefab);

                            break;

                        case 2:

                            setPlayerPoison(aimBuffPrefab);

                            break;

                    }

                }

            }

        }

    }

    void setNaturePoison(BaseBlock block, BuffBase poisonPrefab) {

        BuffBase buff = Instantiate(poisonPrefab);

        // Nature blocks get 3 as the last Init argument, while setPlayerPoison passes 2 and
        // registers its buff through PlayerInfo rather than on the block.
        buff.Init(0, Blocks, block, 3);

        block.AddBuff(buff);

    }

    void setPlayerPoison(BuffBase poisonPrefab) {

        BuffBase buff = Instantiate(poisonPrefab);

        buff.Init(0, Blocks, Origin.Battle_Manager.Player, 2);

        GameManager.Instance.PlayerInfo.AddBuff(buff, Origin.Battle_Manager);

    }

    // Use this for initialization

    void Start() {



    }



    // Update is called once per frame

    void Update() {



    }

}
