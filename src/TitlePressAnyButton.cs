using UnityEngine;
using UnityEngine.SceneManagement;

public class TitlePressAnyButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Any key or button opens the input editor before play.
        if (Input.anyKeyDown)
        {
            SceneManager.LoadScene("InputEditorScene");
        }
	}
}
