/*
 * Swings a hammer down onto the target. Init places the effect on the target, hides the hammer and
 * turns the effect along the attacker-to-target direction; Run only starts cast.
 */
using Assets.Script.Common;
using UnityEngine;

public class HammerEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] private ParticleSystem ps;
    [SerializeField] private SpriteRenderer hammer;
    [SerializeField] private AudioClip hitClip;

    #region Override Method
    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);

        transform.position = Target.transform.position;
        hammer.Hide();
        Vector3 v1 = target.transform.position - Origin.transform.position;
        transform.Rotate(new Vector3(0, 0, 1), AngleSigned(transform.right, v1, new Vector3(0, 0, 1)));
    }

    private System.Collections.IEnumerator cast(bool AcceptEffect, WoundResultType resultType)
    {
        meleeCast();
        hammer.Show(PrepareTime, 0, 1f);
        // Since the value is negated, the z angle goes from -60 to 15 over EffectTime. The
        // out-back ease overshoots 15 slightly before settling, which gives the blow its bounce.
        LeanTween.value(60, -15, EffectTime).setOnUpdate((float val) =>
        {
            hammer.transform.localRotation = Quaternion.Euler(0, 0, -val);
        }).setEaseOutBack();
        ps.Play();
        hammer.Hide(0.1f, 0.35f, 0);
        // Waiting EffectTime minus 0.1 s lands the wound and hit clip just before the swing ends.
        // On a miss, nothing follows the swing.
        yield return new WaitForSeconds(EffectTime - 0.1f);
        if (AcceptEffect)
        {
            RunWound();
            AudioHelper.PlayOneShot(Audio, hitClip, 1f);
        }
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast(AcceptEffect, resultType));
    }
    #endregion
}
