/*
 * Wraps AudioSource playback so that sound effects and music obey the GameManager configuration
 * switches, and so that volume changes are faded with LeanTween. Effects are gated by
 * NeedSoundEffect and music by NeedMusic. Plain Play and Stop skip those checks. Fades tween a
 * float and write each value into audio.volume; the tweens are tied to the source's GameObject.
 * The looping starters set the volume to 0 before playing and then raise it, so a source left
 * silent by a faded stop comes back at the requested level.
 */
using UnityEngine;
using Assets.Script.Common;
using Assets.Script.Main;

namespace Assets.Script.Common
{
    public static class AudioHelper
    {
        public static void Play(AudioSource audio)
        {
            audio.Play();
        }

        public static void Stop(AudioSource audio)
        {
            audio.Stop();
        }

        /// <summary>
        /// Fades from the current volume to 0 over time seconds and then stops the source. The
        /// volume is left at 0 afterwards, so a later plain Play is silent unless the volume is set
        /// again.
        /// </summary>
        public static void Stop(AudioSource audio, float time)
        {
            float Cvol = audio.volume;
            LeanTween.value(audio.gameObject, Cvol, 0f, (time)).setOnUpdate((float val) =>
            {
                audio.volume = val;
            }).setOnComplete(() =>
            {
                audio.Stop();
            });
        }

		public static void PlayOneShot(AudioSource audio, AudioClip clip, float vol = 1f)
        {
			if (!GameManager.Instance.Config.NeedSoundEffect)
				return;

            audio.PlayOneShot(clip, vol);
        }

        /// <summary>
        /// The tween from 0 to vol serves only as a timer: its value is ignored, and the shot fires
        /// on completion. The NeedSoundEffect switch is checked once, when this is called, not when
        /// the delay runs out.
        /// </summary>
        public static void PlayOneShot(AudioSource audio, AudioClip clip, float delay, float vol = 1f)
        {
			if (!GameManager.Instance.Config.NeedSoundEffect)
				return;

            LeanTween.value(0f, vol, delay).setOnComplete(() =>
            {
                audio.PlayOneShot(clip, vol);
            });
        }

        /// <summary>
        /// Sets the clip to loop, starts it silent and fades up to vol over time seconds. When
        /// sound effects are off, it stops the source instead.
        /// </summary>
        public static void PlayLoop(AudioSource audio, AudioClip clip, float vol, float time = 2f)
        {
			if (!GameManager.Instance.Config.NeedSoundEffect)
            {
                audio.Stop();
                return;
            }

            audio.clip = clip;
            audio.loop = true;
            audio.volume = 0f;
            audio.Play();
            LeanTween.value(audio.gameObject, 0f, vol, (time)).setOnUpdate((float val) =>
            {
                audio.volume = val;
            });
        }

        public static void PlayMusic(AudioSource audio, AudioClip clip, float vol, float time = 2f)
        {
            if (!GameManager.Instance.Config.NeedMusic)
            {
                audio.Stop();
                return;
            }

            audio.clip = clip;
            audio.loop = true;
            audio.volume = 0f;
            audio.Play();
            LeanTween.value(audio.gameObject, 0f, vol, (time)).setOnUpdate((float val) =>
            {
                audio.volume = val;
            });
        }


        /// <summary>
        /// Fades out over half of time, swaps the clip, then fades back in over the other half to
        /// the volume captured at the call. With time 2 that is 1 s down and 1 s up. Called during
        /// a fade-in, it restores that partial level.
        /// </summary>
        public static void ChangeMusic(AudioSource audio, AudioClip NewClip, float time = 2f)
        {
			if (!GameManager.Instance.Config.NeedMusic)
            {
                audio.Stop();
                return;
            }


            float Cvol = audio.volume;

            LeanTween.value(audio.gameObject, Cvol, 0f, (time / 2)).setOnUpdate((float val) =>
            {
                audio.volume = val;
            }).setOnComplete(() =>
            {
                audio.Stop();
                audio.clip = NewClip;
                audio.loop = true;
                audio.volume = 0f;
                audio.Play();
                LeanTween.value(audio.gameObject, 0f, Cvol, (time / 2)).setOnUpdate((float val) =>
                {
                    audio.volume = val;
                });
            });
        }

        #region AudioClip Getter

        /// <summary>
        /// Loads the clip from Resources on each call. The as cast yields null if the asset at that
        /// path is not an AudioClip.
        /// </summary>
        public static AudioClip GetUIButtonPushClip()
        {
            AudioClip Material = Resources.Load(Global.UIButtonSound) as AudioClip;
            return Material;
        }
        #endregion AudioClip Getter
    }
}
