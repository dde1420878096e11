/*
 * Runs the in-battle settings panel, which slides down from above over a dimming mask and offers
 * close, quit and abandon. Quit and abandon each open a confirmation dialog from
 * confirmDialogPrefab and act only when it reports yes. Close and abandon slide the panel back up,
 * while quit hides the buttons and hands off to BattleManager.QuitGame. Init must run first, since
 * it stores the manager and wires the buttons.
 */
using Assets.Script.Common;
using UnityEngine;
using UnityEngine.UI;

public class BattleConfigScript : MonoBehaviour
{
    public delegate void ConfigChangeDelegate(BattleConfigScript sender);
    public event ConfigChangeDelegate OnClose;
    public BattleConfirmManager confirmDialogPrefab;    
    public Button btnAbandon;
    public Button btnQuit;
    public Button BtnClose;
    public SpriteRenderer mask;
    public Text quitMessage;
    private BattleConfirmManager quitConfirm;
    private BattleConfirmManager abandonConfirm;
    private BattleManager battleManager;
    public void Init(BattleManager _battleManager)
    {
        battleManager = _battleManager;
        transform.position = new Vector3(0, 20);
        btnAbandon.onClick.AddListener(abandon);
        btnQuit.onClick.AddListener(quit);
        BtnClose.onClick.AddListener(close);
        quitMessage.transform.localScale = new Vector3(1, 0);
        // The mask field starts as a template and is replaced by its own instance, so later Hide
        // calls act on the copy.
        mask = Instantiate(mask);
        mask.Hide();
        mask.Show(0.1f, 0, 215f / 255);
        LeanTween.moveY(gameObject, 0, 0.1f);
    }
    void close()
    {
        mask.Hide(0.1f, 0, 0);
        // OnClose fires only after the slide-up completes, just before the panel destroys itself.
        LeanTween.moveY(this.gameObject, 20, 0.1f).setOnComplete(()=>
        {
            if (OnClose != null)
            {
                OnClose(this);
            }
            Destroy(this.gameObject);
        });
    }
    void quit()
    {
        quitConfirm = Instantiate(confirmDialogPrefab);
        quitConfirm.Init(Local.GetCommonText(CommonText.Quit), Local.GetCommonText(CommonText.QuitWarning));        
        quitConfirm.OnResult += QuitConfirm_OnResult;
    }

    private void QuitConfirm_OnResult(BattleConfirmManager sender, bool result)
    {
        if (result)
        {
            // Both tweens have zero duration, so the quit message appears and the three buttons
            // flatten at once before QuitGame is called with this panel.
            LeanTween.scaleY(quitMessage.gameObject, 1, 0);            
            LeanTween.value(1, 0, 0).setOnUpdate((float val) =>
            {
                btnAbandon.transform.localScale = new Vector3(1, val);
                btnQuit.transform.localScale = new Vector3(1, val);
                BtnClose.transform.localScale = new Vector3(1, val);
            }).setOnComplete(() =>
            {
                battleManager.QuitGame(this);
            });            
        }
    }

    void abandon()
    {
        abandonConfirm = Instantiate(confirmDialogPrefab);
        abandonConfirm.Init(Local.GetCommonText(CommonText.Abandon), Local.GetCommonText(CommonText.AbandonWarning));        
        abandonConfirm.OnResult += AbandonConfirm_OnResult;
    }

    private void AbandonConfirm_OnResult(BattleConfirmManager sender, bool result)
    {
        if (result)
        {            
            mask.Hide(0.1f, 0, 0);
            // Unlike close, this slide-up neither raises OnClose nor destroys the panel.
            LeanTween.moveY(this.gameObject, 20, 0.1f);
            battleManager.AbandonGame();
        }
    }
}
