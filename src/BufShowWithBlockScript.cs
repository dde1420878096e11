using Assets.Script.Buff;

using UnityEngine;
/// <summary>
/// Panel shown under the block info panel listing the block's buffs, one ShowBuffSlotScript row
/// each. BattleUIManager opens it with Init, folds it with Close and destroys it afterwards.
/// </summary>
public class BufShowWithBlockScript : MonoBehaviour
{
    [SerializeField]
    GameObject BuffContainer;

    [SerializeField]
    GameObject BuffPrefab;

    public void Init(BaseBlock block)
    {
        foreach (BuffBase buff in block.BuffList)
        {
            // Destroyed buffs may still sit in the list until ClearBuff runs.
            if (buff == null)
                continue;
            var showbuff = Instantiate(BuffPrefab).GetComponent<ShowBuffSlotScript>();
            showbuff.Init(buff);
            showbuff.transform.SetParent(BuffContainer.transform);
            showbuff.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Folds over 0.1 s together with the block info canvas.
    /// </summary>
    public void Close()
    {
        LeanTween.scaleY(gameObject, 0, 0.1f);
    }
}
