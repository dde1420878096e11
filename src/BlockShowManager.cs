using Assets.Script.Common;

using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Block info panel: the block's name, its description (basic value line, then its own text) and
/// its upgrade level, with a close button. The opener places it and listens to OnClose.
/// </summary>
public class BlockShowManager : MonoBehaviour
{
    public delegate void CloseDelegate(BlockShowManager sender, BaseBlock block, string blockID);

    public event CloseDelegate OnClose;

    [SerializeField]
    Text nameText;

    [SerializeField]
    Text descText;

    [SerializeField]
    Text levelText;

    [SerializeField]
    Button btnClose;

    BaseBlock block;

    public void Init(BaseBlock block)
    {
        this.block = block;
        nameText.text = block.BlockName;
        string basicDesc = block.GetBasicDesc();
        string desc = block.Desc;
        // Either line may be empty; both are joined by a line break only when both are present.
        if (string.IsNullOrEmpty(basicDesc) || string.IsNullOrEmpty(desc))
        {
            descText.text = basicDesc + desc;
        }
        else
        {
            descText.text = basicDesc + "\n" + desc;
        }
        levelText.text = Local.GetCommonText(CommonText.Level) + ":" + block.CurrentUpgrade;
        btnClose.onClick.AddListener(Close);
    }

    /// <summary>
    /// The button is disabled so a second click cannot close twice. Both openers (BattleUIManager
    /// and SelectPlayerManager) animate the panel out and destroy it in their OnClose handler, so
    /// the panel destroys itself only when nobody listens.
    /// </summary>
    void Close()
    {
        btnClose.enabled = false;
        if (OnClose != null)
        {
            OnClose(this, block, block.ID);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
