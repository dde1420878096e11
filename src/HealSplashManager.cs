/*
 * Heals the player 1 point at level 0 or 2 at other levels, and both the preview and the
 * activation return that amount. On activation it also spawns a HealNovaEffectScript and hands it
 * the board's blocks, this block, a heal amount and a round count. The effect is destroyed three
 * seconds later.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;

public class HealSplashManager : PotionBaseBlock
{
    #region "等级相关"
    private int heal0 = 1;
    private int heal1 = 2;
    private int round = 3;
    #endregion
    //inspector
    [SerializeField]
    HealNovaEffectScript effect;

    public override BlockActiveModel ActiveBlock()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                HpRecover = heal0
            };
        }
        return new BlockActiveModel
        {
            HpRecover = heal1
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                HpRecover = heal0
            };
        }
        return new BlockActiveModel
        {
            HpRecover = heal1
        };
    }
    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        base.ActivedAnimation(UICanvas, BlockContainer);
        var num = heal0;
        // The effect receives heal1 only when CurrentUpgrade is 1; any other value passes heal0.
        if (CurrentUpgrade == 1)
            num = heal1;
        var instance = Instantiate(effect);
        instance.Init(Battle_Manager.Blocks, this, num, round);
        // The spawned effect object is destroyed after 3 seconds, whatever Init started.
        Destroy(instance.gameObject, 3);
        // Hides this block's buff display once the effect is started.
        blockStatus.HideBuff();
    }
    #region "方块显示文本"

    /// <summary>
    /// Both texts are fixed, with no numbers formatted in.
    /// </summary>
    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return Local.GetBlockText(BlockText.H_HealSplashDesc);
        return Local.GetBlockText(BlockText.H_HealSplashDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.H_HealSplash);
    }
    #endregion

    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
            return heal0;
        return heal1;
    }
    protected override void SetUpgrade()
    {
        this.UpgradeList.Add(new UpgradeModel
        {
            UpgradeNum = 1
        });
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
