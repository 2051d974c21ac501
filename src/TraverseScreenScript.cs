/*
 * Keeps one audio controller that owns a music source and a sound-effect source, restores a saved
 * sound on/off setting and mirrors it on four buttons. Awake makes the first instance the shared
 * static one and destroys later copies, so only that first one runs Init. The toggle flips the
 * static flag, mutes or unmutes both sources, swaps which buttons are visible and writes the
 * setting to PlayerPrefs, and each effect method plays its clip only while sound is on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TraverseScreenScript : MonoBehaviour
{
    public static TraverseScreenScript traverScreen;

    public AudioSource musicAudioSource;
    public AudioSource soundsAudioSource;

    public AudioClip musicClips;

    public AudioClip buttonClickAudioClip;
    public AudioClip gameWinAudioClip;
    public AudioClip gameLooseAudioClip;
    public AudioClip cardCollectedAudioClip;
    public AudioClip cardSwapAudioClip;

    /// <summary>
    /// Static, so the setting is shared by every instance and outlives them; Init overwrites it
    /// from PlayerPrefs.
    /// </summary>
    public static bool isMusic = true;

    /// <summary>
    /// Needs at least four entries: 0 and 2 are shown while sound is on, 1 and 3 while it is off.
    /// </summary>
    public GameObject[] gamePlaySoundButtons;

    void Awake()
    {
        if (traverScreen == null)
        {
            Init();
            traverScreen = this;
        }
        else if (traverScreen != this)
            Destroy(gameObject);
    }

    void Init()
    {
        // A missing key defaults to 1, so sound starts on until the player turns it off.
        isMusic = PlayerPrefs.GetInt("SOUND", 1) == 1;
        // Music starts playing either way; muting, not stopping, is what silences it.
        musicAudioSource.Play();
        if (isMusic)
        {
            musicAudioSource.mute = false;
            soundsAudioSource.mute = false;
            gamePlaySoundButtons[0].SetActive(true);
            gamePlaySoundButtons[1].SetActive(false);
            gamePlaySoundButtons[2].SetActive(true);
            gamePlaySoundButtons[3].SetActive(false);
        }
        else
        {
            musicAudioSource.mute = true;
            soundsAudioSource.mute = true;
            gamePlaySoundButtons[0].SetActive(false);
            gamePlaySoundButtons[1].SetActive(true);
            gamePlaySoundButtons[2].SetActive(false);
            gamePlaySoundButtons[3].SetActive(true);
        }
    }

    void Save()
    {
        if (isMusic)
        {
            PlayerPrefs.SetInt("SOUND", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SOUND", 0);
        }
    }

    public void soundOnOffButton()
    {
        // The click clip is requested before the mute state changes.
        soundsAudioSource.PlayOneShot(buttonClickAudioClip);
        if (isMusic)
        {
            isMusic = false;
            musicAudioSource.mute = true;
            soundsAudioSource.mute = true;
            gamePlaySoundButtons[0].SetActive(false);
            gamePlaySoundButtons[1].SetActive(true);
            gamePlaySoundButtons[2].SetActive(false);
            gamePlaySoundButtons[3].SetActive(true);
            Save();
        }
        else
        {
            isMusic = true;
            musicAudioSource.mute = false;
            soundsAudioSource.mute = false;
            gamePlaySoundButtons[0].SetActive(true);
            gamePlaySoundButtons[1].SetActive(false);
            gamePlaySoundButtons[2].SetActive(true);
            gamePlaySoundButtons[3].SetActive(false);
            Save();
        }
    }

    // Play Buttons Sounds
    public void playButtonClickSoundClip()
    {
        // When sound is off, effects are skipped entirely, on top of the sources being muted.
        if (isMusic)
        {
            soundsAudioSource.PlayOneShot(buttonClickAudioClip);
        }
    }

    public void playCardSwapSoundClip()
    {
        if (isMusic)
        {
            soundsAudioSource.PlayOneShot(cardSwapAudioClip);
        }
    }

    public void playCardCollectedClip()
    {
        if (isMusic)
        {
            soundsAudioSource.PlayOneShot(cardCollectedAudioClip);
        }
    }

    public void playGameWinClip()
    {
        if (isMusic)
        {
            soundsAudioSource.PlayOneShot(gameWinAudioClip);
        }
    }

    public void playGameLosseClip()
    {
        if (isMusic)
        {
            soundsAudioSource.PlayOneShot(gameLooseAudioClip);
        }
    }
}
