/*
 * Three seconds after Start, instantiates one dodgewoundscript from the prefab, parents it to the
 * assigned Canvas and initialises it with null.
 */
using Assets.Script.Block;
using Assets.Script.Common;
using Assets.Script.Data.StorageScriptObject;
using Assets.Script.Main;
using Assets.Scripts.Common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class testmanager : MonoBehaviour
{
    [SerializeField]
    private dodgewoundscript dodgePrefab;

    public Canvas parent;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(run());

    }
    IEnumerator run()
    {
        yield return new WaitForSeconds(3);
        dodgewoundscript dodge = Instantiate(dodgePrefab);
        // parent must be assigned in the Inspector; SetParent with one argument keeps the world
        // position.
        dodge.transform.SetParent(parent.transform);
        dodge.Init(null);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
