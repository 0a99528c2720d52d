using UnityEngine;

public class LoversDiskScript : MonoBehaviour {

    float angle;

	// Use this for initialization
	void Start () {
        transform.rotation = Quaternion.Euler(90, 0, 0);
        angle = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 10 degrees per frame, so the speed depends on frame rate.
        angle += 10;
        transform.rotation = Quaternion.Euler(90, 0, angle);
    }
}
