/*
 * Keeps the music and sound on/off choices in PlayerPrefs under "Music" and "Sound" (1 on, 0 off).
 * It plays the menu and gameplay background tracks and short effect clips, and swaps the two
 * toggle icons under transSound and transMusic. Start fills in missing keys with 1, applies the
 * stored state and wires the gameplay toggle buttons to SetSound and SetMusic. Music playback
 * rereads the stored key each time, while the effect methods check only the cached isSound flag,
 * so SetSound has to keep the key and the flag in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerMusic : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start onward; a later instance replaces
    /// the earlier one.
    /// </summary>
    public static ManagerMusic Instance;

    public Transform transSound, transMusic;
    public Button btnSoundGamePlay, btnMusicGamePlay;

    //MenuBackGround
    public AudioSource backGround;
    public AudioSource buttonSound;
    public List<AudioSource> catMove = new List<AudioSource>();
    public bool isSound;

    //GamePlay BackGround
    public AudioSource backGroundGamePlay;
    /// <summary>
    /// Holds the index of the last catMove clip played. It starts at 0, so with two or more clips
    /// the first CatMove call plays entry 1.
    /// </summary>
    int indexCatMoveSound;

    //Effect
    public AudioSource perfectSound, winSound, giftOpenSound, goSound;

    #region Init
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Missing keys default to on and are saved at once, so later GetInt reads return 1 rather
        // than the 0 that GetInt gives for a missing key.
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.Save();
        }

        // Only the menu track starts here; the gameplay track is started through
        // BackGroundGamePlay.
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            BackGround(true);
            SetIgMusic(true);
        }
        else
        {
            SetIgMusic(false);
        }

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            isSound = true;
            SetIgSound(true);
        }
        else
        {
            SetIgSound(false);
        }

        btnSoundGamePlay.onClick.AddListener(() =>
        {
            SetSound();
        });
        btnMusicGamePlay.onClick.AddListener(() =>
        {
            SetMusic();
        });
    }
    #endregion

    #region Set
    public void SetSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            PlayerPrefs.Save();
            isSound = false;
            SetIgSound(false);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.Save();
            isSound = true;
            SetIgSound(true);
        }
    }

    /// <summary>
    /// Child 0 is shown when sound is off and child 1 when it is on, so transSound needs at least
    /// two children; SetIgMusic uses transMusic the same way.
    /// </summary>
    void SetIgSound(bool enb)
    {
        if (enb)
        {
            transSound.GetChild(0).gameObject.SetActive(false);
            transSound.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            transSound.GetChild(0).gameObject.SetActive(true);
            transSound.GetChild(1).gameObject.SetActive(false);
        }
    }

    void SetIgMusic(bool enb)
    {
        if (enb)
        {
            transMusic.GetChild(0).gameObject.SetActive(false);
            transMusic.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            transMusic.GetChild(0).gameObject.SetActive(true);
            transMusic.GetChild(1).gameObject.SetActive(false);
        }
    }

    public void SetMusic()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            PlayerPrefs.SetInt("Music", 0);
            PlayerPrefs.Save();
            BackGround(false);
            BackGroundGamePlay(false);
            SetIgMusic(false);
        }
        else
        {
            // The key is stored as 1 before playback because BackGround and BackGroundGamePlay
            // play only when "Music" reads 1; in the reverse order the music would stay silent.
            PlayerPrefs.SetInt("Music", 1);
            PlayerPrefs.Save();
            // Picks the track for the screen now showing: the gameplay track while ManagerCanvas's
            // gameplay object is active in the hierarchy, otherwise the menu track.
            if (ManagerCanvas.Instance.objGamePlay.activeInHierarchy)
            {
                BackGroundGamePlay(true);
            }
            else
            {
                BackGround(true);
            }
            SetIgMusic(true);
        }
    }
    #endregion

    #region BackGround
    /// <summary>
    /// Playing is refused while music is off, but stopping always runs, so callers can ask for
    /// playback without checking the setting first.
    /// </summary>
    public void BackGround(bool isPlay)
    {
        if (isPlay)
        {
            if (PlayerPrefs.GetInt("Music") == 1)
            {
                backGround.Play();
            }
        }
        else
        {
            backGround.Stop();
        }
    }

    public void BackGroundGamePlay(bool isPlay)
    {
        if (isPlay)
        {
            if (PlayerPrefs.GetInt("Music") == 1)
            {
                backGroundGamePlay.Play();
            }
        }
        else
        {
            backGroundGamePlay.Stop();
        }
    }
    #endregion

    #region Game
    public void ButtonSound()
    {
        if (isSound)
        {
            buttonSound.Play();
        }
    }

    public void CatMove()
    {
        if (isSound)
        {
            // Advances before playing and wraps to 0 at the end of the list, so three clips play
            // in the order 1, 2, 0, 1 and so on. The list needs at least one entry.
            indexCatMoveSound++;
            if (indexCatMoveSound >= catMove.Count)
            {
                indexCatMoveSound = 0;
            }

            catMove[indexCatMoveSound].Play();
        }
    }

    public void PerfectSound()
    {
        if (isSound)
        {
            perfectSound.Play();
        }
    }

    public void WinSound()
    {
        if (isSound)
        {
            winSound.Play();
        }
    }

    public void GiftOpenSound()
    {
        if (isSound)
        {
            giftOpenSound.Play();
        }
    }

    public void GoSound()
    {
        if (isSound)
        {
            goSound.Play();
        }
    }
    #endregion
}
