/*
 * Coin block that yields one coin when activated and then explodes on the enemies around it.
 * ActiveBlock records the block's battle position, and ActivedAnimation later starts the bombwound
 * coroutine, which searches around that recorded position, so ActiveBlock has to run before the
 * animation. The blast damage is the player's current damage plus a bonus that depends on the
 * upgrade level. Each nearby enemy gets a wound effect, and gets direct damage when its wound
 * status allows it.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Script.Block.Base;
using UnityEngine;
using Assets.Script.Data.Model;
using Assets.Script.Common;
using Assets.Script.Main;
using Assets.Script.Effect.WoundEffect;

public class BombCoinManager : CoinBaseBlock
{
    [SerializeField]
    private ParticleSystem bombPs;
    /// <summary>
    /// Coins granted per activation, also returned as the description value.
    /// </summary>
    private int coin = 1;
    /// <summary>
    /// Bonus added to the player's damage for the blast: damage0 at upgrade 0, damage1 at any other
    /// level.
    /// </summary>
    private int damage0 = 5;
    private int damage1 = 10;
    [SerializeField]
    private BaseWoundEffect wound;
    /// <summary>
    /// Battle position saved at activation; the coroutine searches from this saved value rather
    /// than from the block's live position.
    /// </summary>
    private Vector2 oldpos;
    [SerializeField]
    AudioClip explosionClip;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public override BlockActiveModel ActiveBlock()
    {
        oldpos = BattlePos;
        return new BlockActiveModel { Coin = coin };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel
        {
            Coin = coin
        };
    }
    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
        {
            return Local.GetBlockText(BlockText.C_CoinBombDesc);
        }
        return Local.GetBlockText(BlockText.C_CoinBombDesc1);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_CoinBomb);
    }
    protected override int GetBasicDescValue()
    {
        return coin;
    }
    public override void ActivedAnimation(Canvas UICanvas, GameObject BlockContainer)
    {
        // Raises the sprite above its neighbours while it scales to 1.2 and fades over 0.5 s; the
        // back part hides in 0.25 s.
        ShowObjectSprite.sortingOrder = 20;
        BackComponent.Hide(0.25f, 0);
        LeanTween.scale(ShowObjectSprite.gameObject, new Vector2(1.2f, 1.2f), 0.5f);
        AnimationHelper.Hide(ShowObjectSprite, 0.5f, 0, 0);
        PlayActiveSound();
        StartCoroutine(bombwound());
    }
    IEnumerator bombwound()
    {
        // Example: player damage 3 gives 8 at upgrade 0 and 13 when upgraded. The player's damage
        // is read at the start of the coroutine, before the delays.
        int damage = GameManager.Instance.PlayerInfo.Damage;
        if (CurrentUpgrade == 0)
        {
            damage += damage0;
        }
        else
        {
            damage += damage1;
        }
        // The two 0.1 s waits space things out: particles and sound at 0.1 s, hits at 0.2 s.
        yield return new WaitForSeconds(0.1f);
        bombPs = Instantiate(bombPs);
        bombPs.transform.position = transform.position;
        bombPs.Play();
        AudioHelper.PlayOneShot(Audio, explosionClip, 1f);
        yield return new WaitForSeconds(0.1f);
        // Enemy blocks within distance 1 of the saved position.
        List<BaseBlock> EnemiesNearby=BlockHelper.SearchNearby(Battle_Manager.Blocks, oldpos,1, BlockType.Enemy);
        for (int i = 0; i < EnemiesNearby.Count;i++ )
        {
            BaseWoundEffect we = Instantiate(wound);
            we.Init(this, EnemiesNearby[i]);
            we.Effect();
            we.DestorySelf();
            Assets.Script.Block.Base.EnemyBaseBlock target = EnemiesNearby[i] as Assets.Script.Block.Base.EnemyBaseBlock;
            WoundResultType result = WoundResultType.Normal;
            // The wound effect has already played on every enemy found, but damage is applied only
            // when GetWoundStatus returns true; result carries the wound type into DirectWound.
            bool destory=target.GetWoundStatus(out result);
            if (!destory)
            {
                continue;
            }
            target.DirectWound(this, destory, result, damage, 0, 0);
        }
    }

    protected override void SetUpgrade()
    {
        UpgradeList.Add(new UpgradeModel { UpgradeNum = 1 });
    }
}
