/*
 * Gives a shield of 1 at level 0 or 2 otherwise, and on activation sends nearby coin blocks toward
 * the coin status area of the UI. ActivedAnimation finds the coins, starts the coin effect and
 * stores the duration it returns in time. ActiveWaitBeforeMove then returns at least that
 * duration.
 */
using System.Linq;
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using UnityEngine;
using UnityEngine.UI;

public class MagnetShieldManager : DefenseBaseBlock
{
    [SerializeField]
    MagentCoinEffectScript effect;
    Vector2 UICoinPos;
    /// <summary>
    /// Holds the duration returned by the coin effect's Init. It is set only when coins are found
    /// and otherwise keeps its previous value, which is 0 before any.
    /// </summary>
    float time;
    #region "等级参数"
    private int shield0 = 1;
    private int shield1 = 2;
    private int getnum0 = 3;
    #endregion
    public override BlockActiveModel ActiveBlock()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                Shield = shield0
            };
        }
        return new BlockActiveModel
        {
            Shield = shield1
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        if (CurrentUpgrade == 0)
        {
            return new BlockActiveModel
            {
                Shield = shield0
            };
        }
        return new BlockActiveModel
        {
            Shield = shield1
        };
    }

    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        // With no Coin block found around BattlePos, the block falls back to the base animation
        // and leaves time unchanged.
        var nearlist = BlockHelper.SearchNearby(Battle_Manager.Blocks, BattlePos, 1, BlockType.Coin);
        if (nearlist == null || nearlist.Count==0)
        {
            base.ActivedAnimation(UICanvas, BlockContainer);
            return;
        }
        // Level 0 collects at most getnum0 (3) coins in list order; other levels collect every
        // coin found.
        if (CurrentUpgrade == 0)
            nearlist = nearlist.Take(getnum0).ToList();
        // The coin target is the position of the canvas child named coinstatus.
        var temp = UICanvas.transform.Find("coinstatus").transform;
        UICoinPos = temp.transform.position;
        // The field is replaced by the clone, so a later activation clones that instance instead
        // of the Inspector prefab.
        effect = Instantiate(effect);
        time = effect.Init(UICoinPos, this,  nearlist);

        // Raises the block sprite to sorting order 20, then fades it and the back component over
        // the coin effect's duration.
        ShowObjectSprite.sortingOrder = 20;
        BackComponent.Hide(time, 0);
        UnityEngine.AnimationHelper.Hide(ShowObjectSprite, time, 0, 0);
        blockStatus.HideBuff();
    }
    public override float ActiveWaitBeforeMove()
    {
        var time = base.ActiveWaitBeforeMove();
        // Keeps the larger of the base wait and the stored duration and writes it back into the
        // field. Example: a base of 0.5 and an effect of 1.2 returns 1.2.
        if (this.time < time)
            this.time = time;
        return this.time;
    }
    #region "方块显示文本"

    public override string GetDesc()
    {
        if (CurrentUpgrade==0)
            return string.Format(Local.GetBlockText(BlockText.D_MagnetShieldDesc), getnum0);
        return Local.GetBlockText(BlockText.D_MagnetShieldDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_MagnetShield);
    }
    #endregion

    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
            return shield0;
        return shield1;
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
