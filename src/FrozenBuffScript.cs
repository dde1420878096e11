/*
 * Each player move may be cancelled by freezing. PlayerMoveActive rolls against the rate taken
 * from the Init tag. On a hit it sets isBreakMove, plays a frozen sprite and a shake through the
 * cast coroutine, plays a sound, and returns 0.5. On a miss it returns 0. All the per-turn hooks
 * are empty and every check returns false, so the move hook is the buff's only effect.
 */
using Assets.Script.Block;
using Assets.Script.Block.Base;
using Assets.Script.Buff;
using Assets.Script.Common;
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrozenBuffScript : BuffBase
{
    /// <summary>
    /// This is fetched in Init from the same GameObject, so it is set only after Init has run.
    /// </summary>
    private AudioSource Audio;
    [SerializeField]
    private SpriteRenderer frozenEffect;
    [SerializeField]
    private AudioClip frozenClip;
    /// <summary>
    /// Chance threshold out of the roll range. It defaults to 50 and is overwritten by the tag.
    /// </summary>
    private int frozenRate = 50;
    public override void Init(int tag, List<BaseBlock> blocklist, BaseBlock target, int round = -99)
    {
        this.Audio = GetComponent<AudioSource>();
        this.frozenRate = tag;
        base.Init(tag, blocklist, target, round);
    }
    override public float PlayerMoveActive(out bool isBreakMove)
    {
        // Once IsWaitOver is set, moves are never blocked.
        if (IsWaitOver)
        {
            isBreakMove = false;
            return 0;
        }
        // The integer Random.Range excludes its maximum, so odds runs from 0 to 100, which is 101
        // values. A rate of 50 blocks on 50 of them, about 49.5%. A rate of 0 never blocks, and
        // only a rate above 100 always blocks.
        int odds = Random.Range(0, 101);
        if (odds < frozenRate)
        {
            isBreakMove = true;
            StartCoroutine(this.cast());
            AudioHelper.PlayOneShot(Audio, frozenClip, 1f);
            return 0.5f;
        }
        else
        {
            isBreakMove = false;
            return 0;
        }
    }
    /// <summary>
    /// Spawns the frozen sprite on the target at its local origin with 0.85 scale, hides it, shows
    /// it, and shakes the target. After 0.3 seconds it hides the sprite again and schedules the
    /// destroy after one second.
    /// </summary>
    private IEnumerator cast()
    {
        SpriteRenderer frozen = Instantiate(frozenEffect);
        frozen.transform.SetParent(this.Target.transform);
        frozen.transform.localPosition = Vector3.zero;
        frozen.transform.localScale = new Vector3(0.85f, 0.85f);
        frozen.Hide();
        frozen.Show(0.1f, 0, 0.6f);
        Target.gameObject.Shake(0.05f, 0.2f, 3);
        yield return new WaitForSeconds(0.3f);
        frozen.Hide(0.1f, 0, 0);
        Destroy(frozen, 1f);
    }
    public override string EnemyDesc()
    {
        return Local.GetBuffText(BuffText.FrozenBuffDesc_0);
    }

    public override int GetTag()
    {
        return this.frozenRate;
    }

    public override void LinkActive(BaseBlock ActiveSource)
    {
    }

    public override string OtherDesc()
    {
        return null;
    }

    public override string PlayerDesc()
    {
        return Local.GetBuffText(BuffText.FrozenBuffDesc);
    }

    override protected void EnemyActive()
    {
    }

    override protected void EnemyBegin()
    {
    }

    override protected bool EnemyCheckActive()
    {
        return false;
    }

    override protected void EnemyOver()
    {
    }

    override protected void OtherActive()
    {
    }

    override protected void OtherBegin()
    {
    }

    override protected bool OtherCheckActive()
    {
        return false;
    }

    override protected void OtherOver()
    {
    }

    override protected void PlayerActive()
    {
    }

    override protected void PlayerBegin()
    {
    }

    override protected bool PlayerCheckActive()
    {
        return false;
    }

    override protected void PlayerOver()
    {
    }

    /// <summary>
    /// The remaining rounds are reset to the incoming buff's ActiveRound rather than added to. The
    /// rate is kept, and the method returns false.
    /// </summary>
    public override bool AddSame(BuffBase same)
    {
        if (same is FrozenBuffScript)
        {
            FrozenBuffScript frozen = same as FrozenBuffScript;
            this.CurrentRound = frozen.ActiveRound;
        }
        return false;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
