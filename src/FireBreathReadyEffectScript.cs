/*
 * Plays the warning phase of a fire breath and then moves the caster onto a nature block on a row
 * away from the player. That block is moved to the caster's former spot. Init picks the
 * destination block and records both world and grid positions as BattlePosModel pairs, so it must
 * run before Run. For PrepareTime, point and line particles, a sound and a UI text play. After
 * that, the caster tweens over EffectTime while the destination block shrinks, is repositioned and
 * regrows.
 */
using UnityEngine;
using System.Collections;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using System.Collections.Generic;
using UnityEngine.UI;

public class FireBreathReadyEffectScript : Assets.Script.Effect.MainEffect.BaseEffect
{
    [SerializeField] ParticleSystem pointPs;
    [SerializeField] ParticleSystem linePs;
    [SerializeField] AudioClip clip;
    [SerializeField] Text text;
    BaseBlock shiftPosBlock;
    BattlePosModel shiftPos;
    BattlePosModel originPos;
    public override void Init(BaseBlock origin, BaseBlock target, List<BaseBlock> blocks)
    {
        base.Init(origin, target, blocks);
        originPos = new BattlePosModel(Origin.transform.position, Origin.BattlePos);
        pointPs.Stop();
        linePs.Stop();
        // A player at row 3 or lower sends the caster to row 7, otherwise to row 0; e.g. player Y
        // 2 gives row 7. If that row has no nature block, any random nature block is used.
        if (Battle_Manager.Player.BattlePosY <= 3)
        {
            shiftPosBlock = BlockHelper.GetNatureOnYLine(Blocks, 7);
        }
        else
        {
            shiftPosBlock = BlockHelper.GetNatureOnYLine(Blocks, 0);
        }
        if (shiftPosBlock == null)
        {
            shiftPosBlock = BlockHelper.GetRandomNature(Blocks, false);
        }
        shiftPos = new BattlePosModel(shiftPosBlock.transform.position, shiftPosBlock.BattlePos);
    }
    public override void Run(bool AcceptEffect, WoundResultType resultType)
    {
        StartCoroutine(cast());
    }
    IEnumerator cast()
    {
        transform.position = Origin.ShowObjectSprite.transform.position;
        pointPs.Play();
        linePs.Play();
        GameObjectAudioHelper.PlayClipOneShot(this, clip);
        // The text is moved under the battle UI canvas and destroyed two seconds after PrepareTime
        // ends.
        text.transform.SetParent(Origin.Battle_Manager.UICanvas.transform);
        text.transform.position = new Vector3(0, -7.9f);
        UnityEngine.UI.AnimationHelper.Hide(text);
        UnityEngine.UI.AnimationHelper.Show(text, 0.5f, 0, 1);
        UnityEngine.UI.AnimationHelper.Hide(text, 0.5f, PrepareTime);
        Destroy(text.gameObject, PrepareTime + 2);
        yield return new WaitForSeconds(PrepareTime);
        pointPs.Stop();
        linePs.Stop();
        GameObjectAudioHelper.StopClipShot(this, 1);
        // The caster's grid position changes only when its move completes. The shifted block's
        // grid position changes at the halfway point, when it is repositioned while invisible.
        LeanTween.move(Origin.gameObject, shiftPos.Position, EffectTime).setEaseOutCubic().setOnComplete(() =>
        {
            Origin.BattlePos = shiftPos.BattlePos;
        });
        var scale = shiftPosBlock.transform.localScale;
        LeanTween.scale(shiftPosBlock.gameObject, Vector2.zero, EffectTime * 0.5f).setOnComplete(() =>
        {
            shiftPosBlock.transform.position = originPos.Position;
            LeanTween.scale(shiftPosBlock.gameObject, scale, EffectTime * 0.5f);
            shiftPosBlock.BattlePos = originPos.BattlePos;
        });
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
