/*
 * Gives a short-lived effect a random 3D orientation and destroys it after a quarter second.
 */
using UnityEngine;

public class ElectricShockScript : MonoBehaviour {
	private float timer;

	void Start () {
		this.transform.rotation = Quaternion.Euler(Random.Range(-180f,180f), Random.Range(-180f,180f), Random.Range(-180f,180f));
		this.timer = 0.25f;
	}
	
	void Update () {
		this.timer -= Time.deltaTime;
		if(this.timer < 0){
			Destroy(this.gameObject);
		}
	}
}
