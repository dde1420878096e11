using Assets.Script.Common;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Block.Base;
using Assets.Script.Main;
using Assets.Scripts.Common;
using UnityEngine;
using static DescriptionManager;
using Assets.Script.Block;

/// <summary>
/// Boss area with no behaviour of its own; everything comes from SingleAreaStorage.
/// </summary>
public class ToxicLairBossAreaManager : SingleAreaStorage
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
