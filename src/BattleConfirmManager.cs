/*
 * A yes/no dialog that opens by growing vertically over a dimming mask and reports the choice
 * through OnResult after it closes. Init sets the localized font and texts, wires both buttons and
 * starts the open animation. Hide records the answer and disables both buttons so a second click
 * cannot start another close. It raises OnResult only when the shrink finishes, right before the
 * dialog destroys itself.
 */
using Assets.Script.Common;
using UnityEngine;
using UnityEngine.UI;

public class BattleConfirmManager : MonoBehaviour
{
    public delegate void ButtonDelegate(BattleConfirmManager sender, bool result);
    public SpriteRenderer mask;
    public Text titleText;
    public Text contentText;
    public Button btnYes;
    public Button btnNo;
    private bool confirmResult = true;
    public event ButtonDelegate OnResult;

    public void Init(string title, string content)
    {
        titleText.font = Local.GetFont();
        contentText.font = Local.GetFont();

        titleText.text = title;
        contentText.text = content;
        btnYes.onClick.AddListener(Yes);
        btnNo.onClick.AddListener(No);
        mask = Instantiate(mask);
        mask.Hide();
        this.transform.localScale = new Vector3(1, 0);
        mask.Show(0.1f, 0, 221f / 255);
        LeanTween.scaleY(this.gameObject, 1, 0.1f);
    }

    private void No()
    {
        Hide(false);
    }

    private void Yes()
    {
        Hide(true);
    }

    void Hide(bool result)
    {
        confirmResult = result;
        btnYes.enabled = false;
        btnNo.enabled = false;
        mask.Hide(0.1f, 0, 0);
        LeanTween.scaleY(this.gameObject, 0, 0.1f).setOnComplete(()=>
        {
            if (OnResult != null)
            {
                OnResult(this, confirmResult);
            }

            Destroy(this.gameObject);
        });        
    }
}
