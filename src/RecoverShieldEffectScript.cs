/*
 * Animates an enemy regaining a shield. Over PrepareTime the caster's ShieldCurrent counts up from
 * 0 to the value passed to SetShield while the shield sprite fades in and grows. After EffectTime
 * more, it fades out while expanding. SetShield must be called before Run, otherwise ShieldNum is
 * 0 and the counter stays at 0.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Common;
using Assets.Script.Block.Base;

public class RecoverShieldEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] SpriteRenderer shieldSprite;
    [SerializeField] ParticleSystem ps;
    [SerializeField] AudioClip chargeClip;
    [SerializeField] AudioClip shieldClip;
    private int ShieldNum;
    public void SetShield(int shield)
    {
        ShieldNum = shield;
    }
    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        transform.position = Origin.ShowObjectSprite.transform.position;
        ps.Stop();
        AnimationHelper.Hide(shieldSprite);
        // The sprite scale runs 0.3 to 0.7 during PrepareTime, back to 0.5, then out to 1.5 while
        // it hides.
        shieldSprite.transform.localScale = new Vector3(0.3f, 0.3f);
        StartCoroutine(cast());
    }
    IEnumerator cast()
    {
        var enemy = Origin as EnemyBaseBlock;
        LeanTween.value(0, ShieldNum, PrepareTime).setOnUpdate(val =>
        {
            // The count starts from 0, replacing any current shield, and the cast truncates, e.g.
            // ShieldNum 10 over 1 s shows 5 at 0.5 s.
            enemy.ShieldCurrent = (int)val;
        });
        AnimationHelper.Show(shieldSprite, PrepareTime, 0, 1);
        LeanTween.scale(shieldSprite.gameObject, new Vector3(0.7f, 0.7f), PrepareTime);
        ps.Play();
        GameObjectAudioHelper.PlayClipOneShot(this,chargeClip);
        yield return new WaitForSeconds(PrepareTime);
         GameObjectAudioHelper.StopClipShot(this);
        LeanTween.scale(shieldSprite.gameObject, new Vector3(0.5f, 0.5f), PrepareTime);
        yield return new WaitForSeconds(EffectTime);
        GameObjectAudioHelper.PlayClipOneShot(this,shieldClip);
        ps.Stop();
         AnimationHelper.Hide(shieldSprite, AfterTime, 0, 0);
        LeanTween.scale(shieldSprite.gameObject, new Vector3(1.5f, 1.5f), AfterTime);
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
