/*
 * Plays the game's background music on this object's AudioSource. Menu music starts one second
 * after Awake, and the public Play methods switch tracks through AudioHelper.ChangeMusic. Menu,
 * battle and boss tracks loop; the win and lose tracks play once. Mute silences all audio through
 * the global listener.
 */
using Assets.Script.Common;
using UnityEngine;

public class MainBackManager : MonoBehaviour
{
    // 背景圖片
    private SpriteRenderer[] icons;
    private SpriteRenderer tempGO;
    private SpriteRenderer[] ShowIcons;

    private AudioSource audioSource;
    [SerializeField] private AudioClip MenuBackMusic;
    [SerializeField] private AudioClip BattleBackMusic;
    [SerializeField] private AudioClip BossBackMusic;
    [SerializeField] private AudioClip WinMusic;
    [SerializeField] private AudioClip LoseMusic;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // The coroutine waits one second before starting the menu music at volume 0.5 with a
        // 2-second value passed to PlayMusic.
        StartCoroutine(playmainbackmusic(1));
    }

    private System.Collections.IEnumerator playmainbackmusic(float delay)
    {
        yield return new WaitForSeconds(delay);
        AudioHelper.PlayMusic(audioSource, MenuBackMusic, 0.5f, 2f);
    }

    public void PlayMenuMusic()
    {
        AudioHelper.ChangeMusic(audioSource, MenuBackMusic, 1f);
        audioSource.loop = true;
    }
    public void PlayBattleMusic()
    {
        AudioHelper.ChangeMusic(audioSource, BattleBackMusic, 2f);
        audioSource.loop = true;
    }
    public void PlayBossMusic()
    {
        AudioHelper.ChangeMusic(audioSource, BossBackMusic, 2f);
        audioSource.loop = true;
    }
    public void PlayWinMusic()
    {
        AudioHelper.ChangeMusic(audioSource, WinMusic, 0.5f);
        // Win and lose tracks play once, so looping is turned off.
        audioSource.loop = false;
    }
    public void PlayLoseMusic()
    {
        AudioHelper.ChangeMusic(audioSource, LoseMusic, 0.5f);
        audioSource.loop = false;
    }


    /// <summary>
    /// 背景圖片打亂
    /// </summary>
    void Shuffle()
    {
        // Each position i is swapped with a randomly chosen position anywhere in the array, with
        // tempGO used as the swap slot.
        for (int i = 0; i < icons.Length; i++)
        {
            int randomIndex = UnityEngine.Random.Range(0, icons.Length);
            tempGO = icons[randomIndex]; //設定交換的graphic
            icons[randomIndex] = icons[i]; //設定被交換的值
            icons[i] = tempGO; //設定交換的值
        }
    }

    private void Start()
    {

    }

    /// <summary>
    /// 靜音
    /// </summary>
    public void Mute()
    {
        // AudioListener.volume is global, so this silences every audio source in the scene, not
        // just the music.
        AudioListener.volume = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
