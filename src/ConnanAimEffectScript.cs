/*
 * Shows an aim marker on a battle position. Init places the marker and hides it at 0.7 times the
 * range. Run fades it in to half alpha and shrinks it to 0.5 times the range over one second. Then
 * rotate spins it through 360 degrees every three seconds and restarts itself on completion, until
 * DestorySelf cancels the current tween and destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.Main;
using Assets.Script.Data.Model;

public class ConnanAimEffectScript : MonoBehaviour
{
    public BattlePosModel TargetBattlePos { get; private set; }
    [SerializeField] private SpriteRenderer aim;
    private int Range;
    /// <summary>
    /// Id of the rotation tween that is running. Each new loop overwrites it, so a cancel targets
    /// the current one.
    /// </summary>
    int ltid;
  
    public void Init(BattlePosModel targetPos, int range)
    {
        TargetBattlePos = targetPos;
        this.Range = range;
        this.transform.position = targetPos.Position;
        aim.Hide();
        // With range 2 the marker starts at scale 1.4 and shrinks to 1.0 during cast.
        aim.transform.localScale = new Vector3(0.7f * Range, 0.7f * Range);


    }
    public void Run()
    {
        StartCoroutine(cast());
    }
    IEnumerator cast()
    {
        aim.Show(time: 1, alpha: 0.5f);
        LeanTween.scale(aim.gameObject, new Vector3(0.5f * Range, 0.5f * Range), 1);
        yield return new WaitForSeconds(1);
        rotate();
    }
    void rotate()
    {
        LTDescr ltd = LeanTween.value(0f, 360f, 3)
            .setOnUpdate(val =>
            {
                // Once the player is dead, the spin is cancelled and the marker is hidden.
                if (GameManager.Instance.PlayerInfo.IsDead)
                {
                    LeanTween.cancel(ltid);
                    aim.Hide();
                }
                else
                {
                    aim.transform.localRotation = Quaternion.Euler(0, 0, val);
                }
                aim.transform.localRotation = Quaternion.Euler(0, 0, val);


            })
            .setOnComplete(() =>
            {
                rotate();
            });
        ltid = ltd.id;


    }
    public void DestorySelf()
    {
        LeanTween.cancel(ltid);
        Destroy(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
