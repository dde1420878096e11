/*
 * Defines a coin block that grants one coin and, during its activation step, turns other coin
 * blocks on the board into one randomly chosen attack block type. It takes every coin block in
 * random order and always converts the first one that is not itself. At upgrade 1 it converts the
 * rest too; at upgrade 0 each of the rest has a 50 percent chance. Each conversion runs as a
 * coroutine with a random delay of up to 0.5 seconds.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WeaponCoinManager : CoinBaseBlock
{
    [SerializeField]
    private GameObject changeFog;

    [SerializeField]
    private AttackBaseBlock[] normalList;

    int coin = 1;

    protected override void OnInit()
    {
        base.OnInit();
        // Allows no further link from this block, so the chain finishes here.
        LinkNextType = BlockType.None;
        LinkFinishMove = true;
        LinkFinishMax = 0;
    }

    public override BlockActiveModel ActiveBlock()
    {
        return new BlockActiveModel()
        {
            Coin = coin
        };
    }

    public override BlockActiveModel ActiveTest()
    {
        return new BlockActiveModel()
        {
            Coin = coin
        };
    }

    public override string GetDesc()
    {
        if (CurrentUpgrade == 0)
            return Local.GetBlockText(BlockText.C_CoinWeaponDesc);
        else
            return Local.GetBlockText(BlockText.C_CoinWeaponDesc1);
    }


    public override float ActiveWaitBeforeNextStep()
    {
        // Ordering by a fresh Guid per element shuffles the coin blocks, so the block converted
        // first varies from one activation to the next.
        var blocks = Battle_Manager.Blocks.FindAll(t => t.MainType == BlockType.Coin).OrderBy(x => Guid.NewGuid()).ToList();
        if (blocks == null || blocks.Count == 0)
            return base.ActiveWaitBeforeNextStep();

        //只有自己
        if (blocks.Count == 1 && blocks[0] == this)
            return base.ActiveWaitBeforeNextStep();

        // One attack prefab is drawn for the whole activation, so every block converted in this
        // step becomes the same type.
        var attackPrefab = normalList[UnityEngine.Random.Range(0, normalList.Count())];

        //先改一个
        bool hasChanged = false;
        for (int i = 0; i < blocks.Count; i++)
        {
            if (blocks[i] == this)
                continue;

            // The first non-self coin is converted unconditionally, so at least one conversion
            // happens whenever another coin block exists.
            if (!hasChanged)
            {
                StartCoroutine(change(blocks[i], attackPrefab));
                hasChanged = true;
            }
            else if (CurrentUpgrade == 1 || (CurrentUpgrade == 0 && UnityEngine.Random.Range(0f, 1f) >= 0.5))
            {
                StartCoroutine(change(blocks[i], attackPrefab));
            }
        }
        // A fixed 2.5-second wait leaves room for the coroutines, whose delays reach at most 0.5
        // seconds, before the battle moves on.
        return 2.5f;
    }

    /// <summary>
    /// Spawns a fog effect at the block and hides it. A fresh attack block is then placed at the
    /// saved grid position at upgrade level 0.
    /// </summary>
    private IEnumerator change(BaseBlock block, AttackBaseBlock attackPrefab)
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0, 0.5f));

        var fog = Instantiate(changeFog);
        fog.transform.position = block.transform.position;

        // The grid position is saved before Hide runs, and that saved value is then used to place
        // the new block.
        var pos = block.BattlePos;
        block.Hide(0,true, false, 0.25f);

        Battle_Manager.SetSingleBlock(attackPrefab, pos, 0);
    }

    public override string GetName()
    {
        return Local.GetBlockText(BlockText.C_CoinWeapon);
    }

    protected override int GetBasicDescValue()
    {
        return coin;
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
