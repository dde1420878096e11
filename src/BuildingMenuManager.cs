/*
 * Builds the building-selection menu and hands the chosen building to the building-setting scene.
 * Awake plays the show sound, creates one row per eligible entry in Global.BuildingList, fills in
 * the coin counter and tweens the back button open. Each row's button stores its building in
 * GameManager.Instance.CurrentSetBuilding and starts HideMenu. HideMenu and Back both disable
 * every button, shrink the rows and load the next scene once the back-button tween completes.
 */
using Assets.Script.Common;
using Assets.Script.Data.Building;
using Assets.Script.Main;
using UnityEngine;
using UnityEngine.UI;

public class BuildingMenuManager : MonoBehaviour
{

    [SerializeField] private GameObject showPrefab;
    [SerializeField] private Canvas canvas;
    private AudioSource Audio;
    [SerializeField] private Text CoinNum;
    [SerializeField] private Button btnBack;
    [SerializeField] private AudioClip ShowClip;
    [SerializeField] private AudioClip SelectedClip;

    /// <summary>
    /// Duration in seconds of the opening scale tweens for the rows and the back button.
    /// </summary>
    private float showtime = 0.3f;
    private System.Collections.Generic.List<GameObject> showList = new System.Collections.Generic.List<GameObject>();
    private System.Collections.Generic.List<Button> showBtnList = new System.Collections.Generic.List<Button>();
    /// <summary>
    /// Local Y position for the next row; each loadBuilding call lowers it by yPosSplit, so rows
    /// sit at 600, 300, 0, -300 and so on.
    /// </summary>
    private float startPosY = 600;
    private float yPosSplit = 300;
    // Use this for initialization
    void Awake()
    {
        Audio = GetComponent<AudioSource>();
        loadBuildingList();
        // The coin total is left-padded with zeros to five characters, so 123 shows as "00123"; a
        // total with more digits is shown in full.
        CoinNum.text = GameManager.Instance.UserInfo.Coin.ToString().PadLeft(5, '0');

        // The button starts flattened to zero height and is scaled back to 1 over showtime, giving
        // the opening animation.
        btnBack.transform.localScale = new Vector3(1, 0);
        LeanTween.scaleY(btnBack.gameObject, 1, showtime);
        btnBack.onClick.AddListener(Back);
    }
    private void loadBuildingList()
    {


        AudioHelper.PlayOneShot(Audio, ShowClip, 1);
        // Buildings the user already owns are shown with their stored level; unowned ones appear
        // with level 0 only when CheckEnable passes; any other building gets no row and is not
        // positioned.
        foreach (BuildingBase building in Global.BuildingList)
        {
            GameObject obj = null;
            if (GameManager.Instance.UserInfo.BuildingList.ContainsKey(building.Type))
            {
                obj = loadBuilding(building, GameManager.Instance.UserInfo.BuildingList[building.Type]);
            }
            else if (building.CheckEnable(Global.BuildingList))
            {
                obj = loadBuilding(building, 0);
            }
            if (obj != null)
            {
                showList.Add(obj);
                // The row's height is collapsed to zero here, overriding the 1.5 scale set in
                // loadBuilding, and then tweened back to 1.5 to animate it in.
                obj.transform.localScale = new Vector3(1.5f, 0);
                LeanTween.scaleY(obj.gameObject, 1.5f, showtime);
            }
        }


    }

    /// <summary>
    /// Creates one row under the canvas at startPosY, attaches the building's icon and fills the
    /// name and level texts. A level of 0 means not yet built. Callers must be on the main thread,
    /// as with any Instantiate call.
    /// </summary>
    private GameObject loadBuilding(BuildingBase building, int lv)
    {
        GameObject show = Instantiate(showPrefab);
        show.transform.SetParent(canvas.transform);
        show.transform.localPosition = new Vector3(0, startPosY);
        show.transform.localScale = new Vector3(1.5f, 1.5f);

        startPosY -= yPosSplit;

        Button btnSelect = show.transform.Find("Btn").GetComponent<Button>();
        // The delegate captures this call's building parameter, so each row's button selects its
        // own building.
        btnSelect.onClick.AddListener(delegate () { selectBuilding(building); });
        showBtnList.Add(btnSelect);
        Transform btnTransform = show.transform.Find("building");
        GameObject obj = Instantiate(Resources.Load(Global.BuildingIconDir + "/" + building.IconPrefabPath)) as GameObject;
        obj.transform.SetParent(btnTransform);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(-170, 0);

        Text name = btnTransform.transform.Find("name").GetComponent<Text>();
        name.font = Local.GetFont();
        name.text = building.GetName();

        Text title = btnTransform.transform.Find("leveltitle").GetComponent<Text>();
        title.font = Local.GetFont();

        Transform lvNum = btnTransform.transform.Find("lv");

        Text num = lvNum.transform.Find("Text").GetComponent<Text>();
        // For an unbuilt building the level number is hidden and the title shows the "not built"
        // text; otherwise the title reads as the current level and the number is filled in.
        if (lv == 0)
        {
            title.text = Local.GetCommonText(CommonText.NotBuilt);
            lvNum.gameObject.SetActive(false);
        }
        else
        {
            title.text = Local.GetCommonText(CommonText.CurrentBuildingLv);
            num.text = lv.ToString();
        }
        return show;
    }

    private void selectBuilding(BuildingBase building)
    {
        GameManager.Instance.CurrentSetBuilding = building;
        HideMenu(SceneHelper.SCENE_BuildingSet);
    }
    private void Back()
    {
        HideMenu(SceneHelper.SCENE_SelectPlayer);
    }

    /// <summary>
    /// Buttons are disabled before the tweens start so a second click cannot queue another scene
    /// load; the scene change waits for the back button to finish shrinking.
    /// </summary>
    private void HideMenu(string nextScene)
    {

        AudioHelper.PlayOneShot(Audio, SelectedClip, 1);
        disableBtn();
        LeanTween.scaleY(btnBack.gameObject, 0, 0.3f).setOnComplete(delegate () { SceneHelper.SceneLoadAsync(nextScene); });
        foreach (GameObject show in showList)
        {
            LeanTween.scaleY(show.gameObject, 0, 0.3f);
        }
    }
    private void disableBtn()
    {
        // Setting enabled to false on the Button component stops it responding to clicks while
        // leaving it visible.
        btnBack.enabled = false;

        foreach (Button btn in showBtnList)
        {
            btn.enabled = false;
        }
    }
    void Start()
    {

    }
    void Update()
    {

    }
}
