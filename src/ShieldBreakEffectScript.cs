/*
 * Breaks a shield on the target: two halves are hidden, faded in, slid to local x zero, tilted
 * apart and faded out. All tweens start at once; only their delays order them.
 */
using Assets.Script.Common;
using Assets.Script.Effect.WoundEffect;
using UnityEngine;

public class ShieldBreakEffectScript : BaseWoundEffect
{
    [SerializeField]
    private SpriteRenderer left;

    [SerializeField]
    private SpriteRenderer right;

    public override void Effect()
    {
        transform.position = Target.transform.position;
        left.Hide();
        right.Hide();
        left.Show(0.05f, 0, 1);
        right.Show(0.05f, 0, 1);
        LeanTween.moveLocalX(left.gameObject, 0, 0.1f).setDelay(0.05f);
        LeanTween.moveLocalX(right.gameObject, 0, 0.1f).setDelay(0.05f);
        // The value runs from 0 to -10, so the left half ends at 10 degrees and the right half at
        // -10.
        LeanTween.value(0, -10, 0.1f).setOnUpdate(delegate (float val)
                {
                    left.transform.localRotation = Quaternion.Euler(0, 0, -val);
                    right.transform.localRotation = Quaternion.Euler(0, 0, val);
                })
                .setDelay(0.05f);
        left.Hide(0.5f, 0.3f, 0);
        right.Hide(0.5f, 0.3f, 0);
    }
}
