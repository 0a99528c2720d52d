/*
 * Slowly shifts this object's material through the hues and spawns copies of the effect prefab on
 * a timer. At Start, a fixed pool of numChoices sprite indices is drawn at random. Each spawned
 * copy gets one index from that pool and is tinted a quarter hue ahead of the background.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSSBackgroundScript : MonoBehaviour {
	public GameObject effectPrefab;
	public float shiftSpeed;
	public int numChoices;
	
	private float hue;
	private float spawnTimer;
	private List<int> choices;
	
	void Start () {
		this.hue = Random.Range(0.0f,1.0f);
		int n = this.effectPrefab.GetComponent<CSSEffectScript>().sprites.Length;
		this.choices = new List<int>();
		for(int i = 0;i < this.numChoices;i++){
			this.choices.Add(Random.Range(0, n));
		}
	}
	
	void Update () {
		this.GetComponent<MeshRenderer>().material.color = Color.HSVToRGB(this.hue, 0.75f, 0.75f);
		// Hue falls by a fixed step per frame, not per second, and wraps back to 1 once it drops
		// below 0.
		this.hue -= 0.00002f*this.shiftSpeed;
		if(this.hue < 0){
			this.hue = 1;
		}
		// h2 is the hue shifted by 0.25 and wrapped into 0..1; e.g. hue 0.9 gives 1.15, which
		// wraps to 0.15.
		float h2 = this.hue+0.25f;
		if(h2 > 1){
			h2--;
		}
		
		this.spawnTimer += Time.deltaTime;
		// The spawn interval is 3.75 seconds divided by numChoices; e.g. 5 choices spawn one
		// effect every 0.75 s.
		if(this.spawnTimer > 3.75f/this.numChoices){
			this.spawnTimer = 0;
			GameObject g = Instantiate(this.effectPrefab);
			g.GetComponent<CSSEffectScript>().chosenSprite = this.choices[Random.Range(0,this.choices.Count)];
			g.GetComponent<SpriteRenderer>().color = Color.HSVToRGB(h2, 0.5f, 1);
		}
	}
}
