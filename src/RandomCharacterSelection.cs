using UnityEngine;

/// <summary>
/// Hue and yaw both step per frame, so their speed follows frame rate.
/// </summary>
public class RandomCharacterSelection : MonoBehaviour {
    private float hue;
    private float angle;

	// Use this for initialization
	void Start () {
        hue = Random.Range(0f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
        GetComponent<SpriteRenderer>().color = Color.HSVToRGB(hue, 0.9f, 0.9f);
        transform.rotation = Quaternion.Euler(new Vector3(0, angle, 0));
        hue += 0.0001f;
        // Keeps hue inside 0..1.
        if (hue > 1)
        {
            hue = 0;
        }
        angle += 0.8f;
    }
}
