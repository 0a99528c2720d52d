/*
 * Steers a projectile by its owner's horizontal and vertical input while the owner's current
 * action is ControlBall. The ball is destroyed when that stops or when its lifetime ends. The
 * nested modifier records whoever the ball hits or is blocked by. Every resetTime seconds, the
 * ball's hitbox is removed from that opponent's current hits, so later contact can register again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ControlBallScript : MonoBehaviour {
	private class HitboxControlBall : HitboxModifier {
		public override void onInit() {
		}

		public override void onUpdate() {
		}
		
		public override void onHit(GameObject other) {
			this.hitbox.GetComponentInParent<ControlBallScript>().opponent = other.GetComponent<BattleController>();
		}

		public override void onHitBlock(GameObject other) {
			this.hitbox.GetComponentInParent<ControlBallScript>().opponent = other.GetComponent<BattleController>();
		}

		public override void onHitProjectile(GameObject other) {
		}

		public override void cleanUp() {
		}
	}
	
	/// <summary>
	/// maxTimer/resetTime is 30 ticks, so the ball is destroyed after its 31st tick of just over
	/// 0.1 s each, a little over three seconds.
	/// </summary>
	private float timer, maxTimer = 3, resetTime = 0.1f;
	private int counts;
	public BattleController opponent;
	private float currentScale, startingScale;

	void Start () {
		this.counts = 0;
		this.timer = 0;
		List<HitboxModifier> h = new List<HitboxModifier>();
		h.Add(new HitboxControlBall());
		h.Add(new HitboxSounds("hit2", "block1", false, 1));
		this.GetComponentInChildren<HitboxScript>().setModifiers(h);
		
		// Scale is tracked relative to its starting magnitude so that speed can be divided by
		// growth.
		this.startingScale = this.transform.localScale.magnitude;
		this.currentScale = 1;
	}

	void Update () {
		timer += Time.deltaTime;
		
		if(timer > resetTime){
			counts++;
			timer = 0;
			if(this.opponent != null)
				this.opponent.removeFromCurrentHits(this.GetComponentInChildren<HitboxScript>().gameObject);
		}
		if(counts > maxTimer/resetTime){
			Destroy(this.gameObject);
		}
		
		// The owner is the entity of the hitbox's action. If that entity has no BattleController
		// or has left the ControlBall action, the ball is removed.
		BattleController b = this.GetComponentInChildren<HitboxScript>().action.getEntity().GetComponent<BattleController>();
		if(b == null || !b.getCurrentAction().getActionName().Equals("ControlBall")){
			Destroy(this.gameObject);
			return;
		}
		
		// Speed is the owner's input times 30, divided by last frame's relative scale; e.g. a
		// doubled scale halves the speed.
		this.GetComponent<Rigidbody>().velocity = new Vector3(b.getHorizontal(),b.getVertical(),0)*30/this.currentScale;
		// Knockback opposes the ball's motion at a random 0.1 to 0.5 of its velocity, and Y gets
		// an extra upward 10.
		this.GetComponentInChildren<HitboxScript>().knockbackX = this.GetComponent<Rigidbody>().velocity.x*Random.Range(-5f,-1f)*0.1f;
		this.GetComponentInChildren<HitboxScript>().knockbackY = this.GetComponent<Rigidbody>().velocity.y*Random.Range(-5f,-1f)*0.1f+10;
		
		this.currentScale = this.transform.localScale.magnitude/this.startingScale;
	}
}
