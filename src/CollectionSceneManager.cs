/*
 * Builds the list once in Awake: each collected ID is resolved against the Dwarf block prefabs,
 * and the name comes from the prefab's BaseBlock, so the text is not refreshed while the scene
 * stays open.
 */
using UnityEngine;
using Assets.Script.Common;
using Assets.Script.Main;
using UnityEngine.UI;

/// <summary>
/// Lists the names of the Dwarf blocks that runs have collected; back returns to character
/// select.
/// </summary>
public class CollectionSceneManager : MonoBehaviour {
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text blockList;
    [SerializeField]
    private Button btnBack;

    void Awake () {
        title.text = Local.GetMenuText(MenuText.DwarfBlockCollection);
        var names = new System.Collections.Generic.List<string>();
        foreach (var id in GameManager.Instance.Collection.DwarfBlockList)
        {
            var prefab = BlockHelper.GetBlockPrefabByID(id, PlayerClass.Dwarf) as GameObject;
            names.Add(prefab.GetComponent<BaseBlock>().GetName());
        }
        // One name per line in collection order; an empty collection leaves the list text empty.
        blockList.text = string.Join("\n", names);
        btnBack.onClick.AddListener(() => { SceneHelper.SceneLoadAsync(SceneHelper.SCENE_SelectPlayer); });
    }
}
