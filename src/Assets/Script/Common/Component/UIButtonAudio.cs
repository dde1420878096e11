/*
 * Plays the button-push clip on each click of the Button on the same GameObject, through
 * AudioHelper, so the sound-effect setting is respected and the clip is loaded afresh each time.
 * playOnAwake is turned off so the required AudioSource does not sound when the object loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Script.Common;

namespace Assets.Script.Common.Component
{
[AddComponentMenu("Custom/Sound/UI Button Audio", 101)]
[RequireComponent(typeof(AudioSource))]
public class UIButtonAudio : MonoBehaviour
{
	private AudioSource source;
	private Button button;
	void Awake()
    {
        source = GetComponent<AudioSource>();
        source.playOnAwake = false;
        button = GetComponent<Button>();
        button.onClick.AddListener(Sound);
    }
	
    void Sound()
    {
        AudioHelper.PlayOneShot(source,AudioHelper.GetUIButtonPushClip(), 1f);
    }
}
}
