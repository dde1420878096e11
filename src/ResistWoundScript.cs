/*
 * Shows a short resist label over a block: it pops in at 1.5 scale and settles to normal size
 * while fading in, then fades out, and the object is destroyed two seconds later.
 */
using Assets.Script.Main;

using UnityEngine;
using UnityEngine.UI;
using UI = UnityEngine.UI;
public class ResistWoundScript : MonoBehaviour
{
    [SerializeField]
    Text resistText;

    public void Init(BaseBlock block)
    {
        transform.localScale = Vector3.one;
        UI.AnimationHelper.Hide(resistText);
        resistText.transform.localScale = new Vector3(1.5f, 1.5f);
        // With a null block the text keeps its current position; otherwise it is placed one unit
        // above the block before the shift.
        if (block != null)
        {
            resistText.transform.position = TransformHelper.Shift(new Vector3(block.transform.position.x,
                     block.transform.position.y + 1), 0.2f, 0.2f);
        }
        UI.AnimationHelper.Show(resistText, 0.5f, 0, 1);

        LeanTween.scale(resistText.gameObject, Vector3.one, 0.5f)
            .setEase(LeanTweenType.easeOutBack)
            .setOnComplete(() =>
            {
                UI.AnimationHelper.Hide(resistText, 1, 0.5f);
                Destroy(gameObject, 2);
            });

    }

    void Start()
    {

    }

    void Update()
    {

    }
}
