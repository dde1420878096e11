/*
 * Animates a charge by moving the origin block along a spline that first swings to a random point
 * near its start and then ends beside the target, wounding on arrival when AcceptEffect is set. A
 * coroutine runs the sequence: the spline lasts PrepareTime, and PrepareTime + EffectTime after
 * the start the origin is tweened back, over AfterTime, to the position captured before it moved.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using Assets.Script.Block.Base;

using Assets.Script.Common;

using Assets.Script.Main;

using Assets.Script.Effect.MainEffect;



public class BeeChargeEffectManager : BaseEffect {

    [SerializeField] AudioClip impactClip, chargeClip;



    public override void Run(bool AcceptEffect, WoundResultType resultType) {

        StartCoroutine(cast(AcceptEffect, resultType));

    }

    IEnumerator cast(bool AcceptEffect, WoundResultType resultType) {

        Vector3 oldoriginpos = Origin.transform.position;

        Origin.ReadyMove();

        Vector3[] path = getPath();

        LeanTween.moveSpline(Origin.gameObject, path, PrepareTime).setEaseInCubic().setOnComplete(() => {//拉回撞人

            if (AcceptEffect) {//有撞擊

                RunWound();

                AudioHelper.PlayOneShot(Audio, impactClip, 1f);

            }

        }).setOnStart(() => {

            AudioHelper.PlayOneShot(Audio, chargeClip, 1f);

        });

        yield return new WaitForSeconds(PrepareTime + EffectTime);

        LeanTween.move(Origin.gameObject, oldoriginpos, AfterTime).setEaseInOutSine();//回位

    }

    Vector3[] getPath() {

        Vector3[] path = new Vector3[5];

        // Start and end points are doubled so the spline's outer control points coincide with the
        // real endpoints.
        path[0] = path[1] = Origin.transform.position;

        float x = 0f, y = 0f;

        int plusX = 1, plusY = 1;

        if (Target.BattlePos.x > Origin.BattlePos.x)

            plusX = -1;

        if (Target.BattlePos.y > Origin.BattlePos.y)

            plusY = -1;



        // Each axis gets a random offset of up to 2 units from the start, which gives the wind-up
        // swing before the charge.
        x = Origin.transform.position.x + plusX * Random.Range(-2f, 2f);

        y = Origin.transform.position.y + plusY * Random.Range(-2f, 2f);

        path[2] = new Vector3(x, y);



        // Falls back to Target when the search finds nothing; the end point is then the target's
        // own position, otherwise the midpoint between the found block and the target.
        BaseBlock Impact = BlockHelper.SearchDirectionNearby(Blocks, Origin, Target);

        if (Impact == null)

            Impact = Target;

        Vector3 BetweenPoint = BlockHelper.GetBetweenPointByPercent(Impact.transform.position, Target.transform.position, 0.5f);

        path[3] = path[4] = BetweenPoint;



        return path;

    }

    // Use this for initialization

    void Start() {



    }



    // Update is called once per frame

    void Update() {



    }

}
