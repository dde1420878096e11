/*
 * Fills one buff row with the icon, the remaining rounds, a description chosen by the kind of
 * block the buff targets, and a text color taken from the buff type.
 */
using Assets.Script.Buff;
using Assets.Script.Common;

using UnityEngine;
using UnityEngine.UI;
public class ShowBuffSlotScript : MonoBehaviour
{
    [SerializeField]
    Image Icon;

    [SerializeField]
    Text RoundText;

    [SerializeField]
    Text DescText;

    Image Border;

    public void Init(BuffBase buff)
    {
        Border = GetComponent<Image>();
        Icon.sprite = buff.IconSprite;
        RoundText.text = buff.CurrentRound.ToString();
        // Player and Enemy targets get their own text; Attack, Coin, Defense and Potion share
        // OtherDesc; any other type leaves DescText unchanged.
        if (buff.Target.MainType == BlockType.Player)
        {
            DescText.text = buff.PlayerDesc();
        }
        else if (buff.Target.MainType == BlockType.Enemy)
        {
            DescText.text = buff.EnemyDesc();
        }
        else if (buff.Target.MainType == BlockType.Attack ||
                 buff.Target.MainType == BlockType.Coin ||
                 buff.Target.MainType == BlockType.Defense ||
                 buff.Target.MainType == BlockType.Potion)
        {
            DescText.text = buff.OtherDesc();
        }

        //設定buff種類
        if (buff.Bufftype == BuffBase.BuffType.Buff)
        {
            // Buffs get green text and debuffs red; only the neutral case also recolors the
            // border.
            DescText.color = Color.green;
        }
        else if (buff.Bufftype == BuffBase.BuffType.Debuff)
        {
            DescText.color = Color.red;
        }
        else
        {
            DescText.color = Color.white;
            Border.color = Color.white;
        }

    }

    void Start()
    {

    }

    void Update()
    {

    }
}
