/*
 * Opens a panel listing every block the player owns, normal then rare then epic, each shown as a
 * reward-style slot. Awake starts the Open coroutine. Open builds the slots, slides the panel down
 * from y 20 with a sound and a fading mask, and only then wires the close button. Close fades the
 * mask, slides the panel back up, raises OnClose and destroys the panel.
 */
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ShowEquipedScript : MonoBehaviour
{
    public delegate void CloseDelegate(ShowEquipedScript sender);

    public event CloseDelegate OnClose;

    [SerializeField]
    GameObject container;

    [SerializeField]
    GameObject slotprefab;

    [SerializeField]
    Button btnclose;

    [SerializeField]
    AudioClip openClip;

    [SerializeField]
    AudioClip closeClip;

    [SerializeField]
    GameObject Mask;
    GameObject MaskInstance;

    private AudioSource Audio;


    private void Awake()
    {
        Audio = GetComponent<AudioSource>();
        StartCoroutine(Open());
    }

    IEnumerator Open()
    {
        LoadBlock();

        transform.position = new Vector3(0, 20);
        LeanTween.moveY(gameObject, 0, 0.2f);
        AudioHelper.PlayOneShot(Audio, openClip, 1f);
        ShowMask();
        // The close listener is attached only after the 0.2 s slide-in, so the button does nothing
        // while the panel is still moving.
        yield return new WaitForSeconds(0.2f);
        btnclose.onClick.AddListener(Close);
    }

    void Close()
    {
        HideMask();
        LeanTween.moveY(gameObject, 20, 0.2f).setOnComplete(() =>
        {
            OnClose?.Invoke(this);
            Destroy(gameObject);
        });
    }

    void LoadBlock()
    {
        foreach (var lb in GameManager.Instance.PlayerInfo.NormalBlocks)
        {
            LoadSlot(lb);
        }

        foreach (var rb in GameManager.Instance.PlayerInfo.RareBlocks)
        {
            LoadSlot(rb);
        }

        foreach (var eb in GameManager.Instance.PlayerInfo.EpicBlocks)
        {
            LoadSlot(eb);
        }
    }

    void LoadSlot(PlayerOwnedBlock b)
    {
        // InfoInit is applied to the BaseBlock on the prefab itself, not to an instance, setting
        // its info for the owned level before the slot reads it.
        var blockInfo = ((object)b.BlockPrefab as GameObject).GetComponent<BaseBlock>();
        blockInfo.InfoInit(b.BlockLv);

        var block = Instantiate(slotprefab).GetComponent<BlockRewardSlotManager>();
        // Slots are created in Equiped mode and scaled to 0.9 after being parented to the
        // container.
        block.Init(blockInfo, BlockRewardSlotManager.SlotType.Equiped, 0);
        block.transform.SetParent(container.transform);
        block.transform.localScale = new Vector3(0.9f, 0.9f);
    }

    void ShowMask()
    {
        MaskInstance = Instantiate(Mask);
        MaskInstance.transform.position = Vector3.zero;
        var sprite = MaskInstance.GetComponent<SpriteRenderer>();
        sprite.color = new Color(0, 0, 0, 0);
        LeanTween.value(gameObject, new Color(0, 0, 0, 0), new Color(0, 0, 0, 0.8f), 0.2f)
            .setOnUpdate((Color val) =>
            {
                sprite.color = val;
            });
    }
    void HideMask()
    {
        if (MaskInstance == null || gameObject == null)
            return;
        var sprite = MaskInstance.GetComponent<SpriteRenderer>();
        if (sprite == null)
            return;
        // The mask starts transparent, then its alpha is tweened from 0.8 to 0 and the clone is
        // destroyed at the end; the inner null check covers a renderer destroyed mid-tween.
        sprite.color = new Color(0, 0, 0, 0);
        LeanTween.value(gameObject, new Color(0, 0, 0, 0.8f), new Color(0, 0, 0, 0), 0.2f)
            .setOnUpdate((Color val) =>
            {
                if (sprite != null)
                    sprite.color = val;
            })
            .setOnComplete(() =>
            {
                Destroy(MaskInstance);
            });
    }

    void Start()
    {

    }

    void Update()
    {

    }


}
