using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TeamUtility.IO;

/// <summary>
/// Menu button handler that starts the game.
/// </summary>
public class PlayButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Play()
    {
        // Saves remapped controls before leaving for character select.
        InputManager.Save();
        SceneManager.LoadScene("CharacterSelectScreen");
    }
}
