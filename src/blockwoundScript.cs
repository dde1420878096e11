/*
 * Shows a blocked-damage popup with the damage number, placed on the target or nudged toward the
 * attacker. Init positions the popup, writes the number and fades the canvas group in over 0.02 s.
 * It then plays the block sound and fades out over 0.5 s after a 0.5 s delay.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Script.Common;

public class blockwoundScript : MonoBehaviour
{
    [SerializeField] Text shownum;
    [SerializeField] Text blocktext;
    [SerializeField] Image show;
    [SerializeField] AudioClip blockClip;
    AudioSource Audio;
    CanvasGroup group;
    public void Init(BaseBlock origin,BaseBlock target,int damage)
    {
        Audio = GetComponent<AudioSource>();
        if (origin==null)
        {
            transform.position = target.transform.position;
        }
        else
        {
            // Each axis moves 0.5 against the sign of the difference. For example, a target at
            // (3,1) and an origin at (1,1) give x = 0.5 and y = 0, so the popup sits half a unit
            // left of the target, toward the origin.
            var x_value = target.BattlePos.x - origin.BattlePos.x;
            var y_value = target.BattlePos.y - origin.BattlePos.y;
            float x = 0;
            float y = 0;
            if (x_value > 0)
            {
                x = 0.5f;
            }
            if (x_value < 0)
            {
                x = -0.5f;
            }
            if (y_value > 0)
            {
                y = 0.5f;
            }
            if (y_value < 0)
            {
                y = -0.5f;
            }
            Vector2 pos = new Vector2(target.transform.position.x - x, target.transform.position.y - y);
            transform.position = pos;
        }

        transform.localScale = Vector3.one;
        group = GetComponent<CanvasGroup>();
        shownum.text = damage.ToString();
        LeanTween.alphaCanvas(group, 1, 0.02f).setOnComplete(()=>
        {
            AudioHelper.PlayOneShot(Audio, blockClip);
            LeanTween.alphaCanvas(group, 0, 0.5f).setDelay(0.5f);
        });
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
