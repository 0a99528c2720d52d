using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps an invert toggle and MyInput in step for myAxis.
/// </summary>
public class ShowToggledInvert : MonoBehaviour {

    public string myAxis;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // Re-reads the inverted state every frame, after Update runs.
        this.GetComponent<Toggle>().isOn = MyInput.isAxisInverted(myAxis);
	}

    public void SetInvertToggle()
    {
        // Writes the toggle's new state back to MyInput.
        MyInput.ToggleInvert(myAxis, this.GetComponent<Toggle>().isOn);
    }
}
