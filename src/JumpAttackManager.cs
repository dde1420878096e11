/*
 * Attack block that can link to a block two cells away instead of one, once enough adjacent attack
 * blocks have been linked before it. It listens to the battle manager's link-change and link-over
 * events. While it is the selected block, it recounts the current chain and sets LinkRange to
 * jumpRange or 1, showing the wider range only when ready. Selecting another block or ending the
 * link hides that range. The ready count is 4 linked attacks, or 3 when upgraded, and the same
 * number is shown in the description.
 */
using Assets.Script.Block;
using UnityEngine;
using Assets.Script.Block.Base;
using Assets.Script.Effect.MainEffect;
using Assets.Script.Data.Model;
using Assets.Script.Buff;
using Assets.Script.Common;

public class JumpAttackManager : AttackBaseBlock
{
    [SerializeField]
    private BaseEffect effect;
    private int damage0 = 2;
    private int damage1 = 4;
    private int readyNum0 = 4;
    private int readyNum1 = 3;
    private int jumpRange = 2;

    protected override void OnInit()
    {
        base.OnInit();
        // SwitchRange is set to the jump range once at init, independent of the chain state.
        SwitchRange = jumpRange;
        // The handlers are added on init and removed when this block is destroyed.
        Battle_Manager.OnLinkChange += Battle_Manager_OnLinkChange;
        Battle_Manager.OnLinkOver += Battle_Manager_OnLinkOver;
    }
    private void Battle_Manager_OnLinkOver(BaseBlock currentSelect)
    {
        HideRange();
    }
    private void Battle_Manager_OnLinkChange(BaseBlock currentSelect)
    {
        if (currentSelect.BlockKey == BlockKey)
        {
            // A ready chain needs at least readyNum + 1 linked blocks and readyNum - 1 counted
            // adjacent attack pairs.
            int readyNum = readyNum0;
            if(CurrentUpgrade == 1)
            {
                readyNum = readyNum1;
            }
            // Short chains skip the scan: at level 0, fewer than 5 linked blocks always leaves the
            // range at 1.
            if (Battle_Manager.CurrentLinked.Count < readyNum + 1)
            {
                LinkRange = 1;
                return;
            }
            int attackNum = 0;
            bool ready = false;
            // Scans neighbouring pairs from the end of the chain backwards. A pair of attack
            // blocks at most one cell apart on both axes is counted; a pair of attack blocks
            // farther apart stops the scan; a pair that includes any non-attack block is skipped
            // without counting or stopping. Example at level 0: five linked blocks whose last four
            // are adjacent attacks count pairs at i = 4, 3 and 2, reaching 3 = readyNum - 1.
            for (int i = Battle_Manager.CurrentLinked.Count - 1; i >= 1; i--)
            {
                if (Battle_Manager.CurrentLinked[i].MainType == BlockType.Attack && Battle_Manager.CurrentLinked[i - 1].MainType == BlockType.Attack)
                {
                    if (Mathf.Abs(Battle_Manager.CurrentLinked[i].BattlePosX - Battle_Manager.CurrentLinked[i - 1].BattlePosX) <= 1 && Mathf.Abs(Battle_Manager.CurrentLinked[i].BattlePosY - Battle_Manager.CurrentLinked[i - 1].BattlePosY) <= 1)
                    {
                        attackNum++;
                        if (attackNum >= readyNum - 1)
                        {
                            ready = true;
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            if (ready)
            {
                LinkRange = jumpRange;
                ShowRange(LinkRange);
            }
            else
            {
                LinkRange = 1;
            }
        }
        else
        {
            // A change to any other selection hides the range this block may have shown.
            HideRange();
        }
    }

    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel
        {
            Damage = getDamage(),
            RangeEffect = effect
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            Damage = getDamage()
        };

    }
    private int getDamage()
    {
        if (CurrentUpgrade == 0)
        {
            return damage0;
        }
        return damage1;
    }
    public override string GetDesc()
    {
        int readyNum = readyNum0;
        if (CurrentUpgrade == 1)
        {
            readyNum = readyNum1;
        }
        return string.Format(Local.GetBlockText(BlockText.W_JumpAttackDesc), readyNum);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.W_JumpAttack);
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }
    protected override int GetBasicDescValue()
    {
        return getDamage();
    }

    void OnDestroy()
    {
        Battle_Manager.OnLinkChange -= Battle_Manager_OnLinkChange;
        Battle_Manager.OnLinkOver -= Battle_Manager_OnLinkOver;
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
