using Assets.Script.Common;
using Assets.Scripts.Common;
using UnityEngine;

/// <summary>
/// Turns touch into link events: touching the player tile starts a link, dragging extends it,
/// release ends it, and holding on any other tile for over a second reports a stay.
/// </summary>
public class BattleControllerManager : MonoBehaviour
{
    public delegate void BlockTouchDelegate(BaseBlock block);
    /// <summary>
    /// 开始触屏事件
    /// </summary>
    public event BlockTouchDelegate OnLinkStart;
    public event BlockTouchDelegate OnLinkIncrease;
    public event BlockTouchDelegate OnBlockStay;
    public event BlockTouchDelegate OnLinkOver;
    public event BlockTouchDelegate OnBlockStayOver;

    private BattleManager battleManager;

    public enum OperateStatus
    {
        Standby,
        Linking,
        NoLink
    }

    public OperateStatus CurrentOperate;

    //触碰检测mask
    private int layermask;

    #region hold
    //当前碰撞块动作
    private Collider2D lastColl;

    //碰撞时间
    private float lastCollStayTime;
    #endregion
    // Use this for initialization
    public void Init(BattleManager _battleManager)
    {
       battleManager = _battleManager;
        CurrentOperate = OperateStatus.Standby;
    }

    void Awake()
    {
        layermask = LayerMask.GetMask("BlockController");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Release is checked in Update so a single-frame touch-up is not missed between physics
        // steps. OnLinkOver receives null because no tile is involved.
        if (ControlHelper.TouchUp())
            lastColl = null;
        if (ControlHelper.TouchUp() && CurrentOperate == OperateStatus.Linking)
        {
            CurrentOperate = OperateStatus.Standby;
            if (OnLinkOver != null)
                OnLinkOver(null);
        }
    }

    void FixedUpdate()
    {
        if (ControlHelper.TouchHold())
        {
            if (battleManager.CurrentStep != BattleManager.Step.PlayerLink)
            {
                return;
            }
            if(CurrentOperate == OperateStatus.NoLink)
            {
                return;
            }
            // A zero-direction ray tests only the point under the pointer against the
            // BlockController layer.
            RaycastHit2D hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 20.0f, layermask);
            if (hit2d.collider != null)
            {
                var ctrl = hit2d.collider.GetComponent<BattleControllerScript>();
                BaseBlock blo = ctrl.Parent;
                // From Standby, only the player tile starts a link. On other tiles the hold timer
                // runs and resets whenever the touched collider changes.
                if (CurrentOperate == OperateStatus.Standby)
                {
                    if (blo.MainType == BlockType.Player)
                    {
                        CurrentOperate = OperateStatus.Linking;
                        if (OnLinkStart != null)
                        {
                            OnLinkStart(blo);

                        }
                    }
                    else
                    {
                        //hold效果 块碰撞系统触发
                        //连续碰撞
                        if (hit2d.collider != lastColl)
                        {
                            lastColl = hit2d.collider;
                            lastCollStayTime = 0f;
                        }
                        else
                        {
                            // Adds Time.deltaTime, which reads as the fixed step inside
                            // FixedUpdate. After one second OnBlockStay fires on every step while
                            // the hold lasts, not just once.
                            lastCollStayTime += Time.deltaTime;
                            if (lastCollStayTime > 1f)
                            {
                                if (OnBlockStay != null)
                                    OnBlockStay(blo);
                            }
                        }
                    }
                    
                }
                else if (CurrentOperate == OperateStatus.Linking)
                {
                    if (OnLinkIncrease != null)
                    {
                        OnLinkIncrease(blo);
                    }
                }
            }
        }
    }
}
