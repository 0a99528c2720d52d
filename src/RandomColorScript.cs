using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks one random hue at 0.75 saturation and value on start.
/// </summary>
public class RandomColorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Image>().color = Color.HSVToRGB(Random.Range(0f, 1f), 0.75f, 0.75f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
