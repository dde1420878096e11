/*
 * Plays a charging seed that vanishes and is replaced by a boss enemy at the same battle position,
 * followed by an explosion. The coroutine plays four ready sounds 0.3 s apart (1.2 s), hides the
 * origin, spawns the boss, then waits PrepareTime − 0.9 s. The explosion therefore comes at
 * PrepareTime + 0.3 s; with PrepareTime 2 that is 2.3 s.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



using Assets.Script.Block.Base;

using Assets.Script.Buff;

using Assets.Script.Common;

using Assets.Script.Main;

using Assets.Script.Effect.MainEffect;



public class RafflesiaSeedOpenEffectScript : BaseEffect {

    [SerializeField] ParticleSystem readyPS, mainPS;

    [SerializeField] AudioClip readyClip, explosionClip;

    [SerializeField] EnemyBaseBlock rafflesiaPrefab, smellyRafflesiaPrefab;



    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks) {

        base.Init(origin, target, blocks);

        transform.position = Origin.transform.position;

    }

    public override void Run(bool AcceptEffect, WoundResultType resultType) {

        StartCoroutine(cast());

    }

    IEnumerator cast() {

        readyPS.Play();

        for (int i = 0; i < 4; i++) {

            AudioHelper.PlayOneShot(Audio, readyClip, 1f);

            yield return new WaitForSeconds(0.3f);

        }

        Origin.Hide(0f, true);//小怪消失

        bornBoss(Origin);//召喚大魔王

        yield return new WaitForSeconds(PrepareTime - 0.9f);

        mainPS.Play();

        AudioHelper.PlayOneShot(Audio, explosionClip, 1f);

    }

    void bornBoss(BaseBlock seed) {//召喚大魔王

        // Random.Range with float bounds can return 1, and values up to and including 0.5 pick the
        // plain rafflesia.
        float random = Random.Range(0f, 1f);

        if (random <= 0.5f) {//50% 機率召喚大花

            seed.Battle_Manager.SetSingleEnemy(rafflesiaPrefab, seed.BattlePos);

        }

        else {//50% 機率召喚臭花

            seed.Battle_Manager.SetSingleEnemy(smellyRafflesiaPrefab, seed.BattlePos);

        }

    }

    // Use this for initialization

    void Start() {



    }



    // Update is called once per frame

    void Update() {



    }

}
