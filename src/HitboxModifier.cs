/*
 * Base for behaviors attached to a HitboxScript. The HitboxScript calls setHitbox before running
 * any hooks, so hooks can use the protected hitbox reference.
 */
using UnityEngine;

public abstract class HitboxModifier {
	protected HitboxScript hitbox;
	
	public void setHitbox(HitboxScript a){
		this.hitbox = a;
	}
	
	public abstract void onInit();
	public abstract void onUpdate();
	public abstract void onHit(GameObject other);
	public abstract void onHitBlock(GameObject other);
	public abstract void onHitProjectile(GameObject other);
	public abstract void cleanUp();
	
	/// <summary>
	/// Two modifiers count as equal when their runtime type names match; field values are ignored.
	/// </summary>
	public bool equals(Object other){
		return other.GetType().ToString().Equals(this.GetType().ToString());
	}
}
