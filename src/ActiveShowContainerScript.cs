/*
 * Shows one number badge per effect kind of a block activation result, keeping only nonzero values
 * on screen. SetActive feeds the damage, coin, HP-recover and shield values through SetNum. SetNum
 * creates a badge from ShowPrefab the first time a value is nonzero, rewrites its number while it
 * stays nonzero, and closes it once it reaches zero. HideActive closes every badge still tracked.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Data.Model;

public class ActiveShowContainerScript : MonoBehaviour
{
    [SerializeField] private GameObject ShowPrefab;
    /// <summary>
    /// Holds at most one live badge per type. Removing the entry on close lets a later nonzero
    /// value build a fresh badge.
    /// </summary>
    Dictionary<ActiveShowScript.ShowType, ActiveShowScript> showlist = new Dictionary<ActiveShowScript.ShowType, ActiveShowScript>();
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void Update()
    {
    }

    public void SetActive(BlockActiveModel activeResult,Transform targettransform)
    {
        SetNum(ActiveShowScript.ShowType.Attack, activeResult.Damage);
        SetNum(ActiveShowScript.ShowType.Coin, activeResult.Coin);
        SetNum(ActiveShowScript.ShowType.Hp, activeResult.HpRecover);
        SetNum(ActiveShowScript.ShowType.Shield, activeResult.Shield);
        // Lifts the whole group one unit above the target over 0.1 s.
        LeanTween.move(gameObject, targettransform.position + new Vector3(0, 1,0), 0.1f);
    } 

    public void HideActive()
    {
        HideNum(ActiveShowScript.ShowType.Attack);
        HideNum(ActiveShowScript.ShowType.Coin);
        HideNum(ActiveShowScript.ShowType.Hp);
        HideNum(ActiveShowScript.ShowType.Shield);
    }

    void HideNum(ActiveShowScript.ShowType type)
    {
        if (showlist.ContainsKey(type))
        {
            showlist[type].Close();
            showlist.Remove(type);
        }
        
    }

    void SetNum(ActiveShowScript.ShowType type,int num)
    {
        if (num == 0)
        {
            if (showlist.ContainsKey(type))
            {
                showlist[type].Close();
                showlist.Remove(type);
            }
            return;
        }
        if (!showlist.ContainsKey(type))
        {
            var go = GameObject.Instantiate(ShowPrefab).GetComponent<ActiveShowScript>();
            go.transform.SetParent(transform);
            go.Open(num, type);
            showlist.Add(type, go);
        }
        else
        {
            showlist[type].ChangeNum(num);
        }
    }

    
}
