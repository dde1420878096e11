/*
 * Plays a brief block flash as soon as the object is created. Awake plays the clip, quickly shows
 * the back and shield sprites at partial opacity, then hides them, and destroys the object after 3
 * s.
 */
using UnityEngine;
using Assets.Script.Common;

public class FrozenShieldEffectScript : MonoBehaviour
{
    public SpriteRenderer backSprite;
    public SpriteRenderer shieldSprite;
    public AudioClip blockClip;

    void Awake()
    {
        backSprite.Hide();
        shieldSprite.Hide();
        this.PlayClipOneShot(blockClip);
        backSprite.Show(0.05f, 0f, 0.6f);
        shieldSprite.Show(0.05f, 0f, 0.3f);
        backSprite.Hide(0.3f, 0.5f, 0);
        shieldSprite.Hide(0.3f, 0.5f, 0);
        Destroy(gameObject,3f);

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
