/*
 * Plays a poison fog effect at its origin and poisons targets once the fog has spread. The fog
 * container grows from zero to an 8 by 8 scale over PrepareTime, and setPoison runs when that
 * growth completes. The fog sound starts at once. After PrepareTime plus EffectTime, the particle
 * emission fades from 30 to 0 over twice AfterTime, and then the audio and the stinky particles
 * stop.
 */
using UnityEngine;
using Assets.Script;
using Assets.Script.Common;
using Assets.Script.Main;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Buff;

public class PoisonFogEffectManager : BaseEffect
{
    [SerializeField]
    private GameObject fogContainer;

    [SerializeField]
    private AudioClip fogClip;

    [SerializeField]
    private ParticleSystem stinkyPS;

    [SerializeField]
    private ParticleSystem cloudPS;

    [SerializeField]
    private BuffBase beePoisonPrefab;

    [SerializeField]
    private BuffBase unhealPrefab;

    [SerializeField]
    private BuffBase fatiguePrefab;

    /// <summary>
    /// Radius used both for the player proximity check and for the nature search.
    /// </summary>
    private int range = 2;

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        transform.position = Origin.transform.position;

        // Resetting the scale to zero makes each run grow the fog from nothing, so the debuffs
        // land only after PrepareTime.
        fogContainer.transform.localScale = Vector3.zero;
        LeanTween.scale(fogContainer, new Vector3(8f, 8f, 1), PrepareTime)
            .setOnComplete(() => { setPoison(); });

        AudioHelper.PlayOneShot(Audio, fogClip, 1f);

        var stinkyValue = new ParticleSystem.MinMaxCurve();
        // Emission modules are struct handles, so setting rateOverTime through these copies still
        // changes the live particle systems.
        var stinkyemission = stinkyPS.emission;
        var cloudemission = cloudPS.emission;
        // For example, at val 15 the cloud emits 15 per second and the stinky system emits 3.
        LeanTween.value(30.0f, 0.0f, AfterTime * 2f)
            .setOnUpdate((float val) => { 
                stinkyValue.constant = val;
                cloudemission.rateOverTime = stinkyValue;
                stinkyemission.rateOverTime = val / 5f;
            })
            .setOnComplete(() => 
            {
                Audio.Stop();
                stinkyPS.Stop();
            })
            .setDelay(PrepareTime + EffectTime);
    }

    private void setPoison()
    {
        // Each target gets its own instantiated buff, because one instance is initialized with a
        // single target.
        if (BlockHelper.IsNearbyWithCenter(Battle_Manager.Player.BattlePos, Origin.BattlePos, range))
        {
            var bp = Instantiate(beePoisonPrefab);
            bp.Init(0, Blocks, Battle_Manager.Player, 3);
            GameManager.Instance.PlayerInfo.AddBuff(bp, Battle_Manager);

            var up = Instantiate(unhealPrefab);
            up.Init(0, Blocks, Battle_Manager.Player, 3);
            GameManager.Instance.PlayerInfo.AddBuff(up, Battle_Manager);

            var fp = Instantiate(fatiguePrefab);
            fp.Init(2, Blocks, Battle_Manager.Player, 3);
            GameManager.Instance.PlayerInfo.AddBuff(fp, Battle_Manager);
        }

        // Nearby nature gets poison and unheal but not fatigue, and the buffs are added to it
        // directly rather than through the player info.
        var nearbyNature = BlockHelper.SearchNearbyNature(Blocks, Origin.BattlePosX, Origin.BattlePosY, false, range);
        foreach (var nature in nearbyNature)
        {
            var ba = Instantiate(beePoisonPrefab);
            ba.Init(0, Blocks, nature, 3);
            nature.AddBuff(ba);

            var up = Instantiate(unhealPrefab);
            up.Init(0, Blocks, nature, 3);
            nature.AddBuff(up);
        }
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
