/*
 * A slot view that shows either a block's sprite or an empty placeholder, with the border tinted
 * by quality. Awake finds the background, border and showicon children by name and marks the slot
 * empty. SetBlock and SetEmpty then repaint the border and icon and update Empty. DestroySelf
 * shrinks the slot before removing it.
 */
using UnityEngine;
using Assets.Script.Common;
using Assets.Script.Buff;

public class BlockSlotScript : MonoBehaviour
{    
    GameObject Background;
    GameObject Border;
    GameObject ShowIcon;
    [SerializeField] Sprite EmptyIcon;

    void Awake()
    {
        // The children must be named exactly background, border and background/showicon, or Find
        // returns null and these lines throw.
        Background = transform.Find("background").gameObject;
        Border = transform.Find("border").gameObject;
        ShowIcon = Background.transform.Find("showicon").gameObject;
        Empty = true;
    }

    //放置block
    public void SetBlock(BaseBlock block)
    {
        Empty = false;
        var borderrender = Border.GetComponent<SpriteRenderer>();
        // A quality outside the three listed cases leaves the border's previous color.
        switch (block.Quality)
        {
            case BlockQuality.Normal:
                borderrender.color = Global.NormalColor;

                break;
            case BlockQuality.Rare:
                borderrender.color = Global.RareColor;
                break;
            case BlockQuality.Epic:
                borderrender.color = Global.EpicColor;
                break;
            default:
                break;
        }
        var showrender = ShowIcon.GetComponent<SpriteRenderer>();
        // Copies the sprite from the renderer on the block's ShowObject and shows it at full
        // opacity and 0.6 scale.
        showrender.sprite = block.ShowObject.GetComponent<SpriteRenderer>().sprite;
        showrender.color = new Color(1, 1, 1, 1);
        showrender.transform.localScale = new Vector2(0.6f, 0.6f);
    }

    //放置empty
    public void SetEmpty(BlockQuality quality)
    {
        Empty = true;
        var borderrender = Border.GetComponent<SpriteRenderer>();
        switch (quality)
        {
            case BlockQuality.Normal:
                borderrender.color = Global.NormalColor;

                break;
            case BlockQuality.Rare:
                borderrender.color = Global.RareColor;
                break;
            case BlockQuality.Epic:
                borderrender.color = Global.EpicColor;
                break;
            default:
                break;
        }
        var showrender = ShowIcon.GetComponent<SpriteRenderer>();
        showrender.sprite = EmptyIcon;
        // Empty slots show the placeholder faint, at alpha 50/255, and larger, at 1.5 scale.
        showrender.color = new Color(1, 1, 1, 50f/255);
        showrender.transform.localScale = new Vector2(1.5f, 1.5f);
    }

    public bool Empty
    {
        get;
        set;
    }

    public void DestroySelf()
    {
        LeanTween.scaleY(gameObject, 0, 0.1f).setOnComplete(()=>
        {
            Destroy(gameObject);
        });
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
