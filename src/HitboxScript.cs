/*
 * Runtime hitbox that relays trigger contacts to its modifiers. On a hurtbox contact, it finds the
 * nearest BattleController up the parent chain and, for the other side, calls dealDamage. It then
 * calls onHit or onHitBlock depending on the result. Contact with another side's projectile calls
 * onHitProjectile instead. Modifiers and action must be set before Start, because onInit hooks
 * read them.
 */
using System.Collections.Generic;
using UnityEngine;

public class HitboxScript : MonoBehaviour {
	public int damage;
	public float knockbackX, knockbackY;
	public float stunTime;
	public float endPercent;
	public bool ignoresBlock;
	/// <summary>
	/// playerNum is a bool, so only two sides are told apart.
	/// </summary>
	public bool playerNum;
	public bool dontChargeUlt;
	public bool meltsIce;
	
	private List<HitboxModifier> modifiers;
	public Action action;

	void Start () {
		if(this.modifiers == null){
			this.setModifiers(new List<HitboxModifier>());
		}
		foreach(HitboxModifier hm in this.modifiers){
			hm.onInit();
		}
		this.name = "Hitbox"+Random.Range(0,10000);
	}
	
	void Update () {
		foreach(HitboxModifier hm in this.modifiers){
			hm.onUpdate();
		}
	}
	
	void OnDestroy(){
		foreach(HitboxModifier hm in this.modifiers){
			hm.cleanUp();
		}
	}

	/// <summary>
	/// Gives each modifier a back-reference to this hitbox; modifiers set after Start never get
	/// onInit.
	/// </summary>
	public void setModifiers(List<HitboxModifier> modifiers){
		this.modifiers = modifiers;
		foreach(HitboxModifier hm in this.modifiers){
			hm.setHitbox(this);
		}
	}
	
	/// <summary>
	/// Matches the exact runtime type, so a subclass of hm does not count.
	/// </summary>
	public bool containsModifier(System.Type hm){
		foreach(HitboxModifier modifier in this.modifiers){
			if(modifier.GetType().Equals(hm)){
				return true;
			}
		}
		return false;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == LayerMask.NameToLayer("Hurtboxes")){
			BattleController bc = null;
			for(Transform t = other.transform;t != null;t = t.parent){
				bc = t.GetComponent<BattleController>();
				if(bc != null){
					break;
				}
			}
			// The hit is skipped if the target is intangible, already holds this hitbox, or is on
			// the same side.
			if(bc != null && !bc.isIntangible() && !bc.containsHitbox(this.gameObject) && bc.playerNum != playerNum){
				if(bc.dealDamage(this)){
					foreach(HitboxModifier hm in this.modifiers){
						hm.onHit(bc.gameObject);
					}
				}else{
					foreach(HitboxModifier hm in this.modifiers){
						hm.onHitBlock(bc.gameObject);
					}
				}
				// A projectile flagged destroyOnContact loses its parent object after any hit or
				// block.
				if(this.GetComponentInParent<ProjectileScript>() != null &&
						this.GetComponentInParent<ProjectileScript>().destroyOnContact){
					Destroy(this.transform.parent.gameObject);
				}
			}
		}
		else if(other.gameObject.layer == LayerMask.NameToLayer("Projectiles") ||
				other.gameObject.layer == LayerMask.NameToLayer("Hitboxes")){
			// Only another side's ProjectileScript triggers this, and modifiers receive that
			// projectile's object.
			if(other.gameObject.GetComponentInParent<ProjectileScript>() != null &&
					other.gameObject.GetComponentInParent<ProjectileScript>().playerNum != playerNum){
				foreach(HitboxModifier hm in modifiers){
					hm.onHitProjectile(other.gameObject.GetComponentInParent<ProjectileScript>().gameObject);
				}
			}
		}
	}
	
	void OnCollisionEnter(Collision col){
		Debug.Log("colliding!");
		Debug.Log(col.collider.gameObject);
	}
}
