/*
 * Shows a speech bubble over a BaseBlock and steps through one or more text pages, fading each in
 * and out. It raises events between pages and at the end. Init stores the pages and close mode,
 * places the bubble and calls showSingle, which sets the text, sizes the background, fades in and
 * starts finishShow. A page closes on a touch seen in Update, or on a timer, through closeSingle.
 * closeSingle fades out and runs finishHide, which either shows the next page or raises
 * OnAllFinished and destroys the object. isOperate blocks closing while a fade runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SpeechBubbleManager : MonoBehaviour
{
    public GameObject Main;
    public Text content;
    public Image imageBack;
    public Image imageTrigger;

    /// <summary>
    /// Durations are in seconds. hidetime is the wait before the next page, and leastShowTime is
    /// the floor for AutoCloseTime.
    /// </summary>
    private float showtime = .5f;
    private float hidetime = .5f;
    private float leastShowTime = 0.5f;


    public delegate void finishDelegate(SpeechBubbleManager sender, BaseBlock block);

    private BaseBlock Target;
    private string[] ContentText;
    private float AutoCloseTime;
    private BubbleChangeType CloseType;

    private int currentIndex;

    private bool isOperate = false;

    public event finishDelegate OnSingleFinished;
    public event finishDelegate OnAllFinished;

    public void Init(BaseBlock target, string contenttext, BubbleChangeType closeType = BubbleChangeType.Click, float autoCloseTime = 0)
    {
        Init(target, new string[] { contenttext }, closeType, autoCloseTime);

    }
    /// <summary>
    /// An autoCloseTime below 0.5 s, including the default 0, is raised to leastShowTime. The
    /// background shifts right at column 0 and left at the last column, BattleXNum - 1.
    /// </summary>
    public void Init(BaseBlock target, string[] contenttext, BubbleChangeType closeType = BubbleChangeType.Click, float autoCloseTime = 0)
    {
        Target = target;
        ContentText = contenttext;
        AutoCloseTime = autoCloseTime;
        if (AutoCloseTime < leastShowTime)
        {
            AutoCloseTime = leastShowTime;
        }
        CloseType = closeType;

        if (Target != null)
        {
            transform.position = Target.transform.position;

            if (Target.BattlePosX == 0)
            {
                imageBack.transform.localPosition = new Vector3(50, 1);
            }
            if (Target.BattlePosX == Assets.Script.Common.Global.BattleXNum - 1)
            {
                imageBack.transform.localPosition = new Vector3(-30, 1);
            }
        }

        showSingle();
    }

    private float clickBlockTime = 0;
    private Coroutine showRoutine;
    private void showSingle()
    {
        isOperate = true;
        content.text = ContentText[currentIndex];
        currentIndex++;
        // The height follows the text's preferred height plus 20 units of padding; the width is
        // left as it is.
        imageBack.rectTransform.sizeDelta = new Vector2(imageBack.rectTransform.sizeDelta.x, content.preferredHeight + 20);
        showUI();

        showRoutine = StartCoroutine(finishShow());
    }

    private void showUI()
    {
        content.Show(showtime, 0);
        imageBack.Show(showtime, 0);
        imageTrigger.Show(showtime, 0);
    }


    private void hideUI()
    {
        content.Hide(showtime, 0);
        imageBack.Hide(showtime, 0);
        imageTrigger.Hide(showtime, 0);
    }

    private IEnumerator finishShow()
    {
        // clickBlockTime is 0, so clicks are blocked for the showtime fade. An auto page closes
        // AutoCloseTime later; with the defaults that is 0.5 s plus 0.5 s.
        yield return new WaitForSeconds(showtime + clickBlockTime);
        isOperate = false;
        if (CloseType == BubbleChangeType.Auto || CloseType == BubbleChangeType.AutoAndClick)
        {
            yield return new WaitForSeconds(AutoCloseTime - clickBlockTime);
            closeSingle(BubbleChangeType.Auto);
        }
    }
    private void closeSingle(BubbleChangeType closeType)
    {
        if (!isOperate)
        {
            isOperate = true;
            // Only a click stops the pending auto-close coroutine. An auto close comes from that
            // coroutine itself, which ends right after this call.
            if (closeType == BubbleChangeType.Click && showRoutine != null)
            {
                StopCoroutine(showRoutine);
            }
            hideUI();
            StartCoroutine(finishHide());
        }
    }

    private IEnumerator finishHide()
    {
        yield return new WaitForSeconds(hidetime);
        // showSingle already advanced currentIndex, so reaching Length means the last page was
        // just hidden. Destruction waits a further 0.5 s.
        if (currentIndex >= ContentText.Length)
        {
            if (OnAllFinished != null)
            {
                OnAllFinished(this, Target);
            }
            Destroy(gameObject, 0.5f);
        }
        else
        {
            if (OnSingleFinished != null)
            {
                OnSingleFinished(this, Target);
            }
            showSingle();
        }
    }


    void Awake()
    {
        content.Hide();
        imageBack.Hide();
        imageTrigger.Hide();
    }

    void Update()
    {
        if (CloseType == BubbleChangeType.Auto)
        {
            return;
        }
        if (Assets.Scripts.Common.ControlHelper.TouchDown())
        {
            closeSingle(BubbleChangeType.Click);
        }
    }

    /// <summary>
    /// 消失方式
    /// </summary>
    public enum BubbleChangeType
    {
        /// <summary>
        /// 点击
        /// </summary>
        Click = 1,

        /// <summary>
        /// 自动
        /// </summary>
        Auto = 2,

        /// <summary>
        /// 自动和点击
        /// </summary>
        AutoAndClick = 3,

    }
}
