/*
 * Plain data describing one attack hitbox: damage, knockback, stun, start and end percentages, the
 * bone name, size, offset and flags. It also holds a modifier list, with chainable setters for
 * adding modifiers and setting ice melting.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hitbox {
	public int damage;
	public float knockbackX;
	public float knockbackY;
	public float stunTime;
	public float startPercent;
	public float endPercent;
	public string boneName;
	public Vector3 hitboxSize;
	public Vector3 hitboxDisplacement;
	private List<HitboxModifier> modifiers;
	public bool ignoresBlock;
	public bool wasActivated;
	public bool dontChargeUlt;
	public bool meltsIce;
	protected Action action;
	
	public Hitbox(int damage, float knockbackX, float knockbackY, float stunTime, float startPercent, float endPercent, string boneName, Vector3 hitboxSize, Vector3 hitboxDisplacement, bool ignoresBlock){
		this.damage = damage;
		this.knockbackX = knockbackX;
		this.knockbackY = knockbackY;
		this.stunTime = stunTime;
		this.startPercent = startPercent;
		this.endPercent = endPercent;
		this.boneName = boneName;
		// Size and displacement are scaled by 0.001, so a given size of 500 is stored as 0.5.
		this.hitboxSize = hitboxSize*0.001f;
		this.hitboxDisplacement = hitboxDisplacement*0.001f;
		this.ignoresBlock = ignoresBlock;
		this.modifiers = new List<HitboxModifier>();
		this.wasActivated = false;
	}
	
	public void setCharacterAction(Action a){
		this.action = a;
	}
	
	public List<HitboxModifier> getModifiers(){
		return this.modifiers;
	}
	
	/// <summary>
	/// Returns this so that calls can be chained, as in addModifier(a).setMeltsIce().
	/// </summary>
	public Hitbox addModifier(HitboxModifier m){
		this.modifiers.Add(m);
		return this;
	}
	
	public Hitbox setMeltsIce(){
		this.meltsIce = true;
		return this;
	}
}
