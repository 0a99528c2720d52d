using UnityEngine;

/// <summary>
/// At init, multiplies the hitbox damage by getMult of the owner's special value and truncates to
/// int; e.g. 10 times 1.25 gives 12.
/// </summary>
public class HitboxSpecialDamage : HitboxModifier {
	public override void onInit() {
		this.hitbox.damage = (int)(this.hitbox.damage*BattleController.getMult(this.hitbox.action.getEntity().GetComponent<BattleController>().special));
	}

	public override void onUpdate() {
	}
	
	public override void onHit(GameObject other) {
	}

	public override void onHitBlock(GameObject other) {
	}

	public override void onHitProjectile(GameObject other) {
	}

	public override void cleanUp() {
	}
}
