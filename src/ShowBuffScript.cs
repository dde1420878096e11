/*
 * Lists the player's active buffs in a container over a fading mask. Awake builds the rows and
 * wires the close button. Close fades the mask and slides the panel up, then raises OnClose and
 * destroys the panel.
 */
using Assets.Script.Data.Model;
using Assets.Script.Main;

using UnityEngine;
using UnityEngine.UI;
public class ShowBuffScript : MonoBehaviour
{
    public delegate void CloseDelegate(ShowBuffScript sender);

    public event CloseDelegate OnClose;

    [SerializeField]
    GameObject Mask;
    GameObject MaskInstance;

    [SerializeField]
    GameObject BuffContainer;
    [SerializeField]
    GameObject BuffPrefab;

    [SerializeField]
    Button btnclose;

    private void Awake()
    {
        ShowMask();
        // Height is 160 per buff plus 10, counting every buff in the list, including any skipped
        // below; 3 buffs give 490.
        BuffContainer.GetComponent<RectTransform>().sizeDelta =
             new Vector2(820, GameManager.Instance.PlayerInfo.Buffs.Count * 160 + 10);

        foreach (var buff in GameManager.Instance.PlayerInfo.Buffs)
        {
            // Buffs with zero current rounds or zero active rounds get no row.
            if (buff.Buff.CurrentRound == 0 || buff.Buff.ActiveRound == 0)
                continue;
            var showbuff = Instantiate(BuffPrefab).GetComponent<ShowBuffSlotScript>();
            showbuff.Init(buff.Buff);
            showbuff.transform.SetParent(BuffContainer.transform);
            showbuff.transform.localScale = Vector3.one;
        }
        btnclose.onClick.AddListener(Close);
    }

    void ShowMask()
    {
        MaskInstance = Instantiate(Mask);
        MaskInstance.transform.position = Vector3.zero;
        var sprite = MaskInstance.GetComponent<SpriteRenderer>();
        sprite.color = new Color(0, 0, 0, 0);
        // The tween is tied to this panel and raises the mask alpha from 0 to 0.8 over 0.2 s.
        LeanTween.value(gameObject, new Color(0, 0, 0, 0), new Color(0, 0, 0, 0.8f), 0.2f)
            .setOnUpdate((Color val) =>
            {
                sprite.color = val;
            });
    }
    void HideMask()
    {
        // Returns early if the mask or the panel is already gone.
        if (MaskInstance == null || gameObject == null)
            return;
        var sprite = MaskInstance.GetComponent<SpriteRenderer>();
        if (sprite == null)
            return;
        sprite.color = new Color(0, 0, 0, 0);
        LeanTween.value(gameObject, new Color(0, 0, 0, 0.8f), new Color(0, 0, 0, 0), 0.2f)
            .setOnUpdate((Color val) =>
            {
                if (sprite != null)
                    sprite.color = val;
            })
            .setOnComplete(() =>
            {
                // The mask clone is destroyed only after its fade-out completes.
                Destroy(MaskInstance);
            });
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
}
