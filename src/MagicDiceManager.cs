/*
 * A tile that pays nothing through ActiveBlock. Instead, ActiveWaitBeforeNextStep rolls one of
 * four random bonuses and applies it directly to the player: attack damage, combat coins, maximum
 * shield or maximum health. Each amount is larger after the single upgrade. A floating effect
 * placed above the tile shows which type was rolled and by how much.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;

public class MagicDiceManager : CoinBaseBlock
{
    [SerializeField]
    private AddAttrEffectScript showObj;
    /// <summary>
    /// Per-level bonus amounts, level 0 then upgraded: damage 1/2, shield 2/4, health 2/4, coins
    /// 8/12.
    /// </summary>
    private int attack0 = 1;
    private int attack1 = 2;
    private int shield0 = 2;
    private int shield1 = 4;
    private int health0 = 2;
    private int health1 = 4;
    private int coin0 = 8;
    private int coin1 = 12;

    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel();
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel();
    }

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return Local.GetBlockText(BlockText.C_MagicDiceDesc);
        }
        return Local.GetBlockText(BlockText.C_MagicDiceDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_MagicDice);
    }

    protected override int GetBasicDescValue()
    {
        return 0;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel() { UpgradeNum = 1 });
    }

    public override float ActiveWaitBeforeNextStep()
    {
        // Unity's integer Random.Range excludes its maximum, so num is 0 to 3 with equal chance,
        // one value per case below.
        int num = Random.Range(0, 4);
        int num2 = 0;
        BlockType showType = BlockType.Attack;
        switch (num)
        {
            case 0:
                showType = BlockType.Attack;
                if (CurrentUpgrade == 0)
                {
                    num2 = attack0;
                }
                else
                {
                    num2 = attack1;
                }
                GameManager.Instance.PlayerInfo.Damage += num2;
                break;
            case 1:
                showType = BlockType.Coin;
                if (CurrentUpgrade == 0)
                {
                    num2 = coin0;
                }
                else
                {
                    num2 = coin1;
                }
                // Coins go through AddCombatCoin, while the other three bonuses change the
                // PlayerInfo values directly.
                GameManager.Instance.PlayerInfo.AddCombatCoin(num2, new AnimationConfig());
                break;
            case 2:
                showType = BlockType.Defense;
                if (CurrentUpgrade == 0)
                {
                    num2 = shield0;
                }
                else
                {
                    num2 = shield1;
                }
                GameManager.Instance.PlayerInfo.ShieldMax += num2;
                break;
            case 3:
                showType = BlockType.Potion;
                if (CurrentUpgrade == 0)
                {
                    num2 = health0;
                }
                else
                {
                    num2 = health1;
                }
                GameManager.Instance.PlayerInfo.HpMax += num2;
                break;
        }
        showObj = Instantiate(showObj);
        // Tiles in columns 0 and 1 place the effect 1 unit to the right, and columns 4 and above
        // place it 1.5 units to the left. Other columns place it directly above. In every case it
        // sits 2 units up.
        if (BattlePosX <= 1)
        {
            showObj.transform.position = new Vector3(base.transform.position.x + 1f, base.transform.position.y + 2f);
        }
        else if (BattlePosX >= 4)
        {
            showObj.transform.position = new Vector3(base.transform.position.x - 1.5f, base.transform.position.y + 2f);
        }
        else
        {
            showObj.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 2f);
        }
        // The effect receives the rolled type and amount, for example BlockType.Coin with 12 at
        // the upgraded level.
        showObj.Init(showType, num2);
        // Always waits 1 s before the next step, whichever bonus was rolled.
        return 1f;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
