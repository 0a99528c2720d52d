/*
 * Takes over projectiles that this hitbox touches for its own side. It rewrites their player,
 * action and damage, reverses and scales their velocity, and turns them 180 degrees about y.
 */
using UnityEngine;

public class HitboxDeflect : HitboxModifier {
	private bool deflectsUnblockable;
	private float damageMult;
	
	public HitboxDeflect(bool deflectsUnblockable, float damageMult){
		this.deflectsUnblockable = deflectsUnblockable;
		this.damageMult = damageMult;
	}

	public override void onInit() {
	}

	public override void onUpdate() {
	}
	
	public override void onHit(GameObject other) {
	}

	public override void onHitBlock(GameObject other) {
	}

	public override void onHitProjectile(GameObject other) {
		HitboxScript[] hitboxes = other.GetComponentsInChildren<HitboxScript>();
		// Deflects when unblockables are allowed, when the projectile has no hitboxes, or when its
		// first hitbox can be blocked. Only the first hitbox's flag is checked.
		if(this.deflectsUnblockable || hitboxes.Length == 0 || !hitboxes[0].ignoresBlock){
			ProjectileScript script = other.GetComponentInChildren<ProjectileScript>();
			script.playerNum = this.hitbox.playerNum;
			foreach(HitboxScript hs in hitboxes){
				hs.damage = (int)(hs.damage*this.damageMult);
				hs.playerNum = this.hitbox.playerNum;
				hs.dontChargeUlt = false;
				hs.action = this.hitbox.action;
			}
			if(other.GetComponent<Rigidbody>() != null){
				// The same multiplier scales both damage and speed; e.g. 1.5 turns 10 damage into
				// 15 and sends the projectile back at 1.5 times its speed.
				other.GetComponent<Rigidbody>().velocity = other.GetComponent<Rigidbody>().velocity*-this.damageMult;
			}
			other.transform.rotation = other.transform.rotation*Quaternion.Euler(0,180,0);
		}
	}

	public override void cleanUp() {
	}
}
