/*
 * Plays one-shot sound effects through this object's AudioSource. The effects are gated by one UI
 * toggle and background music by another, and both toggles are loaded from and saved to
 * PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public List<AudioClip> moveSoundEffects;
    public AudioClip undoSoundEffect;
    public AudioClip wrongSoundEffect;
    public AudioClip rightSoundEffect;
    //éå é³æ
    public AudioClip combineSoundEffect;

    public GameObject BGM;

    private AudioSource soundEffectSource;

    public GameObject MusicObj;
    public GameObject BGMObj;
    Toggle MusicToggle;
    Toggle BGMToggle;


    // Use this for initialization
    void Awake()
    {
        soundEffectSource = GetComponent<AudioSource>();

        MusicToggle = MusicObj.GetComponent<Toggle>();
        BGMToggle = BGMObj.GetComponent<Toggle>();

        // Defaults to 1, so both are on at first run, and any stored value other than 0 counts as
        // on. "MusicOn" gates the sound effects, not the background music.
        MusicToggle.isOn = (PlayerPrefs.GetInt("MusicOn", 1) == 0) ? false : true;
        BGMToggle.isOn = (PlayerPrefs.GetInt("BGMOn", 1) == 0) ? false : true;
        BGM.GetComponent<AudioSource>().mute = !BGMToggle.isOn;
    }

    public void playMoveSoundEffect()
    {
        if (!MusicToggle.isOn) { return; }
        // A clip index between 0 and Count - 1 is drawn from RandomManager, and the clip plays at
        // twice normal volume.
        AudioClip soundEffect = moveSoundEffects[RandomManager.getInt(0, moveSoundEffects.Count - 1)];

        soundEffectSource.PlayOneShot(soundEffect, 2.0f);
    }

    public void playUndoSoundEffect()
    {
        if (!MusicToggle.isOn) { return; }
        soundEffectSource.PlayOneShot(undoSoundEffect);
    }

    /// <summary>
    /// Reads the toggle after it has changed, applies the mute state and saves it.
    /// </summary>
    public void ChangeBGM()
    {
        BGM.GetComponent<AudioSource>().mute = !BGMToggle.isOn;
        PlayerPrefs.SetInt("BGMOn", (BGMToggle.isOn ? 1 : 0));
    }

    /// <summary>
    /// Only saves the setting, because each play method checks MusicToggle.isOn at call time.
    /// </summary>
    public void ChangeMusic()
    {
        PlayerPrefs.SetInt("MusicOn", (MusicToggle.isOn ? 1 : 0));
    }

    public void playWrongSoundEffect()
    {
        if (!MusicToggle.isOn) { return; }
        soundEffectSource.PlayOneShot(wrongSoundEffect);
    }

    public void playRightSoundEffect()
    {
        if (!MusicToggle.isOn) { return; }
        soundEffectSource.PlayOneShot(rightSoundEffect);
    }
    //éå é³æå½æ¸
    public void playCombineSoundEffect()
    {
        if (!MusicToggle.isOn) { return; }
        soundEffectSource.PlayOneShot(combineSoundEffect);
    }
}
