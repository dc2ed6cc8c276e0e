using UnityEngine;

/// <summary>
/// Plays the menu music on a looping source and the button click once on another.
/// </summary>
public class AudioManager : MonoBehaviour {
    public AudioSource BGSource;
    public AudioSource SFXSource;
    public AudioClip MenuBG;
    public AudioClip ButtonClick;

    private static AudioManager _instance;
    public static AudioManager Instance {
        get { return _instance; }
    }

    void Awake() {
        _instance = this;
    }

    public void PlayMenuBG()
    {
        BGSource.clip = MenuBG;
        BGSource.loop = true;
        BGSource.Play();
    }

    public void ButtonClickSound()
    {
        SFXSource.PlayOneShot(ButtonClick);
    }

    public void StopBG()
    {
        BGSource.Stop();
    }
}
