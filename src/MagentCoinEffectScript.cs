/*
 * Pulls coin blocks into the UI coin counter. Init starts one cast coroutine per block except the
 * origin, each with a random start delay of up to 0.3 s. It plays the magnet particles and sound
 * at the origin, stops the particles once the slowest coin has reached the midpoint, and returns
 * the time until the last coin reaches the UI. Each coin is spawned at its block, grows in, and
 * flies to a point above and right of the origin, then on to the UI position. Afterwards the coin
 * shrinks away, its value is added to the player's combat coins, and the block is hidden and
 * removed.
 */
using Assets.Script.Block.Base;
using Assets.Script.Common;
using Assets.Script.Data.Model;
using Assets.Script.Main;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagentCoinEffectScript : MonoBehaviour
{
    [SerializeField] private GameObject coinPrefab;
    [SerializeField] private ParticleSystem ps;
    [SerializeField] private AudioClip clip;
    [SerializeField] private AudioClip magnetClip;
    AudioSource Audio;
    public float Init(Vector3 UICoinPos, BaseBlock Origin, List<BaseBlock> list)
    {
        Audio = GetComponent<AudioSource>();
        float prepareTime = 0.1f;
        float moveTime = 0.2f;
        float collectTime = 0.5f;
        // Passed to cast as the shrink-and-destroy time once a coin has arrived.
        float minDelay = 0.1f;

        // Tracks the longest random delay, so that the stop time and the return value cover the
        // latest coin.
        float maxDelay = 0;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == Origin) continue;

            float delay = Random.Range(0f, 0.3f);
            if (delay > maxDelay)
            {
                maxDelay = delay;
            }
            StartCoroutine(cast(delay, prepareTime, moveTime, collectTime,minDelay, Origin, list[i], UICoinPos, i));
        }
        ps.transform.position = Origin.transform.position;
        ps.Play();
        AudioHelper.PlayOneShot(Audio, magnetClip);
        StartCoroutine(stop(maxDelay + prepareTime + moveTime));
        // With a largest delay of 0.25 s this returns 0.25 + 0.1 + 0.2 + 0.5 = 1.05 s. The final
        // shrink is not included.
        return maxDelay + prepareTime + moveTime + collectTime;
    }
    IEnumerator stop(float time)
    {
        yield return new WaitForSeconds(time);
        ps.Stop();
    }
    IEnumerator cast(float delay, float preparetime, float movetime, float collecttime,float endtime, BaseBlock Origin, BaseBlock block, Vector2 UICoinPos,int i)
    {

        Vector3 midpos = Origin.transform.position.Shift(1f, 1f);
        GameObject coin = Instantiate(coinPrefab);
        coin.transform.position = block.transform.position;
        coin.transform.localScale = Vector3.zero;
        // The three tweens are chained only by their delays: grow, then fly to midpos, then fly to
        // the UI. Each one starts when the previous one should end.
        LeanTween.scale(coin, new Vector3(0.5f,0.5f), preparetime).setDelay(delay);
        LeanTween.move(coin, midpos, movetime).setDelay(delay + preparetime).setOnComplete(()=>
        {
            AudioHelper.PlayOneShot(Audio, clip);

        });
        LeanTween.move(coin, UICoinPos, collecttime).setDelay(delay + preparetime + movetime).setOnComplete(()=> 
        {
            AudioHelper.PlayOneShot(Audio, clip);
        });
        // The wait equals the sum of the delays and durations, so the coin is at the UI when the
        // coroutine resumes.
        yield return new WaitForSeconds(delay + preparetime + movetime + collecttime);
        LeanTween.scale(coin, Vector2.zero, endtime);
        Destroy(coin, endtime);
        // Every block that reaches this point is treated as a CoinBaseBlock.
        getCoin(block as CoinBaseBlock); 
        block.Hide(delay:0,destory:true,needCallRemove:true, animationtime:0.25f);
    }
    void getCoin(CoinBaseBlock coin)
    {
        // Value by quality and upgrade: Normal gives 1 or 2, Rare 4 or 6, Epic 10 or 15. The
        // higher value applies whenever CurrentUpgrade is not 0, and any other quality adds 0.
        int coinnum = 0;
        switch (coin.Quality)
        {
            case BlockQuality.Normal:
                if (coin.CurrentUpgrade == 0)
                {
                    coinnum = 1;
                }
                else
                {
                    coinnum = 2;
                }
                break;
            case BlockQuality.Rare:
                if (coin.CurrentUpgrade == 0)
                {
                    coinnum = 4;
                }
                else
                {
                    coinnum = 6;
                }
                break;
            case BlockQuality.Epic:
                if (coin.CurrentUpgrade == 0)
                {
                    coinnum = 10;
                }
                else
                {
                    coinnum = 15;
                }
                break;
            default:
                break;

        }
        GameManager.Instance.PlayerInfo.AddCombatCoin(coinnum,new AnimationConfig());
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
