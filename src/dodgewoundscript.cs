/*
 * Dodge popup: the text starts hidden at 1.5 scale and is placed one unit above the target,
 * shifted, when a target is given. It fades in while easing back to normal size over 0.5 s, then
 * starts fading out and destroys the object two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

public class dodgewoundscript : MonoBehaviour
{
    [SerializeField] Text dodgeText;
    public  void Init(BaseBlock target)
    {
        transform.localScale = Vector3.one;
        dodgeText.Hide();
        dodgeText.transform.localScale = new Vector3(1.5f, 1.5f);
        if (target != null)
        {
            dodgeText.transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 1).Shift(0.2f, 0.2f);
        }
        dodgeText.Show(0.5f, 0, 1);
        LeanTween.scale(dodgeText.gameObject, Vector3.one, 0.5f).setEaseOutBack().setOnComplete(()=>
        {
            dodgeText.Hide(1,0.5f);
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
