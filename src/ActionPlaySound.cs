/*
 * Modifier that plays one sound per run of its Action, on the first update past normalized clip
 * time percentToPlay. The sound player object from Jukebox is first moved to the entity's
 * position. Either a sound name or an AudioClip is given; the name constructor leaves clip null,
 * which selects the name overload.
 */
using UnityEngine;

public class ActionPlaySound : ActionModifier {
    private string sound;
    private AudioClip clip;
    private float percentToPlay;
    private float volume;
    private bool playedSound;
    private bool pitchBend;
    private bool sfxOrVoice;

    //Sfx method
    public ActionPlaySound(string sound, float percentToPlay, bool sfxOrVoice, bool pitchBend, float volume) {
        this.sound = sound;
        this.percentToPlay = percentToPlay;
        this.pitchBend = pitchBend;
        this.sfxOrVoice = sfxOrVoice;
        this.volume = volume;
    }

    //Audio clip method
    public ActionPlaySound(AudioClip clip, float percentToPlay, bool sfxOrVoice, bool pitchBend, float volume) {
        this.clip = clip;
        this.percentToPlay = percentToPlay;
        this.pitchBend = pitchBend;
        this.sfxOrVoice = sfxOrVoice;
        this.volume = volume;
    }

    /// <summary>
    /// Resetting the flag lets the sound play again each time the Action starts.
    /// </summary>
    public override void onInit() {
        playedSound = false;
    }

    public override bool onUpdate() {
        if (!playedSound) {
            if (action.isPastPercent(percentToPlay)) {
                playedSound = true;

                GameObject g = Jukebox.getSfxPlayer();
                g.transform.position = action.getEntity().transform.position;

                if (clip == null) {
                    g.GetComponent<SoundEffectPlayerScript>().playSoundEffect(sound, sfxOrVoice, pitchBend, volume);
                } else {
                    g.GetComponent<SoundEffectPlayerScript>().playSoundEffect(clip, sfxOrVoice, pitchBend, volume);
                }

                
            }
        }
        // Never asks to end the move early.
        return false;
    }

    public override bool shouldFinish() {
        return true;
    }

    public override void cleanUp() {
        
    }


}
