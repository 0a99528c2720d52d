using UnityEngine;

/// <summary>
/// Sits beside an AudioSource on the Jukebox's sfxPlayer prefab. Every copy plays one sound and
/// then removes its own GameObject, since no caller removes it.
/// </summary>
public class SoundEffectPlayerScript : MonoBehaviour
{
    //has this copy been given a sound to play
    private bool hasPlayed;

    /// <summary>
    /// Plays the clip Resources/Sounds/name.
    /// </summary>
    /// <param name="name">Sound name under Sounds/.</param>
    /// <param name="sfxOrVoice">If set to <c>true</c> uses the sfx volume, else the voice volume.</param>
    /// <param name="pitchBend">If set to <c>true</c> bends the pitch to the song's key.</param>
    /// <param name="volume">Volume, scaled by the sfx or voice volume.</param>
    public void playSoundEffect(string name, bool sfxOrVoice, bool pitchBend, float volume)
    {
        playSoundEffect((AudioClip)Resources.Load("Sounds/" + name, typeof(AudioClip)), sfxOrVoice, pitchBend, volume);
    }

    /// <summary>
    /// Plays the clip; a missing clip just removes this object.
    /// </summary>
    /// <param name="clip">Clip.</param>
    /// <param name="sfxOrVoice">If set to <c>true</c> uses the sfx volume, else the voice volume.</param>
    /// <param name="pitchBend">If set to <c>true</c> bends the pitch to the song's key.</param>
    /// <param name="volume">Volume, scaled by the sfx or voice volume.</param>
    public void playSoundEffect(AudioClip clip, bool sfxOrVoice, bool pitchBend, float volume)
    {
        if (clip == null)
        {
            Destroy(gameObject);
            return;
        }
        AudioSource source = GetComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume * (sfxOrVoice ? Jukebox.sfxVolume : Jukebox.voiceVolume);
        //one semitone per key step, e.g. key -2 plays at 2^(-2/12), about 0.89
        source.pitch = pitchBend ? Mathf.Pow(2, Jukebox.getKey() / 12f) : 1;
        source.Play();
        hasPlayed = true;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        //the prefab itself never plays, so only a copy that has played removes itself
        if (hasPlayed && !GetComponent<AudioSource>().isPlaying)
        {
            Destroy(gameObject);
        }
    }
}
