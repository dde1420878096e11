/*
 * Shows speech bubbles over blocks, both for the player's speech event and for direct Speech
 * calls. Each bubble is created as a child of the speaking block. showList holds the BlockKey of a
 * player whose event bubble is still open, so repeated events don't stack bubbles, and the key is
 * dropped when that bubble reports it has finished. DestroyEverything detaches the player event
 * handler.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Main;
using System.Collections.Generic;
using UnityEngine;

public class BattleSpeechManager : MonoBehaviour
{
    [SerializeField]
    private SpeechBubbleManager bubblePrefab;

    private BattleManager battleManager;

    private List<string> showList = new List<string>();

    private float defaultShowTime = 2;

    public void Init(BattleManager _battleManager, StageStorage stage)
    {
        battleManager = _battleManager;
        GameManager.Instance.PlayerInfo.OnSpeech += PlayerInfo_OnSpeech;
    }

    /// <summary>
    /// Skips the showList check, so these bubbles can appear alongside an open player bubble.
    /// </summary>
    public void Speech(string content, BaseBlock block, SpeechBubbleManager.BubbleChangeType closeType = SpeechBubbleManager.BubbleChangeType.Click, float autoCloseTime = 0)
    {
        showBubble(content, block, closeType, autoCloseTime);
    }

    private void PlayerInfo_OnSpeech(PlayerInfoModel sender, PlayerSpeechText[] text)
    {
        if (showList.Contains(battleManager.Player.BlockKey))
        {
            return;
        }
        showList.Add(battleManager.Player.BlockKey);
        // text needs at least one entry. The int overload of Random.Range excludes its upper
        // bound, so three lines give an index from 0 to 2.
        var mytext = text[Random.Range(0, text.Length)];
        string content = string.Empty;
        // Only dwarf players get text; for any other class the bubble is shown with an empty
        // string.
        switch (GameManager.Instance.PlayerInfo.Playerclass)
        {
            case PlayerClass.Dwarf:
                content = Local.GetDwarfSpeechText(mytext);
                break;
            default:
                break;
        }
        showBubble(content, battleManager.Player, SpeechBubbleManager.BubbleChangeType.AutoAndClick, defaultShowTime);
    }

    private void showBubble(string content, BaseBlock block, SpeechBubbleManager.BubbleChangeType closeType = SpeechBubbleManager.BubbleChangeType.Click, float autoCloseTime = 0)
    {
        var bubbleOne = Instantiate<SpeechBubbleManager>(bubblePrefab);
        bubbleOne.Init(block, content, closeType, autoCloseTime);
        bubbleOne.OnAllFinished += Bubble_OnAllFinished;
        bubbleOne.transform.SetParent(block.transform);
        bubbleOne.transform.localPosition = Vector3.zero;
        bubbleOne.transform.localScale = new Vector3(2, 2);
    }

    /// <summary>
    /// Fires for every bubble but removes only keys that showList holds, so bubbles from Speech
    /// leave it unchanged.
    /// </summary>
    private void Bubble_OnAllFinished(SpeechBubbleManager sender, BaseBlock block)
    {
        if (showList.Contains(block.BlockKey))
        {
            showList.Remove(block.BlockKey);
        }
    }

    public void DestroyEverything()
    {
        GameManager.Instance.PlayerInfo.OnSpeech -= PlayerInfo_OnSpeech;
    }
}
