/*
 * Defines one fighter's move set. Start registers the special-move input table, and each get…
 * override builds a new Action from hitboxes and modifiers that set timing, damage, movement,
 * sound and projectiles. The nested ActionModifier classes run on each update alongside an action.
 * They read its progress through isPastPercent, and for the two charge moves they pin it with
 * forceSetPercent. The prefab fields are instantiated by those modifiers, which cast
 * getController() back to this class to reach them. ultComboTarget is shared state:
 * HitboxUltimateCombination writes it on a hit, and ActionUltimateCombination clears it on init
 * and cleanup and reads it every update to decide whether to stage the combo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every get… method constructs a new Action, and the three Ultimate…Air methods delegate to
/// methods that do. Modifier state such as chargeTime, shot or the sparkle lists therefore belongs
/// to one use of a move and is never shared between uses.
/// </summary>
public class CaheWuwaController : BattleController {

	/// <summary>
	/// Template instantiated for each small sparkle by ActionGenerateProjectile and
	/// ActionHeartEffects. It must carry a CSSEffectScript and a SpriteRenderer, because both
	/// components are fetched and used without a null check.
	/// </summary>
	public GameObject effects;

	/// <summary>
	/// Projectile prefabs handed to ActionGenerateProjectile. Each needs a ProjectileScript on its
	/// root and a HitboxScript on itself or a child. A Rigidbody is optional, and only a prefab
	/// with one receives the launch velocity and a reset scale.
	/// </summary>
	public GameObject heartSlash, heartBeam, arcingHeartSlash, landingBeam, powerOfLove;

	/// <summary>
	/// Set by HitboxUltimateCombination.onHit to the object struck by Ultimate Combination's
	/// opening hitbox; null means no target yet. ActionUltimateCombination sets it to null when it
	/// starts and when it cleans up, so a target from an earlier combo never carries over.
	/// </summary>
	public GameObject ultComboTarget;

	// Use this for initialization
	new void Start () {
		// Base setup runs first. The list below then replaces commands wholesale, so anything
		// already stored in it is discarded.
		base.Start();

		commands = new List<MoveCommand>();
		// The input strings repeat the names of the overrides below, for example "LHP" with getLHP
		// and "LKHP" with getLKHP. Heart Slash therefore has two inputs, both building the same
		// heartSlash projectile. Keep both sides in step when renaming.
		commands.Add(new MoveCommand("Heart Slash", new string[]{"LHP","LKHP"},true,true,0));
		commands.Add(new MoveCommand("Heart Beam", new string[]{"LPHK"},true,true,0));
		commands.Add(new MoveCommand("Arcing Heart Slash", new string[]{"MHP"},true,true,0));
		commands.Add(new MoveCommand("Charged Rush Slash", new string[]{"MPHK"},true,true,0));
		commands.Add(new MoveCommand("Deadly Combination", new string[]{"LHK"},true,true,0));
		// Leaping Slash 1 and 2 share the input "MHK" and differ only in the two flags, which are
		// flipped between them. The same split shows in the builders: getMHK builds LeapingSlash1
		// and getMHKAir builds LeapingSlash2.
		commands.Add(new MoveCommand("Leaping Slash 1", new string[]{"MHK"},true,false,0));
		commands.Add(new MoveCommand("Leaping Slash 2", new string[]{"MHK"},false,true,0));
		// Heavy Slam and Leaping Slash Beam share "MKHP" with the same flipped flags. getMKHP
		// builds HeavySlam, and getMKHPAir builds the downward slash plus the landingBeam
		// projectile.
		commands.Add(new MoveCommand("Heavy Slam", new string[]{"MKHP"},true,false,0));
		commands.Add(new MoveCommand("Leaping Slash Beam", new string[]{"MKHP"},false,true,0));
		commands.Add(new MoveCommand("Deflect", new string[]{"HPHK"},true,true,0));
		// The last argument is 1, 2 and 3 for the three ultimates and 0 everywhere else. These
		// values match the drainUlt(1), drainUlt(2) and drainUlt(3) calls made by
		// ActionCriticalStab, ActionUltimateCombination and ActionPowerOfLove.
		commands.Add(new MoveCommand("Critical Stab", new string[]{"LHPHK","LKHPHK"},true,true,1));
		commands.Add(new MoveCommand("Ultimate Combination", new string[]{"MHPHK"},true,true,2));
		commands.Add(new MoveCommand("Power of Love", new string[]{"MKHPHK"},true,true,3));
	}
	
	// Update is called once per frame
	new void Update () {
		base.Update();
	}

	/// <summary>
	/// Normal attacks follow one pattern: a named Action, then one or more Hitbox objects tied to a
	/// body-part name such as "LeftHand", each with HitboxNormalDamage and a HitboxSounds choosing
	/// hit and block sounds. getLP and getLPAir are identical apart from the name string.
	/// </summary>
	public override Action getLP () {
		Action action = new Action(gameObject, "LP", 0.3421f, 0.6052f, 0.03f, 0.2f, 0.15f);
		action.addHitbox(new Hitbox(125,15f,0,.5f,0,1f,"LeftHand",new Vector3(16f,16f,16f),new Vector3(), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1","block1",false,1f)));
		return action;
	}
	public override Action getLPAir () {
		Action action = new Action(gameObject, "LPAir", 0.3421f, 0.6052f, 0.03f, 0.2f, 0.15f);
		action.addHitbox(new Hitbox(125,15f,0,.5f,0,1f,"LeftHand",new Vector3(16f,16f,16f),new Vector3(), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1","block1",false,1f)));
		return action;
	}
	/// <summary>
	/// A grab. ActionGrab is attached when the Action is constructed, and the first hitbox carries
	/// HitboxGrab. Only the last hitbox carries HitboxGrabRelease, so the throw-damage hitbox
	/// before it is not the one that releases the target.
	/// </summary>
	public override Action getForwardLP () {
		Action action = new Action(gameObject, "ForwardLP", 0.1975f, 0.9753f, 4.5f/30f, 22.5f/30f, 0.45f)
			.addModifier(new ActionGrab(0.3704f, "Hips", new Vector3(0,0,0.02f)));
		action.addHitbox(new Hitbox(0,0,0,0,0,0.1452f,"LeftHand",new Vector3(6f,6f,6f),new Vector3(), false).addModifier(new HitboxGrab()));
		// Both throw hitboxes use HitboxThrowDamage in place of HitboxNormalDamage, and both are
		// scaled by 1.5 from the 40×15×15 base size.
		action.addHitbox(new Hitbox(87,0f,0,0,0.371f,0.4677f,"RightHand",new Vector3(40f,15f,15f)*1.5f,new Vector3(-11f, 0,0), false).addModifier(new HitboxThrowDamage()).addModifier(new HitboxSounds("hit5","block1",false,1f)));
		action.addHitbox(new Hitbox(88,19f,20f,.3f,0.6129f,1f,"RightHand",new Vector3(40f,15f,15f)*1.5f,new Vector3(-11f, 0,0), false).addModifier(new HitboxThrowDamage()).addModifier(new HitboxGrabRelease()).addModifier(new HitboxSounds("hit5","block1",false,1f)));
		return action;
	}
	public override Action getForwardLPAir () {
		// The air grab has a single throw hitbox that both damages and releases, in place of the
		// two-step hold used on the ground.
		Action action = new Action(gameObject, "ForwardLPAir", 0.2959f, 0.6837f, 3f/30f, 22.5f/30f, 0.5f)
			.addModifier(new ActionGrab(0.3704f, "Hips", new Vector3(0,0,0.01f)));
		action.addHitbox(new Hitbox(0,0,0,0,0,15f/55.5f,"LeftHand",new Vector3(6f,6f,6f),new Vector3(), false).addModifier(new HitboxGrab()));
		action.addHitbox(new Hitbox(180,-25f,30f,.3f,0.4865f,1f,"RightHand",new Vector3(40f,15f,15f)*1.5f,new Vector3(-11f, 0,0), false).addModifier(new HitboxThrowDamage()).addModifier(new HitboxGrabRelease()).addModifier(new HitboxSounds("hit4","block1",false,1f)));
		return action;
	}
	public override Action getDownLP () {
		// getDownLP and getDownLPAir are identical apart from the name, so balance edits must be
		// made in both.
		Action action = new Action(gameObject, "DownLP", 8f/29, 17f/29, 0.15f, 0.2f, 0.08f);
		action.addHitbox(new Hitbox(110,6f,0,.4f,0,1f,"RightHand",new Vector3(16f,16f,16f),new Vector3(), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4","block1",false,1f)));
		return action;
	}
	public override Action getDownLPAir () {
		Action action = new Action(gameObject, "DownLPAir", 8f/29, 17f/29, 0.15f, 0.2f, 0.08f);
		action.addHitbox(new Hitbox(110,6f,0,.4f,0,1f,"RightHand",new Vector3(16f,16f,16f),new Vector3(), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4","block1",false,1f)));
		return action;
	}
	public override Action getMP () {
		Action action = new Action(gameObject, "MP", 7f/21, 0.4603f, 1f/20, 4f/20, 0.23f);
		action.addHitbox(new Hitbox(230,15f,5,.6f,0/12f,1f,"RightHand",new Vector3(30,12,12),new Vector3(-11, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1","block1",false,1f)));
		return action;
	}
	public override Action getMPAir () {
		// The two hitboxes share size and bone. The first takes the range arguments 0 to .5 and
		// the second .5 to 1, and the second changes the second and third values from 5 and 0 to
		// 25 and 5.
		Action action = new Action(gameObject, "MPAir", 4f/24, 14f/27, 1f/20, 4f/20, 0.23f);
		action.addHitbox(new Hitbox(100,5,0,.6f,0,.5f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2","block1",false,1f)));
		action.addHitbox(new Hitbox(100,25,5,.6f,.5f,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2","block1",false,1f)));
		return action;
	}
	public override Action getForwardMP () {
		Action action = new Action(gameObject, "ForwardMP", 12f/24, 0.6269f, 3.2f/20, 4f/20, 0.23f);
		action.addHitbox(new Hitbox(260,15f,5,.6f,0,1f,"RightHand",new Vector3(30,12,12),new Vector3(-11, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit7","block1",false,1f)));
		return action;
	}
	public override Action getForwardMPAir () {
		// The sword hitbox is enlarged by 1.5 here, unlike the ground forward medium punch.
		Action action = new Action(gameObject, "ForwardMPAir", 1f/21, 16f/21, 0.4f/20, 6f/20, 0.4f);
		action.addHitbox(new Hitbox(290,2,15,.6f,0,1f,"RightHand",new Vector3(30,12,12)*1.5f,new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit10","block1",false,1f)));
		return action;
	}
	public override Action getDownMP () {
		Action action = new Action(gameObject, "DownMP", 11f/69, 35f/69, 0.02f, 6f/20, 0.2f);
		action.addHitbox(new Hitbox(240,5,0,.25f,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit3","block1",false,1f)));
		return action;
	}
	/// <summary>
	/// ActionRotateSword turns the sword toward Euler (90, 0, 0) from 0 to 8/20 of the action and
	/// holds it until 26/40. It then eases back to its original local rotation until 20f/20, which
	/// is 1.
	/// </summary>
	public override Action getDownMPAir () {
		Action action = new Action(gameObject, "DownMPAir", 8f/20, 26f/40, 1f/20, 10f/20, 0.4f);
		action.addHitbox(new Hitbox(270,0f,-20,.7f,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		action.addModifier(new ActionRotateSword(new Vector3(90f,0,0),0,8f/20,26f/40,20f/20));
		return action;
	}
	public override Action getHP () {
		// Same sword-rotation timing as getDownMPAir, but turned the other way, to -90 about X.
		Action action = new Action(gameObject, "HP", 10f/30, 22f/40, 6f/20, 10f/20, 0.4f);
		action.addHitbox(new Hitbox(330,0,30f,1,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		action.addModifier(new ActionRotateSword(new Vector3(-90f,0,0),0,8f/20,26f/40,20f/20));
		return action;
	}
	public override Action getHPAir () {
		// Identical to getHP apart from the added ActionMovement with a zero vector.
		Action action = new Action(gameObject, "HPAir", 10f/30, 22f/40, 6f/20, 10f/20, 0.4f);
		action.addHitbox(new Hitbox(330,0,30f,1,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		action.addModifier(new ActionRotateSword(new Vector3(-90f,0,0),0,8f/20,26f/40,20f/20));
		action.addModifier(new ActionMovement(new Vector2(0,0),true,false,false));
		return action;
	}
	public override Action getForwardHP () {
		// ActionMovement pushes (25, 0) between 3/21 and 12/20. canPhysicalClash is set only on
		// moves with a forward push: ForwardHP, ForwardMK, ForwardHK, ForwardHKAir and Charged
		// Rush Slash.
		Action action = new Action(gameObject, "ForwardHP", 3/21f, 18/21f, 4/20f, 8/20f, 0.4f);
		action.addHitbox(new Hitbox(310,-15f,10f,0.8f,0,1f,"RightArm",new Vector3(20f,20f,20f),new Vector3(), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		action.addModifier(new ActionMovement(new Vector2(25f,0f),false,false,true,3/21f,12/20f));
		action.canPhysicalClash = true;
		return action;
	}
	public override Action getForwardHPAir () {
		Action action = new Action(gameObject, "ForwardHPAir", 16/36f, 16/27f, 8/20f, 6/20f, 0.5f);
		action.addHitbox(new Hitbox(370,5,-25f,1.25f,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		return action;
	}
	public override Action getDownHP () {
		Action action = new Action(gameObject, "DownHP", 11f/43, 19f/43, 8f/20, 4f/20, 0.4f);
		action.addHitbox(new Hitbox(360,15f,5f,1f,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		return action;
	}
	public override Action getDownHPAir () {
		Action action = new Action(gameObject, "DownHPAir", 8f/40, 32f/40, 5f/20, 6f/20, 0.25f);
		// The sword hitbox is scaled by 1.5, and an upward ActionMovement of (0, 6) is added.
		action.addHitbox(new Hitbox(320,20f,0,.7f,0,1f,"RightHand",new Vector3(30f,12f,12f)*1.5f,new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit9","block1",false,1f)));
		action.addModifier(new ActionMovement(new Vector2(0,6f),true,false,true));
		return action;
	}
	public override Action getLK () {
		Action action = new Action(gameObject, "LK", 10/30f, 26/45f, 0.03f, 4/20f, 0.15f);
		// Kicks bind to "RightLeg" or "LeftLeg" with a tall 16×30×16 box offset by (0, 0.01). The
		// sword-based moves use a 30×12×12 box shifted -11 on x.
		action.addHitbox(new Hitbox(110,17f,0,.5f,0,1f,"RightLeg",new Vector3(16f,30,16f),new Vector3(0,0.01f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1","block1",false,1f)));
		return action;
	}
	public override Action getLKAir () {
		Action action = new Action(gameObject, "LKAir", 21/39f, 24/39f, 0.03f, 6/20f, 0.1f);
		action.addHitbox(new Hitbox(100,11f,0,.25f,0,1f,"LeftLeg",new Vector3(16f,30f,16f),new Vector3(0,0.01f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1","block1",false,1f)));
		return action;
	}
	public override Action getForwardLK () {
		Action action = new Action(gameObject, "ForwardLK", 7/19f, 12/19f, 1/20f, 4/20f, 0.2f);
		action.addHitbox(new Hitbox(150,10f,5f,.5f,0,1f,"RightHand",new Vector3(30,12,12),new Vector3(-11, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2","block1",false,1f)));
		return action;
	}
	public override Action getForwardLKAir () {
		Action action = new Action(gameObject, "ForwardLKAir", 21f/64, 30f/64, 0.06f, 4/20f, 0.2f);
		action.addHitbox(new Hitbox(160,5f,7f,.5f,0,1f,"RightHand",new Vector3(30,12,12),new Vector3(-11, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit5","block1",false,1f)));
		return action;
	}
	public override Action getDownLK () {
		Action action = new Action(gameObject, "DownLK", 21/64f, 30/64f, 0.03f, 4/20f, 0.3f);
		action.addHitbox(new Hitbox(150,7f,15f,.5f,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit3","block1",false,1f)));
		return action;
	}
	public override Action getDownLKAir () {
		Action action = new Action(gameObject, "DownLKAir", 10f/60, 0.3518f, 1f/20, 2f/20, 0.23f);
		action.addHitbox(new Hitbox(140,5f,0,.27f,0,1f,"RightHand",new Vector3(30,12,12),new Vector3(-11, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2","block1",false,1f)));
		return action;
	}
	public override Action getMK () {
		Action action = new Action(gameObject, "MK", 8/38f, 30/38f, 2/20f, 0.17f, 0.2f);
		action.addHitbox(new Hitbox(210,30f,15f,.45f,0,1f,"RightLeg",new Vector3(16,16,16),new Vector3(), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4","block1",false,1f)));
		return action;
	}
	public override Action getMKAir () {
		Action action = new Action(gameObject, "MKAir", 8/38f, 30/38f, 2/20f, 0.17f, 0.2f);
		action.addHitbox(new Hitbox(210,30f,15f,.45f,0,1f,"RightLeg",new Vector3(16,16,16),new Vector3(), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4","block1",false,1f)));
		return action;
	}
	public override Action getForwardMK () {
		Action action = new Action(gameObject, "ForwardMK", 11/27f, 15.5f/27f, 2/20f, 6/20f, 0.35f);
		action.addHitbox(new Hitbox(240,30f,30f,.45f,0,1f,"RightHand",new Vector3(30,12,12),new Vector3(-11, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1","block1",false,1f)));
		action.addModifier(new ActionMovement(new Vector2(20f,10f),true,false,true));
		action.canPhysicalClash = true;
		return action;
	}
	public override Action getForwardMKAir () {
		Action action = new Action(gameObject, "ForwardMKAir", 14f/38, 21f/38, 3/20f, 6/20f, 0.3f);
		action.addHitbox(new Hitbox(260,0f,20,.3f,0,1f,"RightHand",new Vector3(30,12,12),new Vector3(-11, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		return action;
	}
	public override Action getDownMK () {
		Action action = new Action(gameObject, "DownMK", 11/29f, 0.5345f, 3f/20f, 7f/20f, 0.3f);
		action.addHitbox(new Hitbox(270,30f,0,.25f,0,1f,"RightLeg",new Vector3(16,30,16),new Vector3(0,0.01f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		return action;
	}
	public override Action getDownMKAir () {
		// Three hitboxes take the separate, non-overlapping ranges 0–3/11, 12/27.5–19/27.5 and
		// 8/11–1. Only the last has non-zero second and third values (20 and 10).
		Action action = new Action(gameObject, "DownMKAir", 0.1522f, 0.75f, 2/20f, 6/20f, 0.2f);
		action.addHitbox(new Hitbox(67,5,0,.3f,0,3/11f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4","block1",false,1f)));
		action.addHitbox(new Hitbox(67,5,0,.3f,12/27.5f,19/27.5f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4","block1",false,1f)));
		action.addHitbox(new Hitbox(67,20,10,.3f,8/11f,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4","block1",false,1f)));
		return action;
	}
	public override Action getHK () {
		// Three hitboxes take the ranges 0–4/37, 0.5766–0.6306 and 0.9009–1. The middle one is
		// scaled by 1.5 and the last by 1.2, and only the last has non-zero second and third
		// values.
		Action action = new Action(gameObject, "HK", 0.1076f, 0.8101f, 9f/30f, 30f/30f, 0.3f);
		action.addHitbox(new Hitbox(100,0,0,1f,0,4f/37f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2","block1",false,1f)));
		action.addHitbox(new Hitbox(100,0,0,1f,0.5766f,0.6306f,"RightHand",new Vector3(30f,12f,12f)*1.5f,new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2","block1",false,1f)));
		action.addHitbox(new Hitbox(100,15f,30f,1f,0.9009f,1f,"RightHand",new Vector3(30f,12f,12f)*1.2f,new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2","block1",false,1f)));
		return action;
	}
	public override Action getHKAir () {
		Action action = new Action(gameObject, "HKAir", 16/45f, 23/45f, 9f/30f, 9f/30f, 0.3f);
		action.addHitbox(new Hitbox(330,10f,30f,1,0,1f,"RightLeg",new Vector3(16,30f,16),new Vector3(0f,0.01f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit6","block1",false,1f)));
		return action;
	}
	public override Action getForwardHK () {
		Action action = new Action(gameObject, "ForwardHK", 7f/20f, 9f/20f, 8/20f, 10/20f, 0.3f);
		action.addHitbox(new Hitbox(350,30f,5f,1,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit6","block1",false,1f)));
		action.addModifier(new ActionMovement(new Vector2(25f,0f),false,false,true,7f/20f,8/20f));
		action.canPhysicalClash = true;
		return action;
	}
	public override Action getForwardHKAir () {
		Action action = new Action(gameObject, "ForwardHKAir", 2/20f, 18/20f, 4/20f, 6/20f, 0.4f);
		action.addHitbox(new Hitbox(330,-20f,10,1,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit6","block1",false,1f)));
		action.addModifier(new ActionMovement(new Vector2(15f,0f),false,false,true,2/20f,18/20f));
		action.canPhysicalClash = true;
		return action;
	}
	public override Action getDownHK () {
		Action action = new Action(gameObject, "DownHK", 13f/35, 39f/70, 10f/20, 6f/20, 0.4f);
		action.addHitbox(new Hitbox(390,20f,5f,1,0,1f,"RightLeg",new Vector3(16,30f,16),new Vector3(0,0.01f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		return action;
	}
	public override Action getDownHKAir () {
		Action action = new Action(gameObject, "DownHKAir", 11/29f, 0.5f, 4f/20f, 4f/20f, 0.4f);
		action.addHitbox(new Hitbox(340,10f,-10f,1,0,1f,"RightHand",new Vector3(30,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		return action;
	}
	//Special attacks
	public override Action getLHP () {
		// Projectile specials use one fraction, here 0.4426, for ActionUseEnergy,
		// ActionGenerateProjectile and the shoot sound, while the charge sound starts at 0. Change
		// these values together so the cost, the launch and the sound stay on the same moment.
		Action action = new Action(gameObject, "HeartSlash", 0.4426f, 0.4426f, 8f/20, 0, 0.5f);
		action.addModifier(new ActionUseEnergy(300,0.4426f));
		action.addModifier(new ActionGenerateProjectile(heartSlash,0.4426f,new Vector2(12f,0f),new Vector2(2f,2.5f),"hit13"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot1",0.4426f,true,true,0.75f));
		return action;
	}
	public override Action getLHPAir () {
		// An exact copy of getLHP; every edit must be mirrored here.
		Action action = new Action(gameObject, "HeartSlash", 0.4426f, 0.4426f, 8f/20, 0, 0.5f);
		action.addModifier(new ActionUseEnergy(300,0.4426f));
		action.addModifier(new ActionGenerateProjectile(heartSlash,0.4426f,new Vector2(12f,0f),new Vector2(2f,2.5f),"hit13"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot1",0.4426f,true,true,0.75f));
		return action;
	}
	public override Action getLPHK () {
		// Heart Beam costs 600 rather than 300. It launches at 20 units per second, against Heart
		// Slash's 12, from a larger (2.5, 3) offset.
		Action action = new Action(gameObject, "HeartBeam", 9f/30f, 9f/30f, 8/20f, 0, 0.5f);
		action.addModifier(new ActionUseEnergy(600,9f/30f));
		action.addModifier(new ActionGenerateProjectile(heartBeam,9f/30f,new Vector2(20f,0f),new Vector2(2.5f,3f),"hit11"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot1",9/30f,true,true,0.75f));
		return action;
	}
	public override Action getLPHKAir () {
		Action action = new Action(gameObject, "HeartBeam", 9f/30f, 9f/30f, 8/20f, 0, 0.5f);
		action.addModifier(new ActionUseEnergy(600,9f/30f));
		action.addModifier(new ActionGenerateProjectile(heartBeam,9f/30f,new Vector2(20f,0f),new Vector2(2.5f,3f),"hit11"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot1",9/30f,true,true,0.75f));
		return action;
	}
	public override Action getMHP () {
		Action action = new Action(gameObject, "ArcingHeartSlash", 18f/32, 18f/32, 10f/20, 0, 0.6f);
		action.addModifier(new ActionUseEnergy(700,18f/32));
		// The ground version launches the projectile with an upward y of 2.
		action.addModifier(new ActionGenerateProjectile(arcingHeartSlash,18f/32,new Vector2(8f,2f),new Vector2(2f,2.5f),"hit13"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot1",18/32f,true,true,0.75f));
		return action;
	}
	public override Action getMHPAir () {
		Action action = new Action(gameObject, "ArcingHeartSlash", 18f/32, 18f/32, 10f/20, 0, 0.6f);
		action.addModifier(new ActionUseEnergy(700,18f/32));
		// The air version aims the same projectile slightly downward (y -1); everything else
		// matches getMHP.
		action.addModifier(new ActionGenerateProjectile(arcingHeartSlash,18f/32,new Vector2(8f,-1f),new Vector2(2f,2.5f),"hit13"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot1",18/32f,true,true,0.75f));
		return action;
	}
	public override Action getMPHK () {
		// ActionChargedRushSlash holds this action at 9/20 while charging and sets the dash
		// velocity on release. "MedPunch" and "HeavyKick" are the axis names it polls, each
		// extended with the controller's suffix.
		Action action = new Action(gameObject, "ChargedRushSlash", 10f/20, 0.61f, 20/20f, 6f/20, 0.4f);
		action.addHitbox(new Hitbox(370,30f,10f,1,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit10","block1",false,1f)));
		action.addModifier(new ActionChargedRushSlash("MedPunch","HeavyKick"));
		action.canPhysicalClash = true;
		return action;
	}
	public override Action getMPHKAir () {
		// An exact copy of getMPHK.
		Action action = new Action(gameObject, "ChargedRushSlash", 10f/20, 0.61f, 20/20f, 6f/20, 0.4f);
		action.addHitbox(new Hitbox(370,30f,10f,1,0,1f,"RightHand",new Vector3(30f,12f,12f),new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit10","block1",false,1f)));
		action.addModifier(new ActionChargedRushSlash("MedPunch","HeavyKick"));
		action.canPhysicalClash = true;
		return action;
	}
	public override Action getLHK () {
		// Deadly Combination reuses getForwardLP's grab layout: the same ActionGrab, hitbox ranges
		// and sizes. It adds HitboxSpecialDamage to both throw hitboxes.
		Action action = new Action(gameObject, "DeadlyCombination", 0.1975f, 0.9753f, 5f/20f, 15f/20f, 0.4f)
			.addModifier(new ActionGrab(0.3704f, "Hips", new Vector3(0,0,0.02f)));
		action.addHitbox(new Hitbox(0,0,0,0,0,0.1452f,"LeftHand",new Vector3(6f,6f,6f),new Vector3(), false).addModifier(new HitboxGrab()));
		action.addHitbox(new Hitbox(261,0,0,0,0.371f,0.4677f,"RightHand",new Vector3(40f,15f,15f)*1.5f,new Vector3(-11f,0,0), false)
			.addModifier(new HitboxThrowDamage()).addModifier(new HitboxSpecialDamage()).addModifier(new HitboxSounds("hit6","block1",false,1f)));
		action.addHitbox(new Hitbox(264,40f,20f,0.6f,0.6129f,1f,"RightHand",new Vector3(40f,15f,15f)*1.5f,new Vector3(-11f,0,0), false)
			.addModifier(new HitboxThrowDamage()).addModifier(new HitboxSpecialDamage()).addModifier(new HitboxGrabRelease()).addModifier(new HitboxSounds("hit6","block1",false,1f)));
		// Two ActionUseEnergy steps of 300, at 0.486 and 0.6742, each paired with a charge sound
		// at the same fraction, for 600 in all.
		action.addModifier(new ActionUseEnergy(300,0.486f));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0.486f,true,true,0.6f));
		action.addModifier(new ActionUseEnergy(300,0.6742f));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0.6742f,true,true,0.6f));
		// Sparkles run from the first energy step until 0.9753, the same value as the Action's
		// second argument.
		action.addModifier(new ActionHeartEffects(0.486f,0.9753f));
		return action;
	}
	public override Action getLHKAir () {
		// Identical to getLHK; edits must be mirrored here.
		Action action = new Action(gameObject, "DeadlyCombination", 0.1975f, 0.9753f, 5f/20f, 15f/20f, 0.4f)
			.addModifier(new ActionGrab(0.3704f, "Hips", new Vector3(0,0,0.02f)));
		action.addHitbox(new Hitbox(0,0,0,0,0,0.1452f,"LeftHand",new Vector3(6f,6f,6f),new Vector3(), false).addModifier(new HitboxGrab()));
		action.addHitbox(new Hitbox(261,0,0,0,0.371f,0.4677f,"RightHand",new Vector3(40f,15f,15f)*1.5f,new Vector3(-11f,0,0), false)
		                 		.addModifier(new HitboxThrowDamage()).addModifier(new HitboxSpecialDamage()).addModifier(new HitboxSounds("hit6","block1",false,1f)));
		action.addHitbox(new Hitbox(264,40f,20f,0.6f,0.6129f,1f,"RightHand",new Vector3(40f,15f,15f)*1.5f,new Vector3(-11f,0,0), false)
		                 		.addModifier(new HitboxThrowDamage()).addModifier(new HitboxSpecialDamage()).addModifier(new HitboxGrabRelease()).addModifier(new HitboxSounds("hit6","block1",false,1f)));
		action.addModifier(new ActionUseEnergy(300,0.486f));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0.486f,true,true,0.6f));
		action.addModifier(new ActionUseEnergy(300,0.6742f));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0.6742f,true,true,0.6f));
		action.addModifier(new ActionHeartEffects(0.486f,0.9753f));
		return action;
	}
	public override Action getLKHP () {
		// Heart Slash 2 fires the same heartSlash projectile as Heart Slash, but at 0.55 instead
		// of 0.4426, with a longer third Action argument (12f/20).
		Action action = new Action(gameObject, "HeartSlash2", 0.55f, 0.55f, 12f/20, 0, 0.4f);
		action.addModifier(new ActionUseEnergy(300,0.55f));
		action.addModifier(new ActionGenerateProjectile(heartSlash,0.55f,new Vector2(12f,0f),new Vector2(2f,2.5f),"hit13"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot1",0.55f,true,true,0.75f));
		return action;
	}
	public override Action getLKHPAir () {
		Action action = new Action(gameObject, "HeartSlash2", 0.55f, 0.55f, 12f/20, 0, 0.4f);
		action.addModifier(new ActionUseEnergy(300,0.55f));
		action.addModifier(new ActionGenerateProjectile(heartSlash,0.55f,new Vector2(12f,0f),new Vector2(2f,2.5f),"hit13"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot1",0.55f,true,true,0.75f));
		return action;
	}
	public override Action getMHK () {
		Action action = new Action(gameObject, "LeapingSlash1", 11f/23, 18f/23, 5f/20, 6f/20, 0.15f);
		action.addHitbox(new Hitbox(270,1f,25f,1,0,1f,"RightHand",new Vector3(30,12,12),new Vector3(-11f,0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		// An upward push of (0, 30) from 11/23 to the end of the action.
		action.addModifier(new ActionMovement(new Vector2(0f,30f),true,false,true,11f/23,23f/23));
		return action;
	}
	public override Action getMHKAir () {
		Action action = new Action(gameObject, "LeapingSlash2", 3f/23, 6.5f/23, 3/20f, 6/20f, 0.25f);
		action.addHitbox(new Hitbox(280,1f,-45f,1,0,1f,"RightHand",new Vector3(30,12,12)*1.5f,new Vector3(-11f,0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		// A strong downward push of (0, -60) from 3/23 to the end of the action.
		action.addModifier(new ActionMovement(new Vector2(0f,-60f),true,false,true,3f/23,23f/23));
		return action;
	}
	public override Action getMKHP () {
		// 2*20/20f evaluates to 2.
		Action action = new Action(gameObject, "HeavySlam", 8/18f, 10/18f, 2*20/20f, 3/20f, 0.4f);
		// This hitbox's damage field is overwritten by ActionHeavySlam when charging ends (2000 ×
		// charge), so 1000 is not the value the slam keeps after release.
		action.addHitbox(new Hitbox(1000,50f,-25f,.5f,0,1f,"RightHand",new Vector3(30,12,12)*1.5f,new Vector3(-11f, 0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit15","block1",false,1f)));
		action.addModifier(new ActionHeavySlam("MedKick","HeavyPunch"));
		return action;
	}
	public override Action getMKHPAir () {
		// The same downward slash as getMHKAir, with the same name, hitbox and push. On top of it
		// come a 400-energy landingBeam projectile fired at 8/20 at 18 units per second and the
		// matching sounds.
		Action action = new Action(gameObject, "LeapingSlash2", 3f/23, 6.5f/23, 3/20f, 6/20f, 0.25f);
		action.addHitbox(new Hitbox(280,1f,-45f,1,0,1f,"RightHand",new Vector3(30,12,12)*1.5f,new Vector3(-11f,0,0), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8","block1",false,1f)));
		action.addModifier(new ActionMovement(new Vector2(0f,-60f),true,false,true,3f/23,23f/23));
		action.addModifier(new ActionUseEnergy(400,8/20f));
		action.addModifier(new ActionGenerateProjectile(landingBeam,8/20f,new Vector2(18f,0f),new Vector2(2f,2.5f),"hit12"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot1",8/20f,true,true,0.75f));
		return action;
	}
	public override Action getHPHK () {
		// One hitbox at twice the usual sword size, carrying only HitboxDeflect and no damage or
		// sound modifier. getHPHKAir is an exact copy.
		Action action = new Action(gameObject, "Deflect", 0.4559f, 0.5147f, 3/20f, 10/20f, 0.6f);
		action.addHitbox(new Hitbox(0,0,0,0,0,1f,"RightHand",new Vector3(30f,12f,12f)*2,new Vector3(-11f, 0,0), false).addModifier(new HitboxDeflect(true,1f)));
		return action;
	}
	public override Action getHPHKAir () {
		Action action = new Action(gameObject, "Deflect", 0.4559f, 0.5147f, 3/20f, 10/20f, 0.6f);
		action.addHitbox(new Hitbox(0,0,0,0,0,1f,"RightHand",new Vector3(30f,12f,12f)*2,new Vector3(-11f, 0,0), false).addModifier(new HitboxDeflect(true,1f)));
		return action;
	}
	public override Action getUltimate1 () {
		// A single HitboxUltimateDamage hitbox scaled by 2.75. ActionCriticalStab drains ultimate
		// level 1 and holds the camera while the action runs.
		Action action = new Action(gameObject, "CriticalStab", 10/20f, 0.537f, 12/20f, 6.6f/20f, 0.5f);
		action.addHitbox(new Hitbox(3000,25f,30f,1,0,1f,"RightHand",new Vector3(30f,12f,12f) * 2.75f,new Vector3(-11f, 0,0), false).addModifier(new HitboxUltimateDamage()).addModifier(new HitboxSounds("hit12","block1",false,1f)));
		action.addModifier(new ActionCriticalStab());
		return action;
	}
	public override Action getUltimate1Air () {
		// The air version shares the ground action entirely.
		return getUltimate1 ();
	}
	public override Action getUltimate2 () {
		Action action = new Action(gameObject, "UltimateCombination", 0.1761f, 0.8409f, 6f/20f, 20/20f, 0.6f);
		// Only this first hitbox carries HitboxUltimateCombination, so only it can set
		// ultComboTarget. The later hitboxes deal damage without changing the target.
		action.addHitbox(new Hitbox(1000,0,0,2,0,0.0769f,"RightHand",new Vector3(30f,12f,12f)*3,new Vector3(-11f, 0,0), false).addModifier(new HitboxUltimateCombination()).addModifier(new HitboxUltimateDamage()).addModifier(new HitboxSounds("hit14","block1",false,1f)));
		action.addHitbox(new Hitbox(1000,0,0,2,0.4701f,0.5987f,"RightHand",new Vector3(30f,12f,12f)*2.5f,new Vector3(-11f, 0,0), false).addModifier(new HitboxUltimateDamage()).addModifier(new HitboxSounds("hit14","block1",false,1f)));
		action.addHitbox(new Hitbox(1000,0,0,2,0.6068f,0.7009f,"RightHand",new Vector3(30f,12f,12f)*2.5f,new Vector3(-11f, 0,0), false).addModifier(new HitboxUltimateDamage()).addModifier(new HitboxSounds("hit14","block1",false,1f)));
		action.addHitbox(new Hitbox(1000,0,0,2,0.8034f,0.8974f,"RightLeg",new Vector3(16,16,16)*2.5f,new Vector3(), false).addModifier(new HitboxUltimateDamage()).addModifier(new HitboxSounds("hit12","block1",false,1f)));
		action.addHitbox(new Hitbox(2000,10,-40,1,12/13f,1f,"RightHand",new Vector3(30f,12f,12f)*3,new Vector3(-11f, 0,0), false).addModifier(new HitboxUltimateDamage()).addModifier(new HitboxSounds("hit14","block1",false,1f)));
		// The three charge sounds at 0.4886, 0.5795 and 0.7898 and the heart sparkles from 0.3977
		// to 0.7898 all end by 0.7898. That is the point after which ActionUltimateCombination
		// stops pinning both fighters.
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0.4886f,true,true,0.75f));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0.5795f,true,true,0.75f));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0.7898f,true,true,0.75f));
		action.addModifier(new ActionHeartEffects(0.3977f,0.7898f));
		action.addModifier(new ActionUltimateCombination());
		return action;
	}
	public override Action getUltimate2Air () {
		return getUltimate2 ();
	}
	public override Action getUltimate3 () {
		// Power of Love spawns a projectile with zero velocity at offset (2, 2.5) at 11/20. Unlike
		// the other projectile moves it has no ActionUseEnergy; ActionPowerOfLove drains ultimate
		// level 3 instead.
		Action action = new Action(gameObject, "PowerOfLove", 11/20f, 11/20f, 20/20f, 0, 0.6f);
		action.addModifier(new ActionGenerateProjectile(powerOfLove,11/20f,new Vector2(0f,0f),new Vector2(2f,2.5f),"hit13"));
		action.addModifier(new ActionPlaySound("CaheWuwa/charge1",0,true,true,0.5f));
		action.addModifier(new ActionPlaySound("CaheWuwa/shoot2",11/20f,true,true,0.8f));
		action.addModifier(new ActionPowerOfLove());
		return action;
	}
	public override Action getUltimate3Air () {
		return getUltimate3 ();
	}
	
	//Less-common Action Modifiers
	
	/** Rotate the sword in a completely different way during the move */
	private class ActionRotateSword : ActionModifier {
		
		/// <summary>
		/// Target Euler angles used for the swing-out and hold phases.
		/// </summary>
		Vector3 direction;
		/// <summary>
		/// Progress fractions that bound the turn toward direction.
		/// </summary>
		float start1,end1;
		/// <summary>
		/// Progress fractions that bound the return toward originalRot.
		/// </summary>
		float start2,end2;
		/// <summary>
		/// The sword's local rotation captured in onInit; it is restored after end2 and in cleanUp.
		/// </summary>
		Quaternion originalRot;
		GameObject sword;
		
		public ActionRotateSword(Vector3 direction, float start1, float end1, float start2, float end2){
			this.direction = direction;
			this.start1 = start1;
			this.end1 = end1;
			this.start2 = start2;
			this.end2 = end2;
		}
		
		/// <summary>
		/// Breadth-first search from the entity through its transform children for the first object
		/// whose lower-cased name is "sword", so a shallower match wins over a deeper one. If there
		/// is no match, the loop ends with sword holding the last object visited, and the rotation
		/// is captured from and later applied to that object.
		/// </summary>
		public override void onInit(){
			Queue q = new Queue();
			q.Enqueue (action.getEntity());
			while(q.Count > 0){
				sword = (GameObject)q.Dequeue();
				if(sword.name.ToLower().Equals("sword")){
					break;
				}
				foreach(Transform child in sword.transform){
					q.Enqueue(child.gameObject);
				}
			}
			originalRot = sword.transform.localRotation;
		}

		/// <summary>
		/// The branches are tested in order, so each update falls in one phase. The turn runs from
		/// start1 to end1, the hold from end1 to start2, the eased return from start2 to end2, and
		/// a snap back to originalRot comes after end2. Before start1 nothing happens. This split
		/// holds only when start1 ≤ end1 ≤ start2 ≤ end2, because the third branch tests start1 and
		/// relies on the earlier branches to take the earlier ranges.
		/// </summary>
		public override bool onUpdate(){
			if (action.isPastPercent(start1) && !action.isPastPercent(end1)) {
				// Each update applies a partial rotation built from dif's Euler angles, scaled by
				// frame time, phase length and action speed. The step size therefore depends on
				// frame time and is not a fixed jump.
				Quaternion dif =  Quaternion.Inverse(Quaternion.Euler (direction)) * sword.transform.rotation;
				sword.transform.rotation = sword.transform.rotation * Quaternion.Euler (dif.eulerAngles * Time.deltaTime * (end1 - start1) * action.getSpeed());
			}else if(action.isPastPercent(end1) && !action.isPastPercent(start2)){
				// The held rotation is set in world space, so it ignores how the sword's parent is
				// currently turned.
				sword.transform.rotation = Quaternion.Euler(direction);
			}else if(action.isPastPercent(start1) && !action.isPastPercent(end2)){
				// The return phase works in local space against originalRot, easing back relative
				// to the sword's parent.
				Quaternion dif = Quaternion.Inverse (sword.transform.localRotation) * originalRot;
				sword.transform.localRotation = sword.transform.localRotation * Quaternion.Euler (dif.eulerAngles * Time.deltaTime * (end2-start2) * action.getSpeed());
			}else if(action.isPastPercent(end2)){
				sword.transform.localRotation = originalRot;
			}
			return false;
		}
		
		public override bool shouldFinish(){
			return true;
		}
		
		/// <summary>
		/// Restores the captured local rotation whatever phase the action stopped in, so an
		/// interrupted move does not leave the sword turned.
		/// </summary>
		public override void cleanUp(){
			sword.transform.localRotation = originalRot;
		}
	}
	
	/** Generate a projectile, launching it forward */
	private class ActionGenerateProjectile : ActionModifier {
		
		/// <summary>
		/// Parallel lists: effectTimes[i] is the age in seconds of effects[i]. Items must be added
		/// to and removed from both together.
		/// </summary>
		List<GameObject> effects;
		List<float> effectTimes;
		
		GameObject sword;
		/// <summary>
		/// A prefab to instantiate, not a live object.
		/// </summary>
		GameObject projectile;
		/// <summary>
		/// The progress fraction at which the projectile launches.
		/// </summary>
		float shootTime;
		/// <summary>
		/// Set once the projectile spawns, so each instance of this modifier fires at most one.
		/// </summary>
		bool shot;
		/// <summary>
		/// Velocity and offset are given for a right-facing character; x is mirrored when
		/// getDirection() is false.
		/// </summary>
		Vector2 velocity;
		Vector2 offset;
		/// <summary>
		/// The sound name given to the projectile's only HitboxSounds modifier.
		/// </summary>
		string hitSound;
		
		public ActionGenerateProjectile(GameObject projectile, float shootTime, Vector2 velocity, Vector2 offset, string hitSound){
			this.projectile = projectile;
			this.shootTime = shootTime;
			this.velocity = velocity;
			this.offset = offset;
			this.hitSound = hitSound;
		}
		
		/// <summary>
		/// The same sword search as ActionRotateSword. It also starts shot as false with empty
		/// sparkle lists.
		/// </summary>
		public override void onInit(){
			Queue q = new Queue();
			q.Enqueue (action.getEntity());
			while(q.Count > 0){
				sword = (GameObject)q.Dequeue();
				if(sword.name.ToLower().Equals("sword")){
					break;
				}
				foreach(Transform child in sword.transform){
					q.Enqueue(child.gameObject);
				}
			}
			shot = false;
			effects = new List<GameObject>();
			effectTimes = new List<float> ();
		}

		/// <summary>
		/// Until the shot, each update may spawn an orange sparkle (sprite 11, scale 0.2) at a
		/// random point offset by 0 to 1 unit along each of the sword's forward, right and up axes.
		/// After the shot no new sparkles spawn, but existing ones still age out below.
		/// </summary>
		public override bool onUpdate(){
			if (!shot) {
				if (UnityEngine.Random.Range (0f, 60f) < 60) {
					// The cast requires the owning controller to be a CaheWuwaController, since
					// the effects template comes from that field.
					GameObject effect = (GameObject)GameObject.Instantiate (((CaheWuwaController)getController ()).effects);
					effect.transform.localScale = Vector3.one * 0.2f;
					effect.transform.position = sword.transform.position + sword.transform.forward * UnityEngine.Random.Range(0f,1f) + sword.transform.right * UnityEngine.Random.Range (0f, 1f) + sword.transform.up * UnityEngine.Random.Range (0f, 1f);
					effect.transform.rotation = Quaternion.identity;
					effect.GetComponent<CSSEffectScript> ().chosenSprite = 11;
					effect.GetComponent<SpriteRenderer> ().color = new Color (1f, 0.58f, 0f);
					effects.Add (effect);
					effectTimes.Add (0f);
				}
				if (action.isPastPercent (shootTime)) {
					shot = true;
					GameObject proj = (GameObject)GameObject.Instantiate (projectile);
					// Converting the Vector2 gives z = 0. Facing left negates x, so Heart Slash's
					// (12, 0) becomes (-12, 0).
					Vector3 vel = velocity;
					if (!getController ().getDirection ()) {
						vel.x *= -1;
					}
					// Scale is reset to one and velocity applied only when the prefab has a
					// Rigidbody. Without one, the prefab's own scale is kept and no velocity is
					// given.
					if (proj.GetComponent<Rigidbody> () != null) {
						proj.GetComponent<Rigidbody> ().velocity = vel;
						proj.transform.localScale = Vector3.one;
					}
					if (!getController ().getDirection ()) {
						// Facing left also turns the projectile 180° about Y, so its orientation
						// follows the mirrored x.
						proj.transform.rotation = Quaternion.Euler (0, 180, 0);
					}
					// The offset is added to the entity's position with x mirrored by facing. An
					// offset of (2, 2.5) spawns 2 units ahead and 2.5 up, at the entity's own z.
					proj.transform.position = action.getEntity ().transform.position + new Vector3 (getController ().getDirection () ? offset.x : -offset.x, offset.y, 0);
					proj.GetComponent<ProjectileScript> ().playerNum = getController ().playerNum;
					// Scales the spawned copy's hitbox damage by getMult(special) and truncates
					// the result to an int. For example, 100 × 1.25 gives 125 and 100 × 1.333
					// gives 133. Instantiate made a copy, so the prefab asset keeps its value.
					proj.GetComponentInChildren<HitboxScript> ().damage = (int)(getMult (getController ().special) * proj.GetComponentInChildren<HitboxScript> ().damage);
					proj.GetComponentInChildren<HitboxScript> ().playerNum = getController ().playerNum;
					proj.GetComponentInChildren<HitboxScript> ().action = action;
					// setModifiers receives a new list holding a single HitboxSounds with this
					// move's hit sound and "block1".
					List<HitboxModifier> mods = new List<HitboxModifier> ();
					mods.Add (new HitboxSounds (hitSound, "block1", false, 1f));
					proj.GetComponentInChildren<HitboxScript> ().setModifiers (mods);
				}
			}
			// Ages every sparkle by the frame time and destroys it once its age exceeds 0.1 s,
			// which is about the seventh update at 60 per second. The i-- after RemoveAt re-checks
			// the element that shifted into slot i, which the loop would otherwise skip.
			for(int i =0; i < effects.Count; i++){
				effectTimes[i] += Time.deltaTime;
				if(effectTimes[i] > 0.1f){
					Destroy(effects[i]);
					effects.RemoveAt(i);
					effectTimes.RemoveAt(i);
					i--;
				}
			}
			return false;
		}
		
		public override bool shouldFinish(){
			return true;
		}
		
		/// <summary>
		/// Destroys any sparkles still alive when the action ends or is interrupted, then replaces
		/// both lists.
		/// </summary>
		public override void cleanUp(){
			foreach(GameObject effect in effects){
				GameObject.Destroy(effect);
			}
			effects = new List<GameObject>();
			effectTimes = new List<float>();
		}
	}

	/** Acts as a charge attack, which slows down and charges until either the time runs out or the user releases buttons */
	private class ActionChargedRushSlash : ActionModifier {
		
		/// <summary>
		/// Axis names with the controller's suffix appended. They are built in onInit because the
		/// suffix comes from the controller.
		/// </summary>
		string b1, b2;
		string button1, button2;
		/// <summary>
		/// Seconds spent charging; on release this value sets the dash speed.
		/// </summary>
		float chargeTime;
		/// <summary>
		/// True until the charge ends. After that, only the vertical damping below runs.
		/// </summary>
		bool charging;
		
		public ActionChargedRushSlash(string button1, string button2){
			this.button1 = button1;
			this.button2 = button2;
		}
		
		public override void onInit(){
			b1 = button1+getController().getSuffix();
			b2 = button2+getController().getSuffix();
			charging = true;
			chargeTime = 0;
		}
		
		/// <summary>
		/// While charging, progress is pinned at 9/20 so the action cannot pass that point. The
		/// charge ends when chargeTime passes 1 s or both axes read 0.
		/// </summary>
		public override bool onUpdate(){
			if(charging){
				if(action.isPastPercent(9f/20)){
					action.forceSetPercent(9f/20);
				}
				chargeTime += Time.deltaTime * 1f;
				// The progress is then forced to exactly 9/20 even if the release came before
				// reaching it, so the action continues from that point either way.
				if(chargeTime > 1 || (getAxis (b1) == 0 && getAxis (b2) == 0)){
					action.forceSetPercent(9f/20);
					charging = false;
					// Dash speed scales with charge time. Releasing after 0.4 s gives 50 × 0.4 =
					// 20 units per second, and the cap just past 1 s gives a little over 50. The
					// sign follows facing.
					Vector3 vel = new Vector3(50,0,0) * chargeTime;
					if(!getController().getDirection()){
						vel.x = vel.x * -1;
					}
					action.getEntity().GetComponent<Rigidbody>().velocity = vel;
				}
			}
			// Runs on every update, charging or not. Vertical velocity is halved each time, so a
			// speed of 8 becomes 4, then 2, which flattens the dash.
			Vector3 cVel = action.getEntity().GetComponent<Rigidbody>().velocity;
			action.getEntity().GetComponent<Rigidbody>().velocity = new Vector3(cVel.x,cVel.y/2,cVel.z);

			return false;
		}
		
		public override bool shouldFinish(){
			return true;
		}
		
		public override void cleanUp(){
			
		}
	}

	/** Generate little orange effects around the sword */
	private class ActionHeartEffects : ActionModifier {
		
		/// <summary>
		/// Sparkle objects and their ages, kept as parallel lists as in ActionGenerateProjectile.
		/// </summary>
		List<GameObject> effects;
		GameObject sword;
		List<float> effectTimes;
		/// <summary>
		/// The progress window during which new sparkles spawn.
		/// </summary>
		float startTime, endTime;

		public ActionHeartEffects(float startTime, float endTime){
			this.startTime = startTime;
			this.endTime = endTime;
		}
		
		/// <summary>
		/// The same sword search as the other modifiers. If no "sword" exists, sparkles appear
		/// around the last object visited.
		/// </summary>
		public override void onInit(){
			Queue q = new Queue();
			q.Enqueue (action.getEntity());
			while(q.Count > 0){
				sword = (GameObject)q.Dequeue();
				if(sword.name.ToLower().Equals("sword")){
					break;
				}
				foreach(Transform child in sword.transform){
					q.Enqueue(child.gameObject);
				}
			}
			effects = new List<GameObject>();
			effectTimes = new List<float>();
		}

		/// <summary>
		/// New sparkles spawn only between startTime and endTime. The aging loop runs on every
		/// update, so sparkles spawned near endTime still fade out afterward.
		/// </summary>
		public override bool onUpdate(){
			if(action.isPastPercent(startTime) && !action.isPastPercent(endTime)){
				if (UnityEngine.Random.Range (0f, 60f) < 60) {
					GameObject effect = (GameObject)GameObject.Instantiate (((CaheWuwaController)getController ()).effects);
					effect.transform.localScale = Vector3.one * 0.2f;
					effect.transform.position = sword.transform.position + sword.transform.forward * UnityEngine.Random.Range(0f,1f) + sword.transform.right * UnityEngine.Random.Range (0f, 1f) + sword.transform.up * UnityEngine.Random.Range (0f, 1f);
					effect.transform.rotation = Quaternion.identity;
					effect.GetComponent<CSSEffectScript> ().chosenSprite = 11;
					effect.GetComponent<SpriteRenderer> ().color = new Color (1f, 0.58f, 0f);
					effects.Add (effect);
					effectTimes.Add (0f);
				}
			}
			
			for(int i =0; i < effects.Count; i++){
				effectTimes[i] += Time.deltaTime;
				if(effectTimes[i] > 0.1f){
					Destroy(effects[i]);
					effects.RemoveAt(i);
					effectTimes.RemoveAt(i);
					i--;
				}
			}
			return false;
		}
		
		public override bool shouldFinish(){
			return true;
		}
		
		/// <summary>
		/// Destroys leftover sparkles when the action ends early or finishes.
		/// </summary>
		public override void cleanUp(){
			foreach(GameObject effect in effects){
				GameObject.Destroy(effect);
			}
			effects = new List<GameObject>();
			effectTimes = new List<float>();
		}
	}

	/** Only way to initiate the slam, checks different inputs to determine when it does different damage */
	private class ActionHeavySlam : ActionModifier {
		
		/// <summary>
		/// Axis names with the controller's suffix, built in onInit from button1 and button2.
		/// </summary>
		string b1, b2;
		string button1, button2;
		/// <summary>
		/// Charge level that grows by half the frame time per update, so it reaches 1 after 2 s of
		/// holding.
		/// </summary>
		float chargeTime;
		/// <summary>
		/// True until release or full charge. After that, onUpdate does nothing.
		/// </summary>
		bool charging;
		
		public ActionHeavySlam(string button1, string button2){
			this.button1 = button1;
			this.button2 = button2;
		}
		
		public override void onInit(){
			b1 = button1+getController().getSuffix();
			b2 = button2+getController().getSuffix();
			charging = true;
			chargeTime = 0;
		}
		
		public override bool onUpdate(){
			if(charging){
				// Pins progress at 8/20 while charging, just as ActionChargedRushSlash pins at
				// 9/20.
				if(action.isPastPercent(8f/20)){
					action.forceSetPercent(8f/20);
				}
				chargeTime += Time.deltaTime * 0.5f;
				// Releasing both axes, or passing full charge, ends the charge and forces progress
				// to 8/20 even when the release came earlier.
				if(chargeTime > 1 || (getAxis (b1) == 0 && getAxis (b2) == 0)){
					action.forceSetPercent(8f/20);
					// Sets every hitbox of the action to 2000 × chargeTime, truncated. A 1 s hold
					// gives chargeTime 0.5 and damage 1000, an instant release gives close to 0,
					// and a full 2 s hold gives a little over 2000.
					foreach(Hitbox hit in action.getHitboxes()){
						hit.damage = (int)(2000 * chargeTime);
					}
					charging = false;
				}
			}
			return false;
		}
		
		public override bool shouldFinish(){
			return true;
		}
		
		public override void cleanUp(){
			
		}
	}

	/** Uses ult 1 and makes the camera mimic a specific perspective */
	private class ActionCriticalStab : ActionModifier {
		
		public ActionCriticalStab(){
			
		}
		
		/// <summary>
		/// Drains the first ultimate level once, when the action starts.
		/// </summary>
		public override void onInit(){
			getController().drainUlt(1);
		}
		
		/// <summary>
		/// The camera switch is reissued on every update, choosing camera 1 or 2 by playerNum.
		/// ActionPowerOfLove instead switches once in onInit with 0.75.
		/// </summary>
		public override bool onUpdate(){
			if(getController().playerNum){
				CameraController.swapCameras(1,0.1f);
			}else{
				CameraController.swapCameras(2,0.1f);
			}
			return false;
		}
		
		public override bool shouldFinish(){
			return true;
		}
		
		public override void cleanUp(){
			
		}
	}

	/** Ult 2, when it first begins the caller waits for confirmation that a target has been found, after that it waits for the move to end before finishing it's own part */
	private class ActionUltimateCombination : ActionModifier {

		public ActionUltimateCombination(){

		}
		
		/// <summary>
		/// Drains ultimate level 2, then clears any target left from an earlier use so the wait
		/// below starts fresh.
		/// </summary>
		public override void onInit(){
			getController().drainUlt(2);
			((CaheWuwaController)getController()).ultComboTarget = null;
		}
		
		/// <summary>
		/// There are two phases. While no target is set, the player's camera is held, and once
		/// progress passes 0.2557 with still no target onUpdate returns true, the only modifier
		/// here that does. Once a target exists and progress is before 0.7898, both fighters are
		/// pinned every update; after 0.7898 nothing is done.
		/// </summary>
		public override bool onUpdate(){
			if(((CaheWuwaController)getController()).ultComboTarget == null){
				if(getController().playerNum){
					CameraController.swapCameras(1,0.1f);
				}else{
					CameraController.swapCameras(2,0.1f);
				}
				if(action.isPastPercent(0.2557f)){
					return true;
				}
			}else if(!action.isPastPercent(0.7898f)){
				// Staging uses camera 3. This character is placed at the center plus up plus left,
				// facing right, and the target at the center plus up plus right, facing left. Both
				// have their velocity zeroed every update so physics cannot drift them.
				CameraController.swapCameras(3,0.1f);
				// With a center of (4, 2, 5), the entity goes to (3, 3, 5), since Vector3.left is
				// (-1, 0, 0) and Vector3.up is (0, 1, 0).
				action.getEntity().transform.position = CameraController.getCenter() + Vector3.up + Vector3.left;
				Vector3 pos = action.getEntity().transform.position;
				action.getEntity().transform.position = new Vector3(pos.x,pos.y,pos.z);
				getController().setDirection(true);
				action.getEntity().GetComponent<Rigidbody>().velocity = Vector3.zero;
				((CaheWuwaController)getController()).ultComboTarget.transform.position = CameraController.getCenter() + Vector3.up + Vector3.right;
				// The target's position is then re-set with its z forced to 0.
				Vector3 pos2 = ((CaheWuwaController)getController()).ultComboTarget.transform.position;
				((CaheWuwaController)getController()).ultComboTarget.transform.position = new Vector3(pos2.x,pos2.y,0);
				((CaheWuwaController)getController()).ultComboTarget.GetComponent<BattleController>().setDirection(false);
				((CaheWuwaController)getController()).ultComboTarget.GetComponent<Rigidbody>().velocity = Vector3.zero;
			}
			return false;
		}
		
		public override bool shouldFinish(){
			return true;
		}
		
		/// <summary>
		/// Clears the shared target when the action ends, so only a new HitboxUltimateCombination
		/// hit can set one again.
		/// </summary>
		public override void cleanUp(){
			((CaheWuwaController)getController()).ultComboTarget = null;
		}
	}

	/** When this hitbox hits a target, tells this character that it is time to move them to the location the combo was started at */
	private class HitboxUltimateCombination : HitboxModifier {

		public HitboxUltimateCombination(){

		}
		
		public override void onInit(){
		
		}
		
		public override void onUpdate(){
			
		}
		
		/// <summary>
		/// Only a clean hit records a target; onHitBlock and onHitProjectile do nothing. A blocked
		/// opener therefore leaves ultComboTarget null, and ActionUltimateCombination takes its
		/// no-target path. The value is stored on the CaheWuwaController of the action's entity,
		/// which must have that component.
		/// </summary>
		public override void onHit(GameObject other){
			hitbox.action.getEntity().GetComponent<CaheWuwaController>().ultComboTarget = other;
		}
		
		public override void onHitBlock(GameObject other){
			
		}
		
		public override void onHitProjectile(GameObject other){
			
		}
		
		public override void cleanUp(){
			
		}
	}

	/** Uses ult 3 and makes the camera mimic a specific perspective */
	private class ActionPowerOfLove : ActionModifier {
		
		public ActionPowerOfLove(){
			
		}
		
		/// <summary>
		/// Switches the camera once, at the start, with 0.75 rather than reissuing it every update,
		/// then drains ultimate level 3.
		/// </summary>
		public override void onInit(){
			if(getController().playerNum){
				CameraController.swapCameras(1,0.75f);
			}else{
				CameraController.swapCameras(2,0.75f);
			}
			getController().drainUlt(3);
		}
		
		public override bool onUpdate(){
			return false;
		}
		
		public override bool shouldFinish(){
			return true;
		}
		
		public override void cleanUp(){
			
		}
	}
}
