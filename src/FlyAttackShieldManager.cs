/*
 * Defines a defense block that must link onto an enemy and, on activation, throws a shield-based
 * effect at that enemy. At upgrade 1 the effect also hits nearby enemies. While this block is the
 * current link selection, it listens to the battle manager's link events to show its link range.
 * CheckActiveResult and setTargetList both read the block that follows this one in
 * Battle_Manager.CurrentLinked. ActiveWaitBeforeNextStep then hands the gathered targets and a
 * shield amount to the instantiated FlyShieldEffectScript. The returned delay comes from that
 * effect's Init.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlyAttackShieldManager : DefenseBaseBlock
{
    [SerializeField]
    private FlyShieldEffectScript effect;

    /// <summary>
    /// Holds the blocks that setTargetList gathers for the effect. setTargetList only appends to
    /// this list.
    /// </summary>
    private List<BaseBlock> targetList = new List<BaseBlock>();

    protected override void OnInit()
    {
        base.OnInit();
        // Limits the next link to enemies and allows at most one, so the chain can end on this
        // block.
        LinkNextType = BlockType.EnemyOnly;
        LinkFinishMove = true;
        LinkFinishMax = 1;
        // These subscriptions are removed when this block is destroyed.
        Battle_Manager.OnLinkChange += Battle_Manager_OnLinkChange;
        Battle_Manager.OnLinkOver += Battle_Manager_OnLinkOver;
    }

    private void Battle_Manager_OnLinkOver(BaseBlock currentSelect)
    {
        HideRange();
    }

    /// <summary>
    /// Shows the range only when the selected block shares this block's key; any other selection
    /// hides it.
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

        };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel()
        {

        };
    }

    /// <summary>
    /// The Count &gt;= index + 2 test means a block follows this one. For example, with Count 3 and
    /// index 1, the next block is at index 2. When that next block is an enemy, the result is
    /// FinishMove; otherwise it is Success.
    /// </summary>
    public override BlockActiveResultType CheckActiveResult()
    {
        var index = Battle_Manager.CurrentLinked.IndexOf(this);
        if (Battle_Manager.CurrentLinked.Count >= index + 2)
        {
            if (Battle_Manager.CurrentLinked[index + 1].MainType == BlockType.Enemy)
            {
                return BlockActiveResultType.FinishMove;
            }
        }
        return BlockActiveResultType.Success;
    }


    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        ShowObjectSprite.sortingOrder = 20;
        BackComponent.Hide(0.25f, 0);
        LeanTween.scale(ShowObjectSprite.gameObject, new Vector2(1.2f, 1.2f), 0.5f);
        ShowObjectSprite.Hide(0.5f, 0, 0);
        PlayActiveSound();

        blockStatus.HideBuff();
    }

    /// <summary>
    /// Returns the base delay when there is no target to hit. Otherwise it returns the effect's own
    /// timing.
    /// </summary>
    public override float ActiveWaitBeforeNextStep()
    {
        setTargetList();

        if (targetList.Count == 0)
            return base.ActiveWaitBeforeNextStep();

        effect = Instantiate(effect);

        int shield = 0;

        // Upgrades 0 and 1 use half the player's current shield, truncated by the int cast. For
        // example, 7 gives 3. Upgrade 2 uses the full amount.
        if (CurrentUpgrade == 0 || CurrentUpgrade == 1)
        {
            shield = (int)(Assets.Script.Main.GameManager.Instance.PlayerInfo.CurrentShield * 0.5f);
        }
        else
        {
            shield = Assets.Script.Main.GameManager.Instance.PlayerInfo.CurrentShield;
        }

        // A shield of 0, for example half of 1 truncated, is raised to 1, so the effect always
        // carries at least one shield.
        if (shield == 0)
            shield = 1;

        return effect.Init(targetList, shield, this);
    }

    /// <summary>
    /// Reads the same next-block condition as CheckActiveResult. The linked enemy is always the
    /// first target.
    /// </summary>
    private void setTargetList()
    {
        var index = Battle_Manager.CurrentLinked.IndexOf(this);
        if (Battle_Manager.CurrentLinked.Count >= index + 2)
        {
            if (Battle_Manager.CurrentLinked[index + 1].MainType == BlockType.Enemy)
            {
                targetList.Add(Battle_Manager.CurrentLinked[index + 1]);
                if (CurrentUpgrade == 1)
                {
                    // Searches enemies within distance 3 of the linked enemy. The linked enemy is
                    // skipped so that it is not added twice.
                    var blocks = BlockHelper.SearchNearby(Battle_Manager.Blocks, Battle_Manager.CurrentLinked[index + 1].BattlePos, 3, BlockType.Enemy);
                    for (int i = 0; i < blocks.Count; i++)
                    {
                        if (blocks[i] != Battle_Manager.CurrentLinked[index + 1])
                        {
                            targetList.Add(blocks[i]);
                        }
                    }
                }
            }
        }
    }

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return Local.GetBlockText(BlockText.D_FlyAttackShieldDesc);
        else if (CurrentUpgrade == 1)
            return Local.GetBlockText(BlockText.D_FlyAttackShieldDesc1);
        else
            return Local.GetBlockText(BlockText.D_FlyAttackShieldDesc2);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_FlyAttackShield);
    }

    protected override int GetBasicDescValue()
    {
        return 0;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 1
        });
        UpgradeList.Add(new UpgradeModel()
        {
            UpgradeNum = 2
        });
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
