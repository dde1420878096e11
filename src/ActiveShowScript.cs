/*
 * A single badge that shows a number in a color and icon picked by its type, pops open vertically,
 * and shrinks away before destroying itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveShowScript : MonoBehaviour
{
    public enum ShowType
    {
        Attack,
        Coin,
        Shield,
        Hp,
    }
    [SerializeField] GameObject AttackIcon;
    [SerializeField] GameObject CoinIcon;
    [SerializeField] GameObject ShieldIcon;
    [SerializeField] GameObject HpIcon;
    [SerializeField] Text text;

    /// <summary>
    /// Tints the text and switches on the icon that matches the type; a type outside the four cases
    /// changes nothing.
    /// </summary>
    void setColor(ShowType type)
    {
        switch (type)
        {
            case ShowType.Attack:
                    text.color = Color.red;
                AttackIcon.SetActive(true);
                break;
            case ShowType.Coin:
                text.color = new Color(149/ 255f, 158/ 255f, 8/ 255f, 1);
                CoinIcon.SetActive(true);
                break;
            case ShowType.Hp:
                text.color = new Color(149 / 255f, 142 / 255f, 0 / 255f, 1);
                HpIcon.SetActive(true);
                break;
            case ShowType.Shield:
                text.color = new Color(0 / 255f, 192 / 255f, 255 / 255f, 1);
                ShieldIcon.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void Open(int num, ShowType type)
    {
        setColor(type);
        text.text = num.ToString();
        // Collapses the badge to zero height instantly so the next tween grows it to full size
        // over 0.15 s.
        LeanTween.scale(gameObject,new Vector2(1,0),0f);
        LeanTween.scale(gameObject, new Vector2(1, 1), 0.15f);
    }

    public void Close()
    {
        
        LeanTween.scaleY(gameObject, 0,0.15f);
        // Destruction waits the same 0.15 s as the shrink, so the tween can finish first.
        GameObject.DestroyObject(gameObject, 0.15f);
    }

    /// <summary>
    /// Only the text changes; the color and icon stay as Open set them.
    /// </summary>
    public void ChangeNum(int num)
    {
        text.text = num.ToString();
    }
}
