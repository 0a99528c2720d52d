/*
 * Holds the one music player. Start registers Plasma Blaster with its loop points and timed key
 * changes, stores itself in the static myBox and starts playback. Update loops playback from
 * loopEnd back to loopStart and applies musicVolume. Each static method goes through myBox, so
 * Start must have run before any of them is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class Jukebox : MonoBehaviour {

    public static float sfxVolume = 0.5f;
    public static float voiceVolume = 0.5f;
    public static float musicVolume = 0.5f;

    public GameObject sfxPlayer;
    public List<Song> songs;
    private Song currentSong;
    
    public static Jukebox myBox;

	// Use this for initialization
	void Start () {
        songs = new List<Song>();


        Song Plasma = new Song("plasmaBlaster", 39.5272f, 141.1732f, "Plasma Blaster");

        Section main = new Section();
        // Key changes inside a section use relative times, and addSection shifts them by its start
        // time. Adding this section at 5.6456, for example, puts changes at 5.6456, 8.4644 and
        // 9.8736.
        main.addKeyChange(0, -2);
        main.addKeyChange(2.8188f, -6);
        main.addKeyChange(4.2280f, -4);
        Plasma.addSection(0, main);
        Plasma.addSection(5.6456f, main);
        Plasma.addSection(11.2912f, main);
        Plasma.addSection(16.9368f, main);
        Plasma.addSection(22.5824f, main);

        Section preChorus = new Section();
        preChorus.addKeyChange(28.2280f, -2);
        preChorus.addKeyChange(31.0548f, -4);
        // duplicate first normalizes the times to 0 and 2.8268, then appends copies 5.6536 later,
        // which gives four changes.
        preChorus.duplicate(5.6536f);
        Plasma.addSection(28.2280f, preChorus);

        Section chorus = new Section();
        chorus.addKeyChange(39.5272f, -2);
        chorus.addKeyChange(42.3460f, -6);
        chorus.addKeyChange(45.1732f, -4);
        chorus.addKeyChange(48.0000f, -2);
        chorus.normalize();
        Plasma.addSection(39.5272f, chorus);
        Plasma.addSection(50.8188f, chorus);

        // This changes main in place. The sections added above were already copied into the song,
        // so only the additions below get the doubled pattern.
        main.duplicate(5.6536f);
        Plasma.addSection(62.1100f, main);
        Plasma.addSection(73.4092f, main);
        Plasma.addSection(84.7004f, main);

        Plasma.addSection(96.0000f, preChorus);
        Plasma.addSection(107.2912f, chorus);
        Plasma.addSection(118.5824f, chorus);

        Section finalChorus = new Section();
        finalChorus.addKeyChange(129.8816f, -2);
        finalChorus.addKeyChange(132.7004f, -4);
        finalChorus.addKeyChange(134.1100f, -2);
        finalChorus.duplicate(5.6456f);
        Plasma.addSection(129.8816f, finalChorus);
        Plasma.addSection(141.1732f, chorus);

        songs.Add(Plasma);
        myBox = this;

        playSong("Plasma Blaster");
    }
	
	// Update is called once per frame
	void Update () {
        if (currentSong != null) {
            if(GetComponent<AudioSource>().time >= currentSong.getLoopEnd()) {
                GetComponent<AudioSource>().time = currentSong.getLoopStart();
            }
            GetComponent<AudioSource>().volume = musicVolume;
        }
	}

    public static void playSong(string name) {
        Song s = null;
        foreach (Song song in myBox.songs) {
            if (song.getName().Equals(name)) {
                s = song;
                break;
            }
        }
        // The name must match a registered song; otherwise s stays null and this line throws a
        // NullReferenceException.
        myBox.GetComponent<AudioSource>().clip = s.getAudio();
        myBox.GetComponent<AudioSource>().time = 0;

        myBox.GetComponent<AudioSource>().Play();
        myBox.currentSong = s;
    }

    public static int getKey() {
        if(myBox.currentSong != null) {
            // Returns the key in effect at the current playback time, or 0 when no song is set.
            return myBox.currentSong.getCurrentKey(myBox.GetComponent<AudioSource>().time);
        } else {
            return 0;
        }
    }

    public static GameObject getSfxPlayer() {
        // Each call creates a new instance of the sfxPlayer prefab.
        return Instantiate<GameObject>(myBox.sfxPlayer);
    }



}
