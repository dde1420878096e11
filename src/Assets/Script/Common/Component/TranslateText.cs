/*
 * On Awake, sets the Text component on this GameObject to a localized string from Local and then
 * chooses the font from the game's language. The localtype field decides which of the five
 * serialized keys is read, and the others are ignored. The properties expose the same fields to
 * code. Because the text is set only in Awake, changing a key afterwards does not update the text
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Script.Main;
using Assets.Script.Common;

namespace Assets.Script.Common.Component
{
//add and remove from a component menu with an option to disable the script
[AddComponentMenu("Custom/Translate Text", 101)]
public class TranslateText : MonoBehaviour
{
    /// <summary>
    /// Only the key field that matches this selector is used. The rest may stay at their defaults.
    /// </summary>
    [SerializeField]
    LocalType localtype;
   [SerializeField]
    MenuText menutext;
   [SerializeField]
    BlockText blocktext;
   [SerializeField]
    CommonText commontext;
   [SerializeField]
    StageText stagetext;
   [SerializeField]
   LevelText leveltext;
   [SerializeField]
   bool keepenglish = false;


    void Awake()
    {
        // A Text component must be present on the same GameObject, because t is used without a
        // null check.
        Text t = GetComponent<Text>();
        switch (Localtype)
        {
            case LocalType.MenuText:
                t.text = Local.GetMenuText(Menutext);
                break;
            case LocalType.BlockText:
                t.text = Local.GetBlockText(BlockText);
                break;
            case LocalType.CommonText:
                t.text = Local.GetCommonText(Commontext);
                break;
            case LocalType.StageText:
                t.text = Local.GetStageText(Stagetext);
                break;
            case LocalType.LevelText:
                t.text = Local.GetLevelText(Leveltext);
                break;
        }

        // Every language other than English gets the Chinese font.
        if (GameManager.Instance.GameLanguage == Language.English)
        {
            t.font = GameManager.Instance.EnglishFont;
        }
        else
            t.font = GameManager.Instance.ChineseFont;
    }

    public LocalType Localtype
    {
        get { return localtype; }
        set { localtype = value; }
    }

    public MenuText Menutext
    {
        get { return menutext; }
        set { menutext = value; }
    }

    public BlockText BlockText
    {
        get { return blocktext; }
        set { blocktext = value; }
    }

    public CommonText Commontext
    {
        get { return commontext; }
        set { commontext = value; }
    }

    public StageText Stagetext
    {
        get { return stagetext; }
        set { stagetext = value; }
    }

    public LevelText Leveltext
    {
        get { return leveltext; }
        set { leveltext = value; }
    }

    public bool KeepEnlish
    {
        get { return keepenglish; }
        set { keepenglish = value; }
    }
}
}
