/*
 * Defines a defense block that grants a flat shield: 7 at upgrade 0 and 10 at any other level.
 * ActiveBlock, ActiveTest and GetBasicDescValue all use this same choice. Its description is an
 * empty string.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;

public class IronProtectorManager : DefenseBaseBlock
{
    int shield0 = 7;
    int shield1 = 10;
    public override BlockActiveModel ActiveBlock()
    {
        // Any level other than 0 counts as upgraded, so it selects shield1.
        if (CurrentUpgrade == 0)
            return new BlockActiveModel()
            {
                Shield = shield0,
            };
        else
            return new BlockActiveModel()
            {
                Shield = shield1,
            };
    }


    public override BlockActiveModel ActiveTest()
    {
        if (CurrentUpgrade == 0)
            return new BlockActiveModel()
            {
                Shield = shield0,
            };
        else
            return new BlockActiveModel()
            {
                Shield = shield1,
            };
    }

    public override string GetDesc()
    {
        return string.Empty;
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_IronProtector);
    }

    /// <summary>
    /// Mirrors the shield chosen in ActiveBlock, so the description value matches what is granted.
    /// </summary>
    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
            return shield0;
        else
            return shield1;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 1
        });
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
