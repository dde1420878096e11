/*
 * Defines a defense block that grants two shield. Its link range grows from 2 to 3 once upgraded.
 * It subscribes to the battle manager's link events in OnInit and unsubscribes in OnDestroy. It
 * shows its range while it is the current link selection and hides the range when another block is
 * selected or the link ends.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;

public class FlyingGuardManager : DefenseBaseBlock
{
    int shield = 2;

    /// <summary>
    /// Link range used at upgrade 0. linkrange1 is the range used at any other level.
    /// </summary>
    int linkrange0 = 2;
    int linkrange1 = 3;

    protected override void OnInit()
    {
        base.OnInit();
        Battle_Manager.OnLinkChange += Battle_Manager_OnLinkChange;
        Battle_Manager.OnLinkOver += Battle_Manager_OnLinkOver;
    }

    private void Battle_Manager_OnLinkOver(BaseBlock currentSelect)
    {
        HideRange();
    }

    /// <summary>
    /// Compares block keys, so the range appears only while this block is the current selection.
    /// </summary>
    private void Battle_Manager_OnLinkChange(BaseBlock currentSelect)
    {
        if (currentSelect.BlockKey == BlockKey)
        {
            ShowRange(LinkRange);
        }
        else
        {
            HideRange();
        }
    }

    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel()
        {
            Shield = shield
        };
    }

    /// <summary>
    /// Reports the same fixed shield that ActiveBlock grants.
    /// </summary>
    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel()
        {
            Shield = shield
        };
    }

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return Local.GetBlockText(BlockText.D_FlyingGuardDesc);
        else
            return Local.GetBlockText(BlockText.D_FlyingGuardDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_FlyingGuard);
    }

    protected override int GetBasicDescValue()
    {
        return shield;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 1
        });

        // LinkRange is set here and not in OnInit, so the range follows whatever CurrentUpgrade
        // holds when SetUpgrade runs.
        if (CurrentUpgrade == 0)
        {
            LinkRange = linkrange0;
        }
        else
            LinkRange = linkrange1;
    }

    void OnDestroy()
    {
        Battle_Manager.OnLinkChange -= Battle_Manager_OnLinkChange;
        Battle_Manager.OnLinkOver -= Battle_Manager_OnLinkOver;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
