/*
 * Runs a slot-machine style flicker: Init looks up the AudioSource and starts a coroutine that
 * shows 30 random sprites, each with a click sound. The interval changes over the run, and the
 * coroutine ends on the stop sprite only when a start sprite was given. Nothing happens until Init
 * is called.
 */
using Assets.Script.Common;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RandomAnimationScript : MonoBehaviour
{
    [SerializeField]
    private Sprite[] sprites;
    [SerializeField]
    private Image image;
    [SerializeField]
    private AudioClip randomClip;
	private AudioSource Audio;

	 public void Init(Sprite startSprite,Sprite stopSprite)
    {
		Audio=GetComponent<AudioSource>();
        StartCoroutine(random(startSprite,stopSprite));
    }

    IEnumerator random(Sprite startSprite, Sprite stopSprite)
    {
        if(startSprite!=null)
        {
            image.sprite = startSprite;
        }

        // Each tick waits first and then adjusts the interval for the next wait. During the first
        // ten ticks the interval drops by 0.1 while it is above 0.2, which speeds the flicker up.
        // After tick 25 it grows back toward 0.5, which slows it down before the end.
        int max = 30;
        int i = 0;
        float split=0.5f;
        float splitmin = 0.2f;
        float splitmax = 0.5f;
        while (i<max)
        {
            yield return new WaitForSeconds(split);
            if(i<10 && split>splitmin)
            {
                split -= 0.1f;
            }
            else if (i > 25 && split < splitmax)
            {
                split += 0.1f;
            }
            int index = UnityEngine.Random.Range(0, sprites.Length);
            image.sprite = sprites[index];
			AudioHelper.PlayOneShot(Audio,randomClip);
            ++i;
        }

        // Without a start sprite, the last random sprite remains and no stop sprite is shown.
        if (startSprite != null)
        {
            yield return new WaitForSeconds(0.5f);
            image.sprite = stopSprite;
			AudioHelper.PlayOneShot(Audio,randomClip);
        }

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
