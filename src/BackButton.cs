using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TeamUtility.IO;

public class BackButton : MonoBehaviour {

    public string sceneToGoTo;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void goBack() {
        SceneManager.LoadScene(sceneToGoTo);

        // Going to the input editor destroys the persistent team controller object and the
        // InputManager component; LoadScene only swaps scenes at the end of the frame, so these
        // are found first.
        if (sceneToGoTo.Equals("InputEditorScene")) {
            //Need to destroy team controller, input listener, and input manager
            TeamController tc = FindObjectOfType<TeamController>();
            if (tc != null) {
                Destroy(tc.gameObject);
            }
            
            Destroy(FindObjectOfType<InputManager>());
            
        }



    }
}
