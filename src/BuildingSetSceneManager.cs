/*
 * Shows the level list for GameManager.Instance.CurrentSetBuilding and lets the user buy the next
 * level. Awake places the building's icon, shows the coin total and the back button, then
 * LoadLevel adds a row for each built level plus one row for the next level if there is one.
 * Buying runs upgradeInfo, which deducts coins, records and saves the new level and counts the
 * display down, and then upgradeShow, which animates the row, flies coins and appends the
 * following level's row. The container grows by 200 units for each row. Back shrinks everything
 * and returns to the building menu scene.
 */
using Assets.Script.Common;
using Assets.Script.Data;
using Assets.Script.Data.Building;
using Assets.Script.Main;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BuildingSetSceneManager : MonoBehaviour
{
    [SerializeField] private Canvas canvas;
    private AudioSource Audio;
    [SerializeField] private GameObject IconContainer;
    [SerializeField] private Text CoinNum;
    [SerializeField] private Button btnBack;
    [SerializeField] private AudioClip ShowClip;
    [SerializeField] private AudioClip SelectedClip;
    [SerializeField] private AudioClip coinClip;

    [SerializeField] private GameObject levelPrefab;
    [SerializeField] private RectTransform container;

    [SerializeField] private GameObject coinPrefab;
    [SerializeField] private GameObject coinLogo;
    [SerializeField] private Text title;

    /// <summary>
    /// Holds the build button of the most recently created purchasable row, or null if the user
    /// could not afford it; Back disables it so no upgrade can start during the exit animation.
    /// </summary>
    private Button currentUpgradeBtn;
    private float showtime = 0.3f;
    private List<GameObject> LevelObjList = new List<GameObject>();

    // Use this for initialization
    void Awake()
    {
        // Icon prefab is loaded from the building icon folder and sized to 180 by 180 inside
        // IconContainer.
        GameObject obj = Instantiate(Resources.Load(Global.BuildingIconDir + "/" + GameManager.Instance.CurrentSetBuilding.IconPrefabPath)) as GameObject;
        obj.transform.SetParent(IconContainer.transform);
        obj.transform.localPosition = Vector3.zero;
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(180, 180);
        obj.transform.localScale = Vector3.one;

        IconContainer.transform.localScale = Vector3.zero;
        LeanTween.scale(IconContainer, Vector3.one, 0.3f);

        Audio = GetComponent<AudioSource>();
        CoinNum.text = GameManager.Instance.UserInfo.Coin.ToString().PadLeft(5, '0');

        btnBack.transform.localScale = new Vector3(1, 0);
        LeanTween.scaleY(btnBack.gameObject, 1, showtime);
        btnBack.onClick.AddListener(Back);
        LoadLevel();
    }
    /// <summary>
    /// Adds rows 1 through building.Level, then one purchasable row for the next level if the
    /// building is below its maximum. For example, level 2 with a maximum of 5 gives rows 1, 2 and
    /// 3; level 5 with a maximum of 5 gives rows 1 to 5 only.
    /// </summary>
    private void LoadLevel()
    {
        BuildingBase building = GameManager.Instance.CurrentSetBuilding;
        // Enumerable.Max throws on an empty sequence, so LevelList must contain at least one
        // level.
        int maxlv = building.LevelList.Max(t => t.Level);
        title.font = Local.GetFont();
        title.text = building.GetName();
        UnityEngine.UI.AnimationHelper.Hide(title);
        UnityEngine.UI.AnimationHelper.Show(title, 0.3f, 0f, 1f);
        for (int i = 1; i <= building.Level; i++)
        {
            GameObject lvShow = setLevel(i, maxlv, building);
            // Each row adds 200 to the container height immediately, without animation, because
            // this runs during setup.
            expandContainer();
        }
        if (building.Level < building.LevelList.Max(t => t.Level))
        {
            GameObject lvShow = setLevel(building.Level + 1, maxlv, building);
            expandContainer();
        }

    }



    /// <summary>
    /// Builds one level row. Its level must exist in LevelList, since List.Find returns null
    /// otherwise and lvData is used right away. Levels above building.Level become buy rows; the
    /// others are shown as built.
    /// </summary>
    private GameObject setLevel(int level, int maxlv, BuildingBase building)
    {

        BuildingLevel lvData = building.LevelList.Find(t => t.Level == level);
        GameObject lvshow = Instantiate(levelPrefab);
        lvshow.transform.SetParent(container);
        lvshow.transform.localScale = new Vector3(1, 0);
        lvshow.transform.localPosition = Vector3.zero;
        Text lvnum = lvshow.transform.Find("lvnum").GetComponent<Text>();
        lvnum.text = level.ToString();

        Text content = lvshow.transform.Find("content").GetComponent<Text>();
        content.text = Local.GetBuildingText(lvData.Content);

        Button BtnBuild = lvshow.transform.Find("BtnBuild").GetComponent<Button>();

        Text BuildNum = BtnBuild.transform.Find("coinnum").GetComponent<Text>();

        Button BtnBuilt = lvshow.transform.Find("BtnBuilt").GetComponent<Button>();

        if (level > building.Level)
        {
            BuildNum.text = lvData.Coin.ToString();
            BtnBuilt.enabled = false;
            // Affordability is checked only when the row is created; a row that could not be
            // afforded is greyed out, shows its price in red and never gets a click listener.
            if (GameManager.Instance.UserInfo.Coin >= lvData.Coin)
            {
                BtnBuild.onClick.AddListener(delegate () { upgrade(level, maxlv, lvshow, building); });
                BtnBuild.enabled = true;
                // Later rows overwrite this, so it always tracks the newest purchasable row.
                currentUpgradeBtn = BtnBuild;
            }
            else
            {
                BtnBuild.enabled = false;
                BtnBuild.GetComponent<Image>().color = new Color(168 / 255f, 168 / 255f, 168 / 255f);
                BuildNum.color = new Color(1, 0, 0);
                currentUpgradeBtn = null;
            }
        }
        else
        {
            Image border = lvshow.transform.Find("border").GetComponent<Image>();
            BtnBuild.enabled = false;
            // A built row hides its build button by scaling it to zero and marks the border green.
            BtnBuild.transform.localScale = Vector3.zero;
            BtnBuilt.enabled = false;
            border.color = new Color(20 / 255f, 173 / 255f, 4 / 255f);
        }




        AudioHelper.PlayOneShot(Audio, ShowClip, 1);
        LeanTween.scaleY(lvshow, 1, 0.3f);
        LevelObjList.Add(lvshow);
        return lvshow;
    }
    private void upgrade(int level, int maxlv, GameObject lvshow, BuildingBase building)
    {



        upgradeInfo(level, building);
        upgradeShow(level, maxlv, lvshow);

    }
    private void upgradeInfo(int level, BuildingBase building)
    {
        // oldLv holds the coin total before the deduction and serves as the start value of the
        // counter tween below.
        int oldLv = GameManager.Instance.UserInfo.Coin;
        BuildingLevel lvData = building.LevelList.Find(t => t.Level == level);
        GameManager.Instance.UserInfo.Coin -= lvData.Coin;
        // The dictionary entry is added on the first purchase and overwritten on later upgrades.
        if (!GameManager.Instance.UserInfo.BuildingList.ContainsKey(building.Type))
        {
            GameManager.Instance.UserInfo.BuildingList.Add(building.Type, level);
        }
        else
        {
            GameManager.Instance.UserInfo.BuildingList[building.Type] = level;
        }

        // The updated user info is saved before the building's in-memory level is changed.
        UserData.SaveUserInfo(GameManager.Instance.UserInfo);

        // Updating the shared building's level makes the next setLevel call treat this level as
        // built and the following one as purchasable.
        GameManager.Instance.CurrentSetBuilding.Level = level;

        // The coin text counts down from the old total to the new one over 0.5 seconds. For
        // example, 500 coins and a cost of 200 show a count from 00500 to 00300, with each value
        // truncated to an int and padded to five digits.
        LeanTween.value(oldLv, GameManager.Instance.UserInfo.Coin, 0.5f).setOnUpdate(delegate (float val)
        {
            CoinNum.text = ((int)val).ToString().PadLeft(5, '0');
        }
            );
    }
    /// <summary>
    /// Disables the clicked button and relabels it as upgrading, then fades the border to green
    /// over fadetime. When the fade finishes, the button shrinks and, if level is below maxlv, the
    /// next level's row is added and the container grows with an animation.
    /// </summary>
    private void upgradeShow(int level, int maxlv, GameObject lvshow)
    {
        float fadetime = 0.5f;

        Image border = lvshow.transform.Find("border").GetComponent<Image>();
        Button BtnBuild = lvshow.transform.Find("BtnBuild").GetComponent<Button>();

        Text btnBuildText = BtnBuild.transform.Find("Text").GetComponent<Text>();
        Text lvnum = lvshow.transform.Find("lvnum").GetComponent<Text>();

        BtnBuild.enabled = false;
        btnBuildText.text = Local.GetCommonText(CommonText.UpgradingBuilding);


        LeanTween.value(border.gameObject, border.color, new Color(20 / 255f, 173 / 255f, 4 / 255f), fadetime).
           setOnUpdate(delegate (Color c)
           {
               border.color = c;
           }).setOnComplete(delegate ()
           {
               LeanTween.scaleY(BtnBuild.gameObject, 0, 0.1f);
               // For example, buying level 3 with a maximum of 5 adds a row for level 4; buying
               // level 5 adds nothing.
               if (level + 1 <= maxlv)
               {
                   GameObject lvShow = setLevel(level + 1, maxlv, GameManager.Instance.CurrentSetBuilding);
                   expandContainerAnimation();
               }
           });



        // Twenty coins fly from the coin logo past a point offset from the icon to the row's level
        // number. The first and last points are listed twice so the spline starts and ends on
        // them.
        for (int i = 0; i < 20; i++)
        {
            GameObject coin = Instantiate(coinPrefab);
            coin.transform.position = coinLogo.transform.position;

            Vector3[] vect3s = new Vector3[]{
                coin.transform.position,
                coin.transform.position,
                TransformHelper.Shift(IconContainer.transform.position,1,1),
                lvnum.transform.position,
                lvnum.transform.position
            };
            // Each coin waits a random 0 to 0.1 seconds so they do not move as one. On arrival
            // each coin is destroyed and plays the coin clip, so the clip plays up to 20 times.
            LeanTween.moveSpline(coin, vect3s, 0.5f).setDelay(Random.Range(0f, 0.1f)).setOnComplete(delegate ()
            {
                Destroy(coin);
                AudioHelper.PlayOneShot(Audio, coinClip, 1);
            }).setEaseInQuart();
        }


    }
    private void expandContainer()
    {
        container.sizeDelta = new Vector2(container.sizeDelta.x, container.sizeDelta.y + 200);
    }

    /// <summary>
    /// Animated version of expandContainer, growing the height by 200 over 0.3 seconds; used when a
    /// row is added after setup.
    /// </summary>
    private void expandContainerAnimation()
    {
        float originalHeight = container.sizeDelta.y;
        LeanTween.value(originalHeight, originalHeight + 200, 0.3f).setOnUpdate(delegate (float val)
        {
            container.sizeDelta = new Vector2(container.sizeDelta.x, val);
        });
    }
    /// <summary>
    /// Disables the back and pending upgrade buttons, collapses the title, rows, back button and
    /// icon, and loads the building menu once the icon finishes shrinking.
    /// </summary>
    private void Back()
    {
        UnityEngine.UI.AnimationHelper.Hide(title, 0.3f, 0f);
        if (currentUpgradeBtn != null)
        {
            currentUpgradeBtn.enabled = false;
        }
        btnBack.enabled = false;
        LeanTween.scaleY(btnBack.gameObject, 0, 0.3f);
        foreach (GameObject lvObj in LevelObjList)
        {
            LeanTween.scaleY(lvObj, 0, 0.3f);
        }
        LeanTween.scaleY(IconContainer.gameObject, 0, 0.3f).setOnComplete(delegate () { SceneHelper.SceneLoadAsync(SceneHelper.SCENE_Building); });
    }

    void Start()
    {

    }
    void Update()
    {

    }
}
