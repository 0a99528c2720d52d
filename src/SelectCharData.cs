using UnityEngine;

/// <summary>
/// Per-slot character select data: fighter name and portrait.
/// </summary>
public class SelectCharData : MonoBehaviour {
    public string charName;
    public Sprite portrait;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
