/*
 * Draws a block's back, border and optional star in per-block colours, and fades them in or out
 * together. Init stores the colour components and sets alpha to zero, so Show must follow before
 * the block appears. Show and Hide rebuild each colour from the stored components with the tweened
 * alpha. ReadyMove and FinishMove swap sorting orders while a block moves, and ShowMask toggles
 * the mask object.
 */
using UnityEngine;
using Assets.Script.Common;
public class BlockBackgroundScript : MonoBehaviour
{

    [SerializeField]
    private SpriteRenderer back;
    [SerializeField]
    private SpriteRenderer border;
    [SerializeField]
    private SpriteRenderer star;
    [SerializeField]
    private SpriteRenderer mask;
    [SerializeField]
    private Sprite playableBack;
    [SerializeField]
    private Sprite playableBorder;
    /// <summary>
    /// Resting orders put the border at -1, under the back at 0, under the star at 11. The move
    /// orders lift all three and keep the star on top.
    /// </summary>
    protected int BackgroundOrder;
    protected int BorderOrder = -1;
    protected int StarObjectOrder = 11;
	protected int BackgroundMoveOrder = 81;
    protected int BorderMoveOrder = 80;
    protected int StarObjectMoveOrder = 101;

    public float BackR { get; private set; }
    public float BackG { get; private set; }
    public float BackB { get; private set; }
    public float BorderR { get; private set; }
    public float BorderG { get; private set; }
    public float BorderB { get; private set; }
    public void Init(Color BackColor, Color BorderColor, bool showStar, BaseBlock parent)
    {
        // Playable blocks switch to the alternate back and border sprites; other blocks keep the
        // prefab's sprites.
        if (BlockHelper.IsPlayable(parent))
        {
            this.back.sprite = this.playableBack;
            this.border.sprite = this.playableBorder;
        }
        this.BackR = BackColor.r;
        this.BackG = BackColor.g;
        this.BackB = BackColor.b;
        this.back.color = new Color(this.BackR, this.BackG, this.BackB, 0);
        this.BorderR = BorderColor.r;
        this.BorderG = BorderColor.g;
        this.BorderB = BorderColor.b;
        this.border.color = new Color(this.BorderR, this.BorderG, this.BorderB, 0);
        if (showStar)
        {
            this.star.gameObject.SetActive(true);
            this.star.color = new Color(1, 1, 1, 0);
        }
        else
        {
            this.star.gameObject.SetActive(false);
        }
    }


    public void Show(float time, float delay)
    {
        LeanTween.value(this.gameObject, 0f, 1f, time).setOnUpdate((float val) =>
        {
            this.back.color = new Color(this.BackR, this.BackG, this.BackB, val);
            this.border.color = new Color(this.BorderR, this.BorderG, this.BorderB, val);
            // The star alpha is tweened even when Init left the star inactive; the change is then
            // not visible.
            this.star.color = new Color(1f, 1f, 1f, val);
        }).setDelay(delay);
    }

    public void Hide(float time = 0.25f, float delay = 0)
    {
        LeanTween.value(this.gameObject, 1f, 0f, time).setOnUpdate((float val) =>
        {
            this.back.color = new Color(this.BackR, this.BackG, this.BackB, val);
            this.border.color = new Color(this.BorderR, this.BorderG, this.BorderB, val);
            this.star.color = new Color(1f, 1f, 1f, val);
        }).setDelay(delay);
    }

    public void ReadyMove()
    {
        this.back.sortingOrder = this.BackgroundMoveOrder;
        this.border.sortingOrder = this.BorderMoveOrder;
        this.star.sortingOrder = this.StarObjectMoveOrder;
    }

    public void FinishMove()
    {
        this.back.sortingOrder = this.BackgroundOrder;
        this.border.sortingOrder = this.BorderOrder;
        this.star.sortingOrder = this.StarObjectOrder;
    }

    public void SetLayer(string layername)
    {
        this.back.sortingLayerName = layername;
        this.border.sortingLayerName = layername;
        this.star.sortingLayerName = layername;
    }

    public void ShowMask(bool show, BaseBlock parent)
    {
        // A null parent leaves the mask as it is.
        if (parent != null)
        {
            this.mask.gameObject.SetActive(show);
        }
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
