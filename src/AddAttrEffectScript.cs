/*
 * Shows a short floating reward label for a block type. Init picks a sprite and a text for the
 * given type, then starts the show coroutine, which fades the icon and text in while they rise
 * from y -50 to 0, holds them, and then fades them out while they rise on to 50. A type outside
 * the four handled cases leaves the current sprite and text in place, but the label still
 * animates.
 */
using Assets.Script.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AddAttrEffectScript : MonoBehaviour
{
    [SerializeField] private Image icon;
    [SerializeField] private Text text;

    [SerializeField] private Sprite attackSprite;
    [SerializeField] private Sprite shieldSprite;
    [SerializeField] private Sprite coinSprite;
    [SerializeField] private Sprite healthSprite;
    /// <summary>
    /// Attack and Coin read as a plain gain, so num 3 gives " +3". Defense and Potion raise a
    /// maximum and give "Max+3".
    /// </summary>
    public void Init(BlockType type, int num)
    {
        switch (type)
        {
            case BlockType.Attack:
                icon.sprite = attackSprite;
                text.text = " +" + num.ToString();
                break;
            case BlockType.Defense:
                icon.sprite = shieldSprite;
                text.text = "Max+" + num.ToString();
                break;
            case BlockType.Potion:
                icon.sprite = healthSprite;
                text.text = "Max+" + num.ToString();
                break;
            case BlockType.Coin:
                icon.sprite = coinSprite;
                text.text = " +" + num.ToString();
                break;
        }
        StartCoroutine(show());

    }
    private IEnumerator show()
    {
        icon.Hide();
        text.Hide();
        // Only y is reset. x keeps its layout value, so the label rises straight up.
        icon.transform.localPosition = new Vector3(icon.transform.localPosition.x, -50);
        text.transform.localPosition = new Vector3(text.transform.localPosition.x, -50);
        icon.Show(0.5f);
        text.Show(0.5f);
        LeanTween.moveLocalY(icon.gameObject, 0, 0.5f);
        LeanTween.moveLocalY(text.gameObject, 0, 0.5f);

        // The one-second wait covers the 0.5 s rise and fade-in plus a 0.5 s hold before the label
        // leaves.
        yield return new WaitForSeconds(1f);
        LeanTween.moveLocalY(icon.gameObject, 50, 0.5f);
        LeanTween.moveLocalY(text.gameObject, 50, 0.5f);
        icon.Hide(0.5f);
        text.Hide(0.5f);
    }



}
