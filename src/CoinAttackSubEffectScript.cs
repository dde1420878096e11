/*
 * Sub-effect that moves to the target, bursts coin particles there and plays a coin sound. It acts
 * only in RunMode.Normal; any other mode does nothing.
 */
using Assets.Script.Common;
using Assets.Script.Effect.SubEffect;
using UnityEngine;

public class CoinAttackSubEffectScript : BaseSubEffect
{
    private ParticleSystem ps;
    [SerializeField] private AudioClip coinClip;
    /// <summary>
    /// Count written into the particle system's first burst, so a value of 5 emits five coins.
    /// </summary>
    public int coinNum = 1;
    // Use this for initialization
    void Start()
    {

    }
    public override void Run(RunMode runMode)
    {
        if (runMode == RunMode.Normal)
        {
            transform.position = Target.transform.position;
            ps = GetComponent<ParticleSystem>();
            // The emission module and the burst are structs, so the changed burst must be written
            // back with SetBurst before Play.
            var emission = ps.emission;
            var v = emission.GetBurst(0);
            v.count = coinNum;
            emission.SetBurst(0, v);
            ps.Play();
            AudioHelper.PlayOneShot(Audio, coinClip);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
