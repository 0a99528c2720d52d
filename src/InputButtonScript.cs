/*
 * Updates an input-binding button each frame. Its label shows the current binding from MyInput,
 * and its colors reflect player one's live value on the named axis. startChecking passes the same
 * axis, device flag and direction to MyInput.CheckForNewInputs.
 */
using UnityEngine;
using UnityEngine.UI;
using TeamUtility.IO;

public class InputButtonScript : MonoBehaviour {

    public string axis;
    public bool keyOrJoy;
    public bool direction;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        GetComponentInChildren<Text>().text = MyInput.GetCurrentSetting(axis, keyOrJoy, direction);

        float value = InputManager.GetAxis(axis, PlayerID.One);

        ColorBlock c = GetComponent<Button>().colors;
        // A zero axis value gives the plain white button.
        if (value == 0){
            c.normalColor = new Color(1, 1, 1, 1);
            c.highlightedColor = new Color(.96f, .96f, .96f, 1);
        } else if(axis.Contains("Horizontal")) {
            if (keyOrJoy) {
                // Relational operators bind tighter than ==, so this compares direction with value
                // > 0. In key mode the button lights only when the axis moves toward the direction
                // it binds, for example direction true with value 1.
                if (direction == value > 0) {
                    c.normalColor = new Color(0, 0.75f, 1, 1);
                    c.highlightedColor = new Color(0, 0.75f, 1, 1);
                } else {
                    c.normalColor = new Color(1, 1, 1, 1);
                    c.highlightedColor = new Color(.96f, .96f, .96f, 1);
                }
            } else {
                // In joystick mode the color shows the sign of the axis instead, with one color
                // for each side.
                if (value > 0) {
                    c.normalColor = new Color(.21f, .51f, .7f, 1);
                    c.highlightedColor = new Color(.21f, .51f, .7f, 1);
                } else {
                    c.normalColor = new Color(.91f, .44f, .44f, 1);
                    c.highlightedColor = new Color(.91f, .44f, .44f, 1);
                }
            }
        } else if(axis.Contains("Vertical")) {
            if (keyOrJoy) {
                if (direction == value > 0) {
                    c.normalColor = new Color(0, 0.75f, 1, 1);
                    c.highlightedColor = new Color(0, 0.75f, 1, 1);
                } else {
                    c.normalColor = new Color(1, 1, 1, 1);
                    c.highlightedColor = new Color(.96f, .96f, .96f, 1);
                }
            } else {
                if (value > 0) {
                    c.normalColor = new Color(.71f, .91f, .44f, 1);
                    c.highlightedColor = new Color(.71f, .91f, .44f, 1);
                } else {
                    c.normalColor = new Color(.69f, .21f, .7f, 1);
                    c.highlightedColor = new Color(.69f, .21f, .7f, 1);
                }
            }
        } else {
            // Axes whose names contain neither Horizontal nor Vertical light up on any nonzero
            // value.
            c.normalColor = new Color(0, 0.75f, 1, 1);
            c.highlightedColor = new Color(0, 0.75f, 1, 1);
        }
        // ColorBlock is a struct, so the edited copy must be assigned back before the button
        // changes.
        GetComponent<Button>().colors = c;


    }

    public void startChecking() {
        MyInput.CheckForNewInputs(axis, keyOrJoy, direction);
    }
}
