using Assets.Script.Common;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Block.Base;
using Assets.Script.Main;
using Assets.Scripts.Common;
using UnityEngine;
using Assets.Script.Block;

/// <summary>
/// Boss area with no behaviour of its own; everything comes from CommonBossAreaManager.
/// </summary>
public class ToxicLairBossAreaManager : CommonBossAreaManager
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
