using UnityEngine;

public class StageControl : MonoBehaviour {

    public float minX;
    public float maxX;
    /// <summary>
    /// TeamController spawns fighters relative to this height.
    /// </summary>
    public float ground;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
