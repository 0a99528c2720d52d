/*
 * Plays a hit sound when an attack connects and a block sound when it is blocked. Both play at the
 * hitbox position through a player object from Jukebox. Each of the two sounds is given either as
 * a name or as an AudioClip. A set clip is used in place of the name.
 */
using UnityEngine;

public class HitboxSounds : HitboxModifier {
	private string sound1, sound2;
	private AudioClip clip1, clip2;
	private bool pitchBend;
	private float volume;
	
	/// <summary>
	/// The four constructors differ only in which sounds arrive as names and which as clips; the
	/// form not given stays null. Only this one defaults volume to 1.
	/// </summary>
	public HitboxSounds(string sound1, string sound2, bool pitchBend, float volume = 1f){
		this.sound1 = sound1;
		this.sound2 = sound2;
		this.pitchBend = pitchBend;
		this.volume = volume;
	}
	public HitboxSounds(AudioClip clip1, string sound2, bool pitchBend, float volume){
		this.clip1 = clip1;
		this.sound2 = sound2;
		this.pitchBend = pitchBend;
		this.volume = volume;
	}
	public HitboxSounds(string sound1, AudioClip clip2, bool pitchBend, float volume){
		this.sound1 = sound1;
		this.clip2 = clip2;
		this.pitchBend = pitchBend;
		this.volume = volume;
	}
	public HitboxSounds(AudioClip clip1, AudioClip clip2, bool pitchBend, float volume){
		this.clip1 = clip1;
		this.clip2 = clip2;
		this.pitchBend = pitchBend;
		this.volume = volume;
	}

	public override void onInit() {
	}

	public override void onUpdate() {
	}
	
	public override void onHit(GameObject other) {
		GameObject g = Jukebox.getSfxPlayer();
		g.transform.position = this.hitbox.transform.position;
		// A null clip1 falls back to the sound1 name; e.g. HitboxSounds("hit2", "block1", false,
		// 1) plays hit2 on a hit and block1 on a block.
		if(this.clip1 == null){
			g.GetComponent<SoundEffectPlayerScript>().playSoundEffect(this.sound1, true, this.pitchBend, this.volume);
		}else{
			g.GetComponent<SoundEffectPlayerScript>().playSoundEffect(this.clip1, true, this.pitchBend, this.volume);
		}
	}

	public override void onHitBlock(GameObject other) {
		GameObject g = Jukebox.getSfxPlayer();
		g.transform.position = this.hitbox.transform.position;
		if(this.clip2 == null){
			g.GetComponent<SoundEffectPlayerScript>().playSoundEffect(this.sound2, true, this.pitchBend, this.volume);
		}else{
			g.GetComponent<SoundEffectPlayerScript>().playSoundEffect(this.clip2, true, this.pitchBend, this.volume);
		}
	}

	public override void onHitProjectile(GameObject other) {
	}

	public override void cleanUp() {
	}
}
