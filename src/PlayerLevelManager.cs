/*
 * Connects the player's level-up effects to a battle. Init must run first, since it stores the
 * BattleManager that ShowLvUp and the close handler use. It also rebuilds each saved effect from
 * the player's level status. ShowLvUp spawns the level-up popup with the class's effect list and
 * tells the BattleManager when the popup closes.
 */
using Assets.Script.Data.Model;
using Assets.Script.Main;
using Assets.Script.PlayerLevelEffect;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerLevelManager : MonoBehaviour
{
    private BattleManager battleManager;
    [SerializeField]
    private LevelUpScript lvUpAnimationPrefab;
    public void Init(BattleManager battlemanager) {
        this.battleManager = battlemanager;
        if (GameManager.Instance.PlayerInfo.LvStatus.EffectList != null)
                foreach(var e in GameManager.Instance.PlayerInfo.LvStatus.EffectList)
            {
                // Each saved entry is rebuilt by name for the player's class. A failure is only
                // logged, so one bad entry does not stop the remaining effects from reloading.
                try
                {
                    var effect = LevelManager.GenerateInstance(e.EffectName, GameManager.Instance.PlayerInfo.Playerclass);
                    effect.ReloadEffect(e, battleManager, GameManager.Instance);
                }
                catch { Debug.LogError("load level skill error:" + e.EffectName); }
            }
    }


    private List<BaseLevelEffect> list;
    /// <summary>
    /// Loaded lazily on first access and cached, so the class's effect list is fetched once per
    /// manager instance.
    /// </summary>
    public List<BaseLevelEffect> LevelEffectList
    {
        get
        {
            if (list == null)
                list = LevelManager.GetList(GameManager.Instance.PlayerInfo.Playerclass);
            return list;
        }
    }

    public void ShowLvUp(int lv)
    {
        LevelUpScript script = GameObject.Instantiate(lvUpAnimationPrefab);
        // The close callback lets the BattleManager resume once the popup is dismissed.
        script.OnClose += Show_OnClose;
        script.Init(lv,LevelEffectList,battleManager,GameManager.Instance);
    }

    private void Show_OnClose(LevelUpScript sender)
    {
        battleManager.LevelUpOver();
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
