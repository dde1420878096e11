/*
 * Defines a defense block whose real shield gain scales with the player's existing combat shield.
 * It adds a base shield, applies a percentage bonus to the total, and grants only the difference.
 * ActiveTest reports the flat base shield. ActiveBlock reports the computed gain. Base shield and
 * bonus rate are chosen per upgrade level (0, 1, or 2 and above), and the description shows the
 * rate as a percentage.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;

public class LargeShieldManager : DefenseBaseBlock
{
    int shield0 = 2;
    int shield1 = 2;
    int shield2 = 3;

    /// <summary>
    /// Bonus rates per upgrade level, applied as (1 + set). For example, 0.2 at level 1 multiplies
    /// the total by 1.2.
    /// </summary>
    float set0 = 0.1f;
    float set1 = 0.2f;
    float set2 = 0.1f;
    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel()
        {
            Shield = getTestShield()
        };
    }


    /// <summary>
    /// Returns only the base shield, without the percentage bonus that ActiveBlock adds.
    /// </summary>
    public override BlockActiveModel ActiveTest()
    {
        int shield = 0;
        if (CurrentUpgrade == 0)
            shield = shield0;
        else if (CurrentUpgrade == 1)
            shield = shield1;
        else
            shield = shield2;

        return new BlockActiveModel()
        {
            Shield = shield,
        };
    }

    /// <summary>
    /// Combines the base shield with the current combat shield, scales the sum, and returns the
    /// increase.
    /// </summary>
    private int getTestShield()
    {
        int shield = 0;
        float set = 0;
        if (CurrentUpgrade == 0)
        {
            shield = shield0;
            set = set0;
        }
        else if (CurrentUpgrade == 1)
        {
            shield = shield1;
            set = set1;
        }
        else
        {
            shield = shield2;
            set = set2;
        }

        var preReal = GameManager.Instance.PlayerInfo.CombatInfo.Shield;
        // Worked example at upgrade 0: preReal 10 and shield 2 give (10 + 2) * 1.1 = 13.2, which
        // rounds to 13, so the gain is 13 - 10 = 3. At upgrade 1, preReal 5 gives 7 * 1.2 = 8.4,
        // which rounds to 8, for a gain of 3.
        var afterReal = Mathf.RoundToInt((preReal + shield) * (1 + set));
        var realShield = afterReal - preReal;
        return realShield;
    }


    public override string GetDesc()
    {
        var set = 0f;
        if (CurrentUpgrade == 0)
            set = set0;
        else if (CurrentUpgrade == 1)
            set = set1;
        else
            set = set2;

        // The rate is formatted as a percentage. For example, 0.2 becomes 20.
        return string.Format(Local.GetBlockText(BlockText.D_LargeShieldDesc), set * 100);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.D_LargeShield);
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

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override int GetBasicDescValue()
    {
        if (CurrentUpgrade == 0)
            return shield0;
        else if (CurrentUpgrade == 1)
            return shield1;
        else
            return shield2;
    }
}
