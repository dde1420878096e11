/*
 * Drops a fist onto the target and lays a frost sprite over it. Init places the effect shifted by
 * 0.5 on both axes from the target and hides the fist and frost sprites. Run fades the fist in
 * over PrepareTime, sets it two units up, lowers it to one unit over EffectTime after that delay,
 * and then fades it out over AfterTime. cast runs alongside: it attaches the frost to the target,
 * shakes the camera, plays the particles and hit clip, and later fades the frost and schedules its
 * destruction.
 */
using Assets.Script.Common;
using UnityEngine;

public class FrozenFistEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] private SpriteRenderer fistSprite;
    [SerializeField] private GameObject fist;
    [SerializeField] private ParticleSystem hitPS;
    [SerializeField] private AudioClip hitClip;
    [SerializeField] private SpriteRenderer frozenEffect;

    #region Override Method
    public override void Init(BaseBlock origin, BaseBlock target, System.Collections.Generic.List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        transform.position = Target.transform.position.Shift(0.5f, 0.5f);
        fistSprite.Hide();
        frozenEffect.Hide();
    }

    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        fistSprite.Show(PrepareTime, 0, 1f);
        fist.transform.localPosition = new Vector3(0, 2f, 0);

        LeanTween.moveLocalY(fist, 1f, EffectTime).setEaseInOutSine().setDelay(PrepareTime).setOnComplete(() =>
        {
            fistSprite.Hide(AfterTime, 0.1f, 0);
        });
        StartCoroutine(cast());
    }

    System.Collections.IEnumerator cast()
    {
        yield return new WaitForSeconds(EffectTime * 0.8f);
        // Parenting the frost sprite to the target makes it move with the target; the local scale
        // and zero position then fit it over the target.
        frozenEffect.transform.SetParent(Target.transform);
        frozenEffect.transform.localScale = new Vector3(0.85f, 0.85f);
        frozenEffect.transform.localPosition = new Vector3(0, 0, 0);
        frozenEffect.Show(0.05f, 0);
        var shake = EZCameraShake.CameraShaker.Instance.StartShake(1, 14f, 0.1f, new Vector3(1, 1, 1), Vector3.one);
        hitPS.Play();
        AudioHelper.PlayOneShot(Audio, hitClip, 1);
        yield return new WaitForSeconds(0.1f);
        // The shake lasts about 0.1 s at full strength before fading out over another 0.1 s.
        shake.StartFadeOut(0.1f);

        shake = null;
        yield return new WaitForSeconds(AfterTime);
        frozenEffect.Hide(0.2f, 0, 0f);
        Destroy(frozenEffect, 1f);
    }
    #endregion
}
