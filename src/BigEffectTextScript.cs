/*
 * Plays a large title one character at a time. Init stores the text and force type, places the
 * object at the given x and starts Show. Show builds one BigText child per character, then fades
 * and shrinks each into place half a second apart, with a camera shake, a sound and an intro
 * particle effect as each one lands. Two seconds later, Hide fades the letters out in order with
 * outro particles and destroys the object after two more seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EZCameraShake;
using Assets.Script.Common;

public class BigEffectTextScript : MonoBehaviour
{
    [SerializeField] private GameObject container;
    [SerializeField] private GameObject BigText;
    [SerializeField] private AudioClip textClip;
    private AudioSource Audio;
    char[] list;
    List<GameObject> textlist;
    ForceType forcetype;
    public void Init(string title,ForceType _forcetype,float xpos)
    {
        Audio = GetComponent<AudioSource>();
        list = title.ToCharArray();
        forcetype = _forcetype;
        transform.position = new Vector3(xpos, 0, 0);
        StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        textlist = new List<GameObject>();
        foreach(char c in list)
        {
            GameObject go = GameObject.Instantiate(BigText);
            Text text = go.GetComponentInChildren<Text>();
            text.text = c.ToString();
            text.color = getColor();
            go.transform.SetParent(container.transform);
            go.transform.localScale = Vector3.one;
            // Letters start invisible at twice their size so the reveal loop can fade and scale
            // them to normal.
            LeanTween.textAlpha(text.rectTransform,0,0);
            LeanTween.scale(text.gameObject, new Vector3(2, 2,1), 0f);
            textlist.Add(go);
        }
        foreach(var item in textlist)
        {
            var text = item.GetComponentInChildren<Text>();
            // Each BigText prefab needs child objects named inps and outps carrying a
            // ParticleSystem, or Find returns null here and in Hide.
            var insp = item.transform.Find("inps").GetComponent<ParticleSystem>();
            LeanTween.textAlpha(text.rectTransform, 1, 0.2f);
            LeanTween.scale(text.gameObject, Vector3.one, 0.2f).setOnComplete(()=> {
                CameraShaker.Instance.ShakeOnce(1,14,0.1f,0.1f,new Vector3(1,1,1),Vector3.one);
                Assets.Script.Common.AudioHelper.PlayOneShot(Audio, textClip);
                insp.Play();
            });
            
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(2f);
        StartCoroutine(Hide());
    }

    private Color getColor()
    {
        switch (forcetype)
        {
            // Curse force text is red; every other force type is white.
            case ForceType.CurseForce:
                return Color.red;
            default:return Color.white;
        }
    }

    IEnumerator Hide()
    {
        foreach (var item in textlist)
        {
            var text = item.GetComponentInChildren<Text>();
            var outsp = item.transform.Find("outps").GetComponent<ParticleSystem>();
            LeanTween.textAlpha(text.rectTransform, 0, 0.2f);
            outsp.Play();
            yield return new WaitForSeconds(0.1f);
        }
        Destroy(this.gameObject, 2);
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
