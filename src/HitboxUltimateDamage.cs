using UnityEngine;

/// <summary>
/// At init, multiplies the hitbox damage by getMult of the owner's ultDamage value, truncating to
/// int, and sets dontChargeUlt on the hitbox.
/// </summary>
public class HitboxUltimateDamage : HitboxModifier {
	public override void onInit() {
		this.hitbox.damage = (int)(this.hitbox.damage*BattleController.getMult(this.hitbox.action.getEntity().GetComponent<BattleController>().ultDamage));
		this.hitbox.dontChargeUlt = true;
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
