using UnityEngine;
using Assets.Script.Common;

public class fireShieldEffectScript : MonoBehaviour
{
    public SpriteRenderer shieldSprite;
    public AudioClip blockClip;

    /// <summary>
    /// Plays the block sound and a quick flash to 0.7 opacity, then fades out. The object removes
    /// itself after 3 s.
    /// </summary>
    void Awake()
    {
        shieldSprite.Hide();
        this.PlayClipOneShot(blockClip);
        shieldSprite.Show(0.05f, 0f, 0.7f);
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
