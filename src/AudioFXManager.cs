/*
 * Plays sound effects through one shared AudioSource, so each new sound replaces whatever clip was
 * playing. Every method first restores volume and pitch to 1 so settings from an earlier sound do
 * not carry over.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioFXManager : MonoBehaviour {
    public AudioClip buttonClick;
    public AudioClip matchedIcons;
    public AudioClip scratchSound;
    AudioSource myAudio;
    public static AudioFXManager instance;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        myAudio = GetComponent<AudioSource>();

	}
    void OnEnable()
    {
        PrizeManager.PrizeMessage += MatchedIcons;
        ScratchTracker.onScratchAmount += Scratch;
        ScratchTracker.onScratchDone += SctrachStop;
    }

    void OnDisable()
    {
        PrizeManager.PrizeMessage -= MatchedIcons;
        ScratchTracker.onScratchAmount -= Scratch;
        ScratchTracker.onScratchDone -= SctrachStop;
    }

    void ResetAudioManager()
    {
        myAudio.volume = 1f; myAudio.pitch = 1f;  
    }

    public void SctrachStop()
    {
        myAudio.Stop();   
    }
    public void Scratch(float amount)
    {
        ResetAudioManager();
        
        if (myAudio.isPlaying && myAudio.clip == scratchSound)
        {
            // Bigger progress jumps per reading sound louder and higher. A delta of 0.01 gives
            // volume 0.5 and pitch 1.3 (1.5 clamped), while a delta of 0 gives volume 0.05 and
            // pitch 0.8.
            myAudio.volume = Mathf.Clamp(amount*50, 0.05f, 1f);
            myAudio.pitch = Mathf.Clamp(amount * 150, 0.8f, 1.3f);
        }
        else if (amount > 0)
        {
            myAudio.clip = scratchSound;
            myAudio.Play();
        }
    }

    public void ButtonClick()
    {
        ResetAudioManager();
        myAudio.clip = buttonClick;
        myAudio.Play();
    }

    public void MatchedIcons(int amount)
    {
        ResetAudioManager();
        // Zero or negative amounts play nothing.
        if (amount > 0)
        {
            myAudio.pitch = 1.2f;
            myAudio.volume = 0.3f;
            myAudio.clip = matchedIcons;
            myAudio.Play();
        
        }
    }
}
