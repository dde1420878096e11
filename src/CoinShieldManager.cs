/*
 * A coin tile that pays 1 coin when activated. Once enough coin tiles are linked in a row ending
 * at it, it also raises the player's maximum shield and plays a shield animation. The row length
 * and shield gain depend on CurrentUpgrade: 12 tiles for 1 shield at level 0, 9 tiles for 1 at
 * level 1, and 12 tiles for 2 at level 2. ActiveWaitBeforeNextStep does the counting and granting.
 * It reads the HasAddShield flag on this tile and earlier shield tiles in
 * Battle_Manager.CurrentLinked, so tiles already counted toward one shield do not count toward
 * another.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using UnityEngine;

public class CoinShieldManager : CoinBaseBlock
{
    public SpriteRenderer shieldSprite;
    public AudioClip shieldClip;
    private int coin = 1;
    private int num0 = 12;
    private int shield0 = 1;
    private int num1 = 9;
    private int shield1 = 1;
    private int num2 = 12;
    private int shield2 = 2;

    /// <summary>
    /// Set once this tile has granted a shield, and cleared by OnInit. A later shield tile walking
    /// back through the chain stops counting when it reaches a tile with this flag set.
    /// </summary>
    public bool HasAddShield
    {
        get;
        set;
    }

    protected override void OnInit()
    {
        base.OnInit();
        HasAddShield = false;
    }

    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel() { Coin = coin };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel() { Coin = coin };
    }

    public override string GetDesc()
    {
        // Level 0 values are the default, so any CurrentUpgrade other than 1 or 2 shows the level
        // 0 numbers.
        int num = num0;
        int shield = shield0;
        if (CurrentUpgrade == 0)
        {
            num = num0;
            shield = shield0;
        }
        if (CurrentUpgrade == 1)
        {
            num = num1;
            shield = shield1;
        }
        if (CurrentUpgrade == 2)
        {
            num = num2;
            shield = shield2;
        }
        return string.Format(Local.GetBlockText(BlockText.C_CoinShieldDesc), num, shield);
    }

    public override float ActiveWaitBeforeNextStep()
    {
        int num = num0;
        int shield = shield0;
        if (CurrentUpgrade == 0)
        {
            num = num0;
            shield = shield0;
        }
        if (CurrentUpgrade == 1)
        {
            num = num1;
            shield = shield1;
        }
        if (CurrentUpgrade == 2)
        {
            num = num2;
            shield = shield2;
        }
        // Walks backward from this tile's own index, so this tile counts itself, and counts
        // consecutive coin tiles. The walk ends at a non-coin tile, at an earlier shield tile that
        // already granted, or when the threshold is reached. If this tile is not in the chain,
        // IndexOf gives -1 and the loop never runs.
        int index = Battle_Manager.CurrentLinked.IndexOf(this);
        int num3 = 0;
        for (int i = index; i >= 0; i--)
        {
            if (Battle_Manager.CurrentLinked[i].MainType == BlockType.Coin)
            {
                if (Battle_Manager.CurrentLinked[i] is CoinShieldManager)
                {
                    CoinShieldManager coinShieldManager = Battle_Manager.CurrentLinked[i] as CoinShieldManager;
                    if (coinShieldManager.HasAddShield)
                    {
                        break;
                    }
                    num3++;
                }
                else
                {
                    num3++;
                }
            }
            else
            {
                break;
            }
            if (num3 >= num)
            {
                break;
            }
        }
        // Example at level 1: with nine coin tiles linked in a row ending here and no flagged
        // shield tile among them, num3 reaches 9. ShieldMax then rises by 1 and the wait grows by
        // the 1 s effect.
        if (num3 >= num)
        {
            float num4 = shieldEffect();
            GameManager.Instance.PlayerInfo.ShieldMax += shield;
            HasAddShield = true;
            return base.ActiveWaitBeforeNextStep() + num4;
        }
        return base.ActiveWaitBeforeNextStep();
    }

    private float shieldEffect()
    {
        float num = 0.5f;
        float num2 = 0.3f;
        float num3 = 0.2f;
        // The shield starts shown at one tenth scale. It fades in to 0.75 alpha over 0.25 s while
        // growing to full size over 0.5 s. After a 0.3 s hold it fades out and swells to 1.3 over
        // 0.2 s, then it is deactivated.
        AnimationHelper.Hide(shieldSprite);
        shieldSprite.transform.localScale = new Vector3(0.1f, 0.1f);
        shieldSprite.gameObject.SetActive(value: true);
        LeanTween.value(0f, 0.75f, num / 2f).setOnUpdate(delegate(float a)
        {
            shieldSprite.color = new Color(shieldSprite.color.r, shieldSprite.color.g, shieldSprite.color.b, a);
        });
        LeanTween.value(0.1f, 1f, num).setOnUpdate(delegate(float a)
        {
            shieldSprite.transform.localScale = new Vector3(a, a);
        }).setEaseOutBack()
            .setOnComplete(delegate
            {
                // The shield sound plays when the grow tween finishes, at 0.5 s.
                AudioHelper.PlayOneShot(Audio, shieldClip, 1f);
            });
        LeanTween.value(0.75f, 0f, num3).setOnUpdate(delegate(float a)
        {
            shieldSprite.color = new Color(shieldSprite.color.r, shieldSprite.color.g, shieldSprite.color.b, a);
        }).setDelay(num + num2);
        LeanTween.value(1f, 1.3f, num3).setOnUpdate(delegate(float a)
        {
            shieldSprite.transform.localScale = new Vector3(a, a);
        }).setDelay(num + num2)
            .setOnComplete(delegate
            {
                shieldSprite.gameObject.SetActive(value: false);
            });
        // Returns 0.5 + 0.3 + 0.2 = 1 s, the full length of the animation, which the caller adds
        // to the step wait.
        return num + num2 + num3;
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_CoinShield);
    }

    protected override int GetBasicDescValue()
    {
        return coin;
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel() { UpgradeNum = 1 });
        UpgradeList.Add(new UpgradeModel() { UpgradeNum = 2 });
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
