using UnityEngine;
using UnityEngine.UI;
using TeamUtility.IO;

public class LightUpButton : MonoBehaviour {

    public string buttonName;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Lit while the input has any nonzero value for player one.
        if(InputManager.GetAxis(buttonName, PlayerID.One) != 0) {
            GetComponent<Image>().color = Color.cyan;
        } else {
            GetComponent<Image>().color = Color.white;
        }
    }
}
