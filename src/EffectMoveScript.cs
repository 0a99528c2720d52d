/*
 * Drifts an effect sprite at unit speed in a random direction and destroys it after 20 seconds.
 */
using UnityEngine;

public class EffectMoveScript : MonoBehaviour {
	private Vector3 speed;
	private float timer;

	void Start () {
		this.timer = 0;
		this.speed = new Vector3(Random.Range(-1.0f,1.0f),Random.Range(-1.0f,1.0f),0).normalized;
		// Sprite indices up to 31 get a random spin, indices 32 to 51 face along the drift, and
		// higher ones keep their rotation.
		if(this.GetComponent<CSSEffectScript>().chosenSprite <= 31){
			this.transform.rotation = Quaternion.Euler(0,0,Random.Range(0f,360f));
		}
		else if(this.GetComponent<CSSEffectScript>().chosenSprite <= 51){
			this.transform.rotation = Quaternion.FromToRotation(new Vector3(1,0,0),this.speed);
		}
	}
	
	void Update () {
		this.transform.position += speed*Time.deltaTime;
		this.timer += Time.deltaTime;
		if(this.timer > 20){
			Destroy(this.gameObject);
		}
	}
}
