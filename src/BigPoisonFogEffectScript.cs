/*
 * Grows a poison cloud at the origin over PrepareTime, then wounds and poisons, and later shrinks
 * the cloud away. Two 0-to-100 LeanTween value tweens drive the particle module settings. The
 * first enlarges both systems and on completion calls RunWound and then setPoison. The second
 * starts after PrepareTime + EffectTime, shrinks the systems over AfterTime and then stops both.
 */
using UnityEngine;



using Assets.Script.Common;

using Assets.Script.Main;

using Assets.Script.Effect.MainEffect;

using Assets.Script.Buff;



public class BigPoisonFogEffectScript : BaseEffect {

    [SerializeField] ParticleSystem cloudPS, stinkyPS;

    [SerializeField] AudioClip fogClip;

    [SerializeField] BuffBase beePoisonPrefab;

    [SerializeField] BuffBase unhealPrefab;

    [SerializeField] BuffBase fatiguePrefab;



    public override void Run(bool AcceptEffect, WoundResultType resultType) {

        transform.position = Origin.transform.position;

        // Particle modules are struct handles onto the system, so setting fields on these local
        // copies inside the lambdas still changes the live particle systems.
        ParticleSystem.ShapeModule cloudPSShape = cloudPS.shape;

        ParticleSystem.MainModule cloudPSMain = cloudPS.main;

        ParticleSystem.ShapeModule stinkyPSShape = stinkyPS.shape;

        ParticleSystem.MainModule stinkyMain = stinkyPS.main;

        ParticleSystem.EmissionModule stinkyemission = stinkyPS.emission;

        LeanTween.value(0f, 100f, PrepareTime).setOnUpdate((float val) => {

            // At val 100 the cloud radius reaches 10.6 and its start size 3 to 6, which are the
            // sizes the shrink tween starts from.
            cloudPSShape.radius = 0.6f + 0.1f * val;

            cloudPSMain.startSize = new ParticleSystem.MinMaxCurve(0.6f + 0.024f * val, 0.9f + 0.051f * val);

            stinkyPSShape.radius = 0.4f + 0.08f * val;

            stinkyMain.startSize = new ParticleSystem.MinMaxCurve(0.05f + 0.0015f * val, 0.12f + 0.003f * val);

            stinkyemission.rateOverTime = 56f;

        }).setOnComplete(() => {

            RunWound();

            setPoison();

        });

        LeanTween.value(0f, 100f, AfterTime).setOnUpdate((float val) => {

            cloudPSMain.startSize = new ParticleSystem.MinMaxCurve(3f - 0.03f * val, 6f - 0.06f * val);

            stinkyMain.startSize = new ParticleSystem.MinMaxCurve(0.15f - 0.0015f * val, 0.3f - 0.003f * val);

        }).setOnComplete(() => {

            cloudPS.Stop();

            stinkyPS.Stop();

        }).setDelay(PrepareTime + EffectTime);

    }

    /// <summary>
    /// A player target gets poison, unheal and fatigue on the player info. Separately, every nature
    /// block in the target's battle manager gets poison and unheal, with 10 rather than 3 as the
    /// last Init argument.
    /// </summary>
    void setPoison() {

        if (Target.MainType == BlockType.Player) {

            BuffBase beePoisonBuff = Instantiate(beePoisonPrefab);

            beePoisonBuff.Init(0, Blocks, Battle_Manager.Player, 3);

            GameManager.Instance.PlayerInfo.AddBuff(beePoisonBuff, Battle_Manager);

            BuffBase unhealBuff = Instantiate(unhealPrefab);

            unhealBuff.Init(0, Blocks, Battle_Manager.Player, 3);

            GameManager.Instance.PlayerInfo.AddBuff(unhealBuff, Battle_Manager);

            BuffBase fatigueBuff = Instantiate(fatiguePrefab);

            fatigueBuff.Init(2, Blocks, Battle_Manager.Player, 3);

            GameManager.Instance.PlayerInfo.AddBuff(fatigueBuff, Battle_Manager);

        }

        foreach (BaseBlock block in Target.Battle_Manager.Blocks) {

            if (BlockHelper.IsNature(block)) {

                BuffBase beePoisonBuff = Instantiate(beePoisonPrefab);

                beePoisonBuff.Init(0, Blocks, block, 10);

                block.AddBuff(beePoisonBuff);

                BuffBase unhealBuff = Instantiate(unhealPrefab);

                unhealBuff.Init(0, Blocks, block, 10);

                block.AddBuff(unhealBuff);

            }

        }



    }

    // Use this for initialization

    void Start() {



    }



    // Update is called once per frame

    void Update() {



    }

}
