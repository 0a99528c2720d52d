/*
 * Describes a looping music track: its resource filename, display name, loop points, and a map
 * from playback time to key. Section builds relative key-change patterns, which Song.addSection
 * copies in at an offset. getCurrentKey returns the key of the latest change at or before a given
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

public class Song {

    private string filename;
    private string myName;

    private float loopStart;
    private float loopEnd;

    private Dictionary<float, int> keyChanges;

    public Song(string filename, float loopStart, float loopEnd, string myName) {
        this.filename = filename;
        this.myName = myName;

        this.loopStart = loopStart;
        this.loopEnd = loopEnd;

        keyChanges = new Dictionary<float, int>();
    }

    public string getName() {
        return myName;
    }

    public float getLoopStart() { return loopStart; }

    public float getLoopEnd() { return loopEnd; }

    public void addKeyChange(float startTime, int key) {
        keyChanges.Add(startTime, key);
    }

    public void addSection(float startTime, Section section) {
        foreach(float f in section.keyChanges.Keys) {
            // Dictionary.Add throws on an existing key, so a section must not place a change at
            // exactly the time of one already stored.
            keyChanges.Add(f + startTime, section.keyChanges[f]);
        }
    }

    public AudioClip getAudio() {
        // Loads Music/ plus the filename from a Resources folder on each call.
        return (AudioClip)Resources.Load("Music/" + filename, typeof(AudioClip));
    }

    public int getCurrentKey(float time) {
        // Finds the latest change at or before time. If time comes before every change,
        // closestTime stays int.MinValue and the lookup throws KeyNotFoundException.
        float closestTime = int.MinValue;
        foreach (float keyChangeTime in keyChanges.Keys) {
            if (time >= keyChangeTime && keyChangeTime > closestTime) {
                closestTime = keyChangeTime;
            }
        }
        return keyChanges[closestTime];
    }

}

public class Section {
    public Dictionary<float, int> keyChanges;

    public Section() {
        keyChanges = new Dictionary<float, int>();
    }

    public void addKeyChange(float startTime, int key) {
        keyChanges.Add(startTime, key);
    }

    public void normalize() { //sets the earliest timestamp to 0
        // With no entries, minVal stays int.MaxValue and the result is an empty map.
        float minVal = int.MaxValue;
        foreach(float f in keyChanges.Keys) {
            if(f < minVal) {
                minVal = f;
            }
        }
        Dictionary<float, int> temp = new Dictionary<float, int>();
        foreach (float f in keyChanges.Keys) {
            temp.Add(f - minVal, keyChanges[f]);
        }
        keyChanges = temp;
    }

    public void duplicate(float sectionLength) {
        // Appends a copy shifted by sectionLength, which doubles the entries. Any shifted time
        // that equals an existing one, as every time would with a length of 0, makes Add throw.
        normalize();
        Dictionary<float, int> temp = new Dictionary<float, int>();
        foreach (float f in keyChanges.Keys) {
            temp.Add(f + sectionLength, keyChanges[f]);
        }
        foreach(float f in temp.Keys) {
            keyChanges.Add(f, temp[f]);
        }
    }
}
