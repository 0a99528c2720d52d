/*
 * Shows the sprite at index chosenSprite, so chosenSprite must be set before Start runs.
 */
using UnityEngine;

public class CSSEffectScript : MonoBehaviour {
	public int chosenSprite;
	public Sprite[] sprites;

	void Start () {
		this.GetComponent<SpriteRenderer>().sprite = this.sprites[this.chosenSprite];
	}
	
	void Update () {
	}
}
