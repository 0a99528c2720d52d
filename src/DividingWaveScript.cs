/*
 * Once the wave starts falling, it plays a shot sound at its position and spawns seven baby
 * projectiles spreading sideways. The babies get the wave's player and action and damage scaled by
 * the owner's special multiplier. Then the wave destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class DividingWaveScript : MonoBehaviour {
	public GameObject baby;
	
	public Action action;

	void Start () {
	}
	
	void Update () {
		if(this.GetComponent<Rigidbody>().velocity.y < 0){
			GameObject g = Jukebox.getSfxPlayer();
			g.transform.position = this.transform.position;
			g.GetComponent<SoundEffectPlayerScript>().playSoundEffect("PejibaVa/shoot1", true, true, 0.75f);
			
			// a runs from -3 to 3, giving seven copies with x speeds from -7.5 to 7.5 in steps of
			// 2.5.
			for(int a = -3;a <= 3;a++){
				GameObject g2 = Instantiate(this.baby);
				g2.transform.position = this.transform.position;
				g2.GetComponent<Rigidbody>().velocity = new Vector3(a*2.5f,0,0);
				g2.GetComponentInChildren<HitboxScript>().playerNum = this.GetComponent<ProjectileScript>().playerNum;
				g2.GetComponentInChildren<HitboxScript>().damage = (int)(BattleController.getMult(this.action.getEntity().GetComponent<BattleController>().special)*g2.GetComponentInChildren<HitboxScript>().damage);
				g2.GetComponentInChildren<HitboxScript>().action = this.action;
				
				List<HitboxModifier> hm = new List<HitboxModifier>();
				hm.Add(new HitboxSounds("hit4", "block1", false, 1));
				g2.GetComponentInChildren<HitboxScript>().setModifiers(hm);
				
				// Destroy is deferred to the end of the frame, so the loop still spawns all seven
				// babies.
				Destroy(this.gameObject);
			}
		}
	}
}
