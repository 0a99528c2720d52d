using UnityEngine;

/// <summary>
/// Modifier whose hooks all do nothing; a HitboxScript can still detect it by its type through
/// containsModifier.
/// </summary>
public class HitboxGrabRelease : HitboxModifier {
	public override void onInit() {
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
