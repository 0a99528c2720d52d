/*
 * Defines one fighter on top of BattleController. Start builds its special-move command list and
 * locates its hair models, Update runs the timed Supercharger mode, and each get* override
 * assembles an Action for one button and stance from timing values, hitboxes and modifiers. The
 * private ActionModifier classes hold the per-frame logic of the specials: they poll
 * action.isPastPercent to fire once at fixed points, spawn the prefabs held in this controller's
 * public fields, and scale damage by the owner's stats. Supercharger state is shared:
 * ActionSupercharger calls enterSuperchargerMode, Update reverses the bonus when the timer runs
 * out, and setMyHair is called from Start, Update and two modifiers to change which hair mesh is
 * drawn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each overridden getter constructs a new Action with new modifier instances, so per-use state
/// such as spawned flags, timers and effect references starts fresh every time a move is performed.
/// </summary>
public class PejibaVaController : BattleController {

	/// <summary>
	/// Shared prefab for every charge and burst sprite; each modifier instantiates copies, picks a
	/// sprite through CSSEffectScript.chosenSprite and tints it through its SpriteRenderer.
	/// </summary>
	public GameObject effects;//effect used in attacks
	public GameObject plasmaBall;//Weak projectile from Plasma Throw
	public GameObject loversDisk;//Medium projectile from the Lover's Disk
	public GameObject laserBeamBlaster;//Strong projectile from the Laser Beam Blaster
	/// <summary>
	/// The hitbox damage stored on this prefab is the base value, which ActionKnockoffCannon
	/// multiplies by getMult(special) when it spawns the beam.
	/// </summary>
	public GameObject knockoffCannon;//Insane projectile from the Knockoff Cannon
	public GameObject dividingWave;//Projectile from the MK+PHK
	public GameObject superBall;//Hurts opponent and self from MK+PHK+Air
	public GameObject controlBall;//Hurts opponent and yourself from HP+HK, affects combo count of next attack
	public GameObject rectangleWave;//HP+HK+Air, damages yourself
    /// <summary>
    /// Spawned up to six times per Homing Attack; its prefab's hitbox damage is the base that gets
    /// scaled by both getMult(special) and getMult(ultDamage).
    /// </summary>
    public GameObject homingBall;//1P Ultimate Projectile
    public GameObject ultraBlast;//3P Ultimate Projectile
	/// <summary>
	/// Stays true from enterSuperchargerMode until Update sees the timer drop below zero; while it
	/// is true, Update forces canSwap to false on every frame.
	/// </summary>
	private bool superchargerMode;//True if in the Super form
	/// <summary>
	/// Decremented by Time.deltaTime in every Update, even outside the mode, so at rest it sits
	/// below zero; enterSuperchargerMode resets it to 10 seconds.
	/// </summary>
	private float superchargerTimer;//Supercharger duration
	/// <summary>
	/// Set to hairNormal by Start; setMyHair hides the previous mesh and passes its visibility on,
	/// so a hidden hair stays hidden when replaced.
	/// </summary>
	private GameObject myHair;//Hair model currently enabled
	/// <summary>
	/// Found once in Start; its renderer is switched on when the mode begins and off when it ends.
	/// </summary>
	private GameObject superHair;//Special messy hair
	/// <summary>
	/// An int, so the combo change of superchargerAmount/2 is integer division: 2 with the default
	/// of 4.
	/// </summary>
	private int superchargerAmount = 4;//Bonus gained by using Supercharger

    void Start () {
        // The commands list is assigned a new list further down, replacing whatever it held after
        // base.Start.
        base.Start();//The original BattleController's Start should still be run for certain things
		superchargerMode = false;
		superchargerTimer = 0;
		// Find the special Supercharger Hair
		Queue queue = new Queue();
		queue.Enqueue(this.gameObject);
		while(queue.Count > 0) {
			superHair = (GameObject)queue.Dequeue();
			if(superHair.name.ToLower().Equals("hairsupercharger")) {
				break;
			}
			foreach(Transform t in superHair.transform) {
				queue.Enqueue(t.gameObject);
			}
		}
		// Runs after the supercharger hair is found; myHair is still null here, so setMyHair shows
		// the found hair and plays no sound.
		setMyHair("hairNormal");
        // Each entry pairs a move name with its input strings, two flags and, for the last three,
        // a level. Where one input appears twice (LKHP, MKHP, HPHK), the true,false entry names
        // the move built by the grounded override and the false,true entry the one built by the
        // Air override: LKHP is Laser Beam Blaster on the ground and Continuous Plasma Bullet in
        // the air.
        commands = new List<MoveCommand>();
		commands.Add(new MoveCommand("Explosive Burst", new string[]{"DownHP"}, true, true));
		commands.Add(new MoveCommand("High Jump", new string[]{"DownHK"}, true, false));
		commands.Add(new MoveCommand("Plasma Ball", new string[]{"LHP", "MHP"}, true, true));
		commands.Add(new MoveCommand("The Lovers' Disk", new string[]{"LPHK"}, true, true));
		commands.Add(new MoveCommand("Plasma Flash", new string[]{"MPHK"}, true, true));
		commands.Add(new MoveCommand("Continuous Plasma Bullet", new string[]{"LHK"}, true, true));
		commands.Add(new MoveCommand("Laser Beam Blaster", new string[]{"LKHP"}, true, false));
		commands.Add(new MoveCommand("Continuous Plasma Bullet", new string[]{"LKHP"}, false, true));
		commands.Add(new MoveCommand("Knockoff Cannon", new string[]{"MHK"}, true, true));
		commands.Add(new MoveCommand("Dividing Plasma Wave", new string[]{"MKHP"}, true, false));
		commands.Add(new MoveCommand("Super Ball", new string[]{"MKHP"}, false, true));
		commands.Add(new MoveCommand("Control Ball", new string[]{"HPHK"}, true, false));
		commands.Add(new MoveCommand("Rectangle Wave", new string[]{"HPHK"}, false, true));
		// The trailing 1, 2 and 3 match getUltimate1 to getUltimate3 and the drainUlt level that
		// each of those actions' modifiers calls.
		commands.Add(new MoveCommand("Homing Attack", new string[]{"LHPHK", "LKHPHK"}, true, true, 1));
		commands.Add(new MoveCommand("Supercharger", new string[]{"MHPHK"}, true, true, 2));
		commands.Add(new MoveCommand("Ultra Blast", new string[]{"MKHPHK"}, true, true, 3));
    }
	
	void Update () {
        base.Update();
		// Runs every frame regardless of mode; the exit branch below fires on the first frame the
		// timer goes negative while the mode is on.
		superchargerTimer -= Time.deltaTime;
		if(superchargerMode && superchargerTimer < 0) {//Removes the effects of the Supercharger
			// Each line below undoes the matching change in enterSuperchargerMode by the same
			// amount: with the default of 4, special, normal and both speeds drop by 4, combo by
			// 2, and ultCharging rises by 4. Because these are relative adjustments, any other
			// change made to the same stats during the mode is kept.
			superchargerMode = false;
			ultCharging += superchargerAmount;//Return the extra ultgauge earned
			special -= superchargerAmount;
			normal -= superchargerAmount;
			groundSpeed -= superchargerAmount;
			airSpeed -= superchargerAmount;
			combo -= superchargerAmount/2;
			// The current myHair was hidden on entry and setMyHair carries that hidden state over,
			// so the messy hair has to be enabled explicitly two lines down. setMyHair also plays
			// its hit14 sound unless myHair was already hairMessy.
			superHair.GetComponent<MeshRenderer>().enabled = false;
			setMyHair("hairMessy");
			myHair.GetComponent<MeshRenderer>().enabled = true;
			// A sound at the character's position marks the end of the mode.
			GameObject sfx = Jukebox.getSfxPlayer();
            sfx.transform.position = transform.position;
            sfx.GetComponent<SoundEffectPlayerScript>().playSoundEffect("PejibaVa/shoot1", true, false, 1.0f);
		}
		// Written after base.Update on every frame, so this overrides whatever value base.Update
		// left in canSwap.
		if(superchargerMode) {//Cannot swap characters if in Supercharger mode
			canSwap = false;
		}else{
			canSwap = true;
		}
	}
	
	/// <summary>
	/// The bonus is applied only when the mode is off, so a second call while it is active adds
	/// nothing and only restarts the timer. With the default amount of 4, special, normal,
	/// groundSpeed and airSpeed rise by 4, combo by 2 and ultCharging falls by 4, and Update
	/// reverses exactly these once 10 seconds pass without another call.
	/// </summary>
	public void enterSuperchargerMode() {
		if(!superchargerMode) {
			superchargerMode = true;
			ultCharging -= superchargerAmount;//Normal ult gauge gain is stopped
			special += superchargerAmount;
			normal += superchargerAmount;
			groundSpeed += superchargerAmount;
			airSpeed += superchargerAmount;
			combo += superchargerAmount/2;
			superHair.GetComponent<MeshRenderer>().enabled = true;
			myHair.GetComponent<MeshRenderer>().enabled = false;
		}
		// Outside the if, so a repeat call gives the mode a fresh 10 seconds.
		superchargerTimer = 10;
	}
	
	/// <summary>
	/// Switches the visible hair to the descendant whose name equals modelName ignoring case,
	/// copying the old hair's visibility to the new one; during Supercharger myHair is hidden and
	/// superHair shown, so a swap keeps the normal hair hidden. If no name matches, myHair ends as
	/// the last object the search visited.
	/// </summary>
	public void setMyHair(string modelName) {
		// True when there is no previous hair, as on the call from Start, so the first hair found
		// is shown.
		bool wasVisible = true;
		if(myHair != null) {
			wasVisible = myHair.GetComponent<MeshRenderer>().enabled;
			myHair.GetComponent<MeshRenderer>().enabled = false;
		}
		// The hit14 sound plays only on a change into hairMessy from a different hair, so later
		// calls from Knockoff Cannon or Ultra Blast after the hair is already messy are silent.
		if(modelName.Equals("hairMessy") && myHair != null && !myHair.name.Equals(modelName)) {
			GameObject sfx = Jukebox.getSfxPlayer();
            sfx.transform.position = transform.position;
            sfx.GetComponent<SoundEffectPlayerScript>().playSoundEffect("hit14", true, false, 1.0f);
		}
		// Locate the desired hair and enable it
		Queue queue = new Queue();
		queue.Enqueue(this.gameObject);
		while(queue.Count > 0) {
			myHair = (GameObject)queue.Dequeue();
			if(myHair.name.ToLower().Equals(modelName.ToLower())) {
				break;
			}
			foreach(Transform t in myHair.transform) {
				queue.Enqueue(t.gameObject);
			}
		}
		// Applied after the search, so the new hair takes the old hair's state instead of always
		// becoming visible.
		myHair.GetComponent<MeshRenderer>().enabled = wasVisible;
	}
	
	public override Action getLP() {
		// The normal attacks share one pattern: an Action carrying the animation name and timing
		// fractions, then hitboxes on a named bone with damage and sound modifiers chained onto
		// each hitbox.
		Action o = new Action(this.gameObject, "LP", 3f/16, 11f/16, 0.02f, 0.2f, 0.1f);
		o.addHitbox(new Hitbox(120, 11f, 0f, 0.5f, 0f, 1f, "RightHand", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1", "block1", false)));
		return o;
	}
	
	/// <summary>
	/// Four hitboxes alternating LeftHand and RightHand; their fifth and sixth arguments cover
	/// overlapping ranges of 0 to 1 (0 to 0.344, 0.125 to 0.56, 0.344 to 0.812, 0.56 to 1), and
	/// only the last carries large first and second values and a larger box.
	/// </summary>
	public override Action getLPAir() {
		Action o = new Action(this.gameObject, "LPAir", 0.1646f, 0.5696f, 0.02f, 0.3f, 0.1f);
		o.addHitbox(new Hitbox(10, 1f, 0f, 0.6f, 0f, 0.344f, "LeftHand", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit3", "block1", false)));
		o.addHitbox(new Hitbox(10, 1f, 0f, 0.6f, 27f/216, 0.56f, "RightHand", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit3", "block1", false)));
		o.addHitbox(new Hitbox(10, 1f, 0f, 0.6f, 0.344f, 0.812f, "LeftHand", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit3", "block1", false)));
		o.addHitbox(new Hitbox(70, 14f, 0f, 0.5f, 0.56f, 1f, "RightHand", new Vector3(20f, 20f, 20f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2", "block1", false)));
		return o;
	}
	
	/// <summary>
	/// Adds an ActionMovement of 20 along x; getForwardLPAir uses 25, different hitbox values and
	/// sound, and also sets canPhysicalClash.
	/// </summary>
	public override Action getForwardLP() {
		Action o = new Action(this.gameObject, "ForwardLP", 0.3438f, 13f/16, 0.05f, 0.3f, 0.15f);
		o.addModifier(new ActionMovement(new Vector2(20f, 0), true, false, true));
		o.addHitbox(new Hitbox(150, 15f, 0, 0.7f, 0f, 1f, "LeftHand", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1", "block1", false)));
		return o;
	}
	
	public override Action getForwardLPAir() {
		Action o = new Action(this.gameObject, "ForwardLPAir", 0.3438f, 13f/16, 0.01f, 0.4f, 0.15f);
		o.addModifier(new ActionMovement(new Vector2(25f, 0), true, false, true));
		o.addHitbox(new Hitbox(160, 20f, 5f, 0.7f, 0f, 1f, "LeftHand", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit5", "block1", false)));
		o.canPhysicalClash = true;
		return o;
	}
	
	/// <summary>
	/// Grab then throw: an ActionGrab plus a zero-value HitboxGrab hitbox on the left hand with
	/// range arguments 0 to 0.412, followed by a LeftLeg hitbox from 0.706 to 1 carrying
	/// HitboxThrowDamage and HitboxGrabRelease. The two ranges do not overlap, so the throw hit can
	/// only come after the grab range has closed.
	/// </summary>
	public override Action getDownLP() {
		Action o = new Action(this.gameObject, "DownLP", 0.1333f, 0.7f, 0.1f, 0.25f, 0.3f);
		o.addModifier(new ActionGrab(0.4f, "LeftHand", Vector3.zero));
		o.addHitbox(new Hitbox(0, 0, 0f, 0, 0f, 0.412f, "LeftHand", new Vector3(6f, 6f, 6f), Vector3.zero, false).addModifier(new HitboxGrab()));
		o.addHitbox(new Hitbox(175, 19f, 20f, 0.3f, 0.706f, 1f, "LeftLeg", new Vector3(20f, 20f, 20f), Vector3.zero, false).addModifier(new HitboxThrowDamage()).addModifier(new HitboxGrabRelease()).addModifier(new HitboxSounds("hit4", "block1", false)));
		return o;
	}

	/// <summary>
	/// Same grab-then-throw layout in the air (grab range 0 to 81/216 = 0.375, throw range 0.875 to
	/// 1), plus ActionDownLPAir, which pins the action at 0.367 and drives the body downward while
	/// it is still airborne.
	/// </summary>
	public override Action getDownLPAir() {
		Action o = new Action(this.gameObject, "DownLPAir", 0.1646f, 0.5696f, 0.1f, 0.5f, 0.3f);
		o.addModifier(new ActionGrab(0.3164f, "RightHand", new Vector3(0, 0, 0.02f)));
		o.addModifier(new ActionDownLPAir());
		o.addHitbox(new Hitbox(0, 0, 0f, 0, 0f, 81f/216, "RightHand", new Vector3(10f, 10f, 10f), Vector3.zero, false).addModifier(new HitboxGrab()));
		o.addHitbox(new Hitbox(140, 5f, 25f, 0.688f, 0.875f, 1f, "RightHand", new Vector3(20f, 20f, 20f), Vector3.zero, false)
		            .addModifier(new HitboxThrowDamage())
		            .addModifier(new HitboxGrabRelease())
		            .addModifier(new HitboxSounds("hit3", "block1", false)));
		return o;
	}
	
	public override Action getMP() {
		Action o = new Action(this.gameObject, "MP", 0.2029f, 0.4927f, 0.04f, 0.3f, 0.15f);
		o.addHitbox(new Hitbox(220, 16f, 5f, 0.75f, 0f, 1f, "RightForeArm", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2", "block1", false)));
		return o;
	}
	
	public override Action getMPAir() {
		Action o = new Action(this.gameObject, "MPAir", 0.1975f, 0.9383f, 0.04f, 0.5f, 0.15f);
		o.addHitbox(new Hitbox(20, 1f, 5f, 0.9f, 0f, 0.333f, "RightHand", new Vector3(18f, 18f, 18f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2", "block1", false)));
		o.addHitbox(new Hitbox(20, 1f, 5f, 0.9f, 0.333f, 0.667f, "RightHand", new Vector3(18f, 18f, 18f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit5", "block1", false)));
		o.addHitbox(new Hitbox(160, 14f, 15f, 0.75f, 0.667f, 1f, "RightHand", new Vector3(24f, 24f, 24f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1", "block1", false)));
		return o;
	}
	
	public override Action getForwardMP() {
		Action o = new Action(this.gameObject, "ForwardMP", 0.2029f, 0.4927f, 0.05f, 0.3f, 0.3f);
		o.addModifier(new ActionMovement(new Vector2(25f, 0), false, true, true));
		o.addHitbox(new Hitbox(250, 16f, 5f, 0.75f, 0f, 1f, "RightForeArm", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit9", "block1", false)));
		o.canPhysicalClash = true;
		return o;
	}
	
	public override Action getForwardMPAir() {
		Action o = new Action(this.gameObject, "ForwardMPAir", 0.2029f, 0.4927f, 0.05f, 0.3f, 0.3f);
		o.addModifier(new ActionMovement(new Vector2(25f, -10), false, true, true));
		o.addHitbox(new Hitbox(250, 10f, 10f, 0.75f, 0f, 1f, "RightForeArm", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit6", "block1", false)));
		o.canPhysicalClash = true;
		return o;
	}
	
	public override Action getDownMP() {
		Action o = new Action(this.gameObject, "DownMP", 0.5224f, 0.5821f, 0.1f, 0.1f, 0.3f);
		o.addHitbox(new Hitbox(270, 20f, 10f, 0.85f, 0f, 1f, "RightHand", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit7", "block1", false)));
		return o;
	}
	
	public override Action getDownMPAir() {
		// The two timing fractions reduce to 0.25 and 0.75.
		Action o = new Action(this.gameObject, "DownMPAir", 114f/456, 342f/456, 0.1f, 0.25f, 0.25f);
		o.addModifier(new ActionMovement(new Vector2(25f, -20), false, true, true));
		o.addHitbox(new Hitbox(230, 10f, 30f, 1.0f, 0f, 1f, "RightForeArm", new Vector3(16f, 16f, 16f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		return o;
	}
	
	public override Action getHP() {
		Action o = new Action(this.gameObject, "HP", 0.3684f, 0.6316f, 0.3f, 0.1f, 0.3f);
		o.addHitbox(new Hitbox(330, 0f, 35f, 1f, 0f, 1f, "RightHand", new Vector3(18f, 18f, 18f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit9", "block1", false)));
		return o;
	}

	public override Action getHPAir() {
		Action o = new Action(this.gameObject, "HPAir", 0.3684f, 0.6316f, 0.3f, 0.1f, 0.2f);
		// Mirrors getHP, but its third hitbox value is -35 instead of 35 and it uses a different
		// hit sound.
		o.addHitbox(new Hitbox(315, 0f, -35f, 0.75f, 0f, 1f, "RightHand", new Vector3(18f, 18f, 18f), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit8", "block1", false)));
		return o;
	}
	
	public override Action getForwardHP() {
		Action o = new Action(this.gameObject, "ForwardHP", 0.2903f, 0.4677f, 0.3f, 0.15f, 0.4f);
		o.addHitbox(new Hitbox(350, 40f, 0f, 1.0f, 0f, 1f, "RightHand", new Vector3(18, 18, 18), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit7", "block1", false)));
		return o;
	}
	
	public override Action getForwardHPAir() {
		Action o = new Action(this.gameObject, "ForwardHPAir", 0.2903f, 0.4677f, 0.3f, 0.15f, 0.4f);
		o.addModifier(new ActionMovement(new Vector2(16f, -5f), false, true, true));
		o.addHitbox(new Hitbox(360, 40f, 0f, 1.0f, 0f, 1f, "RightHand", new Vector3(18, 18, 18), Vector3.zero, false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit7", "block1", false)));
		o.canPhysicalClash = true;
		return o;
	}
	
	public override Action getDownHP() {
		// Explosive Burst: a special-damage hitbox that melts ice, 300 energy taken at 0.3333, and
		// ActionExplosiveBurst for the visual. The charge1 sounds at 0, 0.11 and 0.22 and the
		// shoot1 at 0.33 lead up to 0.3333, where ActionExplosiveBurst swaps its charging circles
		// for the burst; only this grounded version passes true and 1.5 to HitboxSounds.
		Action o = new Action(this.gameObject, "DownHP", 0.3333f, 0.6667f, 0.6f, 0.15f, 0.25f);
		o.addHitbox(new Hitbox(390, 20f, 20f, 1.0f, 0f, 1f, "RightHand", new Vector3(22f, 22f, 22f), Vector3.zero, false).setMeltsIce().addModifier(new HitboxSpecialDamage()).addModifier(new HitboxSounds("hit10", "block1", true, 1.5f)));
		o.addModifier(new ActionUseEnergy(300, 0.3333f));//Energy drains at the beginning of the attack
		o.addModifier(new ActionExplosiveBurst());
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.11f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.22f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot1", 0.33f, true, true, 0.75f));
		return o;
	}

	public override Action getDownHPAir() {
		// Built like getDownHP apart from a smaller first hitbox value, a 0.5 third timing value,
		// plain HitboxSounds arguments and an ActionMovement of (0, 12) added before the burst.
		Action o = new Action(this.gameObject, "DownHPAir", 0.3333f, 0.6667f, 0.5f, 0.15f, 0.25f);
		o.addHitbox(new Hitbox(380, 20f, 20f, 1.0f, 0f, 1f, "RightHand", new Vector3(22f, 22f, 22f), Vector3.zero, false).setMeltsIce().addModifier(new HitboxSpecialDamage()).addModifier(new HitboxSounds("hit10", "block1", false)));
		o.addModifier(new ActionUseEnergy(300, 0.3333f));//Energy drains at the beginning of the attack
		o.addModifier(new ActionMovement(new Vector2(0, 12f), true, false, true));
		o.addModifier(new ActionExplosiveBurst());
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.11f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.22f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot1", 0.33f, true, true, 0.75f));
		return o;
	}
	
	public override Action getLK() {
		Action o = new Action(this.gameObject, "LK", 0.3448f, 0.569f, 0.02f, 0.2f, 0.1f);
		o.addHitbox(new Hitbox(110, 17f, 0f, 0.5f, 0f, 1f, "RightLeg", new Vector3(16f, 30f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit1", "block1", false)));
		return o;
	}
	
	public override Action getLKAir() {
		Action o = new Action(this.gameObject, "LKAir", 0.36f, 0.54f, 0.01f, 0.2f, 0.15f);
		o.addHitbox(new Hitbox(120, 10f, 10f, 0.5f, 0f, 1f, "RightLeg", new Vector3(16f, 30f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		return o;
	}

	public override Action getForwardLK() {
		Action o = new Action(this.gameObject, "ForwardLK", 0.4231f, 0.5769f, 0.02f, 0.2f, 0.1f);
		o.addHitbox(new Hitbox(130, 17f, 0f, 0.25f, 0f, 1f, "LeftLeg", new Vector3(16f, 30f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit5", "block1", false)));
		return o;
	}
	
	public override Action getForwardLKAir() {
		Action o = new Action(this.gameObject, "ForwardLKAir", 0.1556f, 0.4667f, 0.01f, 0.4f, 0.05f);
		o.addHitbox(new Hitbox(100, 15f, 0f, 0.3f, 0f, 1f, "LeftLeg", new Vector3(16f, 30f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit2", "block1", false)));
		return o;
	}

	public override Action getDownLK() {
		Action o = new Action(this.gameObject, "DownLK", 0.4247f, 0.6164f, 0.015f, 0.4f, 0.1f);
		o.addHitbox(new Hitbox(130, 15f, 7f, 0.35f, 0f, 1f, "RightLeg", new Vector3(16f, 35f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		return o;
	}
	
	public override Action getDownLKAir() {
		Action o = new Action(this.gameObject, "DownLKAir", 0.3148f, 0.5185f, 0.03f, 0.3f, 0.1f);
		o.addHitbox(new Hitbox(150, 0f, -15f, 0.3f, 0f, 1f, "RightFoot", new Vector3(16f, 16f, 16f), new Vector3(0f, 0f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit5", "block1", false)));
		return o;
	}

	public override Action getMK() {
		// 99/180 is 0.55.
		Action o = new Action(this.gameObject, "MK", 99f/180, 0.775f, 0.1f, 0.2f, 0.2f);
		o.addHitbox(new Hitbox(230, 20f, 5f, 0.45f, 0f, 1f, "RightLeg", new Vector3(16f, 30f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		return o;
	}

	public override Action getMKAir() {
		Action o = new Action(this.gameObject, "MKAir", 0.2877f, 0.411f, 0.1f, 0.2f, 0.2f);
		o.addHitbox(new Hitbox(240, 25f, -5f, 0.4f, 0f, 1f, "LeftLeg", new Vector3(16f, 30f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		return o;
	}

	public override Action getForwardMK() {
		// Four LeftLeg hitboxes split the 0 to 1 range into quarters at 0, 45/180, 90/180 and
		// 135/180; the first three are identical and the last quarter uses larger first and second
		// values and a smaller fourth. 171/180 is 0.95.
		Action o = new Action(this.gameObject, "ForwardMK", 0.05f, 171f/180, 0.05f, 0.7f, 0.05f);
		o.addModifier(new ActionMovement(new Vector2(16, 0), false, true, true));
		o.addHitbox(new Hitbox(50, 15f, 0f, 0.4f, 0f, 45f/180, "LeftLeg", new Vector3(16f, 35f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		o.addHitbox(new Hitbox(50, 15f, 0f, 0.4f, 45f/180, 90f/180, "LeftLeg", new Vector3(16f, 35f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		o.addHitbox(new Hitbox(50, 15f, 0f, 0.4f, 90f/180, 135f/180, "LeftLeg", new Vector3(16f, 35f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		o.addHitbox(new Hitbox(60, 25f, 0f, 0.2f, 135f/180, 1f, "LeftLeg", new Vector3(16f, 35f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		return o;
	}

	public override Action getForwardMKAir() {
		// Built exactly like getForwardMK, down to the action name, except that the final hitbox's
		// third value is 5 instead of 0.
		Action o = new Action(this.gameObject, "ForwardMK", 0.05f, 171f/180, 0.05f, 0.7f, 0.05f);
		o.addModifier(new ActionMovement(new Vector2(16, 0), false, true, true));
		o.addHitbox(new Hitbox(50, 15f, 0f, 0.4f, 0f, 45f/180, "LeftLeg", new Vector3(16f, 35f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		o.addHitbox(new Hitbox(50, 15f, 0f, 0.4f, 45f/180, 90f/180, "LeftLeg", new Vector3(16f, 35f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		o.addHitbox(new Hitbox(50, 15f, 0f, 0.4f, 90f/180, 135f/180, "LeftLeg", new Vector3(16f, 35f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		o.addHitbox(new Hitbox(60, 25f, 5f, 0.2f, 135f/180, 1f, "LeftLeg", new Vector3(16f, 35f, 16f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		return o;
	}

	public override Action getDownMK() {
		Action o = new Action(this.gameObject, "DownMK", 0.1765f, 0.4853f, 0.1f, 0.3f, 0.2f);
		o.addHitbox(new Hitbox(260, 25f, 10f, 0.5f, 0f, 1f, "RightLeg", new Vector3(16f, 16f, 16f), new Vector3(0f, 0f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit6", "block1", false)));
		return o;
	}

	public override Action getDownMKAir() {
		// Identical to getDownMK except for the hit sound.
		Action o = new Action(this.gameObject, "DownMK", 0.1765f, 0.4853f, 0.1f, 0.3f, 0.2f);
		o.addHitbox(new Hitbox(260, 25f, 10f, 0.5f, 0f, 1f, "RightLeg", new Vector3(16f, 16f, 16f), new Vector3(0f, 0f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit7", "block1", false)));
		return o;
	}

	public override Action getHK() {
		Action o = new Action(this.gameObject, "HK", 0.2727f, 0.6f, 0.3f, 0.3f, 0.3f);
		o.addHitbox(new Hitbox(330, 10f, 30f, 1f, 0f, 1f, "RightLeg", new Vector3(18f, 40f, 18f), new Vector3(0f, 0f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit6", "block1", false)));
		return o;
	}

	public override Action getHKAir() {
		// Identical to getHK except for the hit sound.
		Action o = new Action(this.gameObject, "HK", 0.2727f, 0.6f, 0.3f, 0.3f, 0.3f);
		o.addHitbox(new Hitbox(330, 10f, 30f, 1f, 0f, 1f, "RightLeg", new Vector3(18f, 40f, 18f), new Vector3(0f, 0f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit7", "block1", false)));
		return o;
	}

	public override Action getForwardHK() {
		Action o = new Action(this.gameObject, "LK", 0.3448f, 0.569f, 0.4f, 0.3f, 0.3f);
		o.addHitbox(new Hitbox(360, 30f, 0f, 0.75f, 0f, 1f, "RightLeg", new Vector3(18f, 40f, 18f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit6", "block1", false)));
		return o;
	}

	public override Action getForwardHKAir() {
		Action o = new Action(this.gameObject, "MK", 99f/180, 0.775f, 0.3f, 0.3f, 0.3f);
		o.addHitbox(new Hitbox(350, 30f, 5f, 0.75f, 0f, 1f, "RightLeg", new Vector3(18f, 40f, 18f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit6", "block1", false)));
		return o;
	}

	public override Action getDownHK() {
		// High Jump: no hitbox at all; ActionDownHK supplies the upward launch once the action
		// passes halfway while grounded, and 56/112 is that same 0.5.
		Action o = new Action(this.gameObject, "Jump", 56f/112, 0.9f, 0.2f, 0.1f, 0.01f);
		o.addModifier(new ActionDownHK());
		return o;
	}

	public override Action getDownHKAir() {
		// The ActionMovement of (0, -20) pairs with a hitbox whose second value is small and third
		// is 20.
		Action o = new Action(this.gameObject, "DownHKAir", 0.1803f, 0.8361f, 0.1f, 0.5f, 0.3f);
		o.addModifier(new ActionMovement(new Vector2(0, -20), false, false, true));
		o.addHitbox(new Hitbox(320, 2f, 20f, 0.7f, 0f, 1f, "LeftLeg", new Vector3(18f, 40f, 18f), new Vector3(0f, 0.01f, 0f), false).addModifier(new HitboxNormalDamage()).addModifier(new HitboxSounds("hit7", "block1", false)));
		return o;
	}
	
	public override Action getLHP() {
		// Light Plasma Ball: both timing fractions, the energy point, the throw point and the
		// shoot2 sound all sit at 0.3983, so energy is spent, the ball launches and the sound
		// plays together. Power 1 gives a scale-1 ball moving at 12 along (1, 0).
		Action o = new Action(this.gameObject, "PlasmaBallThrow", 0.3983f, 0.3983f, 0.4f, 0f, 0.5f);
		o.addModifier(new ActionUseEnergy(300, 0.3983f));
		o.addModifier(new ActionThrowPlasmaBall(1, 0.3983f, new Vector3(1, 0)));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.3983f, true, true, 0.75f));
		return o;
	}
	
	public override Action getLHPAir() {
		// The aerial version aims along (2, -1), normalized to about (0.894, -0.447), so at power
		// 1 the ball moves at roughly (10.7, -5.4).
		Action o = new Action(this.gameObject, "PlasmaBallThrow", 0.3983f, 0.3983f, 0.4f, 0, 0.5f);
		o.addModifier(new ActionUseEnergy(300, 0.3983f));
		o.addModifier(new ActionThrowPlasmaBall(1, 0.3983f, new Vector3(2, -1)));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.3983f, true, true, 0.75f));
		return o;
	}
	
	public override Action getLPHK() {
		// The Lovers' Disk: energy and the disk launch both happen at 0.4141; getLPHKAir builds an
		// identical action.
		Action o = new Action(this.gameObject, "LoversDiskThrow", 0.4141f, 0.4141f, 0.5f, 0f, 0.4f);
		o.addModifier(new ActionUseEnergy(360, 0.4141f));
		o.addModifier(new ActionThrowLoversDisk(0.4141f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge3", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot3", 0.4141f, true, true, 0.75f));
		return o;
	}
	
	public override Action getLPHKAir() {
		Action o = new Action(this.gameObject, "LoversDiskThrow", 0.4141f, 0.4141f, 0.5f, 0f, 0.4f);
		o.addModifier(new ActionUseEnergy(360, 0.4141f));
		o.addModifier(new ActionThrowLoversDisk(0.4141f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge3", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot3", 0.4141f, true, true, 0.75f));
		return o;
	}
	
	public override Action getMHP() {
		// Power 2 doubles the thrown ball's scale, stun and base damage and gives it weight 100,
		// but halves its speed (12 / 2 = 6); the cost is 375 energy instead of 300.
		Action o = new Action(this.gameObject, "PlasmaBallThrow", 0.3983f, 0.3983f, 0.6f, 0f, 0.6f);
		o.addModifier(new ActionUseEnergy(375, 0.3983f));
		o.addModifier(new ActionThrowPlasmaBall(2, 0.3983f, new Vector3(1, 0)));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.3983f, true, true, 0.75f));
		return o;
	}
	
	public override Action getMHPAir() {
		Action o = new Action(this.gameObject, "PlasmaBallThrow", 0.3983f, 0.3983f, 0.6f, 0, 0.6f);
		o.addModifier(new ActionUseEnergy(375, 0.3983f));
		o.addModifier(new ActionThrowPlasmaBall(2, 0.3983f, new Vector3(2, -1)));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.3983f, true, true, 0.75f));
		return o;
	}
	
	public override Action getMPHK() {
		// Plasma Flash: the hitbox's range covers the whole action, while ActionPlasmaFlash shows
		// its burst only between 0.2258 and 0.5726, the same two fractions given to the Action.
		// The shoot1 sound is timed at 0.3983, inside that window; getMPHKAir is identical.
		Action o = new Action(this.gameObject, "PlasmaFlash", 0.2258f, 0.5726f, 0.2f, 0.15f, 0.1f);
		o.addHitbox(new Hitbox(150, 5f, 0, 2f, 0f, 1f, "RightHand", new Vector3(40f, 40f, 40f), Vector3.zero, false).setMeltsIce().addModifier(new HitboxSpecialDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		o.addModifier(new ActionUseEnergy(750, 0.2258f));
		o.addModifier(new ActionPlasmaFlash());
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot1", 0.3983f, true, true, 0.75f));
		return o;
	}
	
	public override Action getMPHKAir() {
		Action o = new Action(this.gameObject, "PlasmaFlash", 0.2258f, 0.5726f, 0.2f, 0.15f, 0.1f);
		o.addHitbox(new Hitbox(150, 5f, 0, 2f, 0f, 1f, "RightHand", new Vector3(40f, 40f, 40f), Vector3.zero, false).setMeltsIce().addModifier(new HitboxSpecialDamage()).addModifier(new HitboxSounds("hit4", "block1", false)));
		o.addModifier(new ActionUseEnergy(750, 0.2258f));
		o.addModifier(new ActionPlasmaFlash());
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot1", 0.3983f, true, true, 0.75f));
		return o;
	}
	
	public override Action getLHK() {
		// Continuous Plasma Bullet on the ground: ActionContinuousEnergyBullet loops between
		// 0.1571 and 0.6, the Action's two fractions, while LightKick and HeavyKick are held,
		// firing along (1, 0).
		Action o = new Action(this.gameObject, "ContinuousEnergyBulletForward", 0.1571f, 0.6f, 0.2f, 0.5f, 0.4f);
		o.addModifier(new ActionContinuousEnergyBullet(0.1571f, 0.6f, new Vector3(1, 0), "LightKick", "HeavyKick"));
		return o;
	}
	
	public override Action getLHKAir() {
		// The aerial version fires along (4, -1) and adds an ActionMovement with a zero vector.
		Action o = new Action(this.gameObject, "ContinuousEnergyBulletDiagonal", 0.1444f, 0.5f, 0.2f, 0.5f, 0.4f);
		o.addModifier(new ActionContinuousEnergyBullet(0.1444f, 0.5f, new Vector3(4, -1), "LightKick", "HeavyKick"));
		o.addModifier(new ActionMovement(new Vector2(0, 0), false, true, true));
		return o;
	}
	
	public override Action getLKHP() {
		// Laser Beam Blaster: 450 energy and the laser spawn both at 0.6353; the charge1 sounds at
		// 0.2 (12/60), 0.3451 and 0.4902 are spaced about 0.1451 apart, the same step that leads
		// to the shoot3 at 0.6353.
		Action o = new Action(this.gameObject, "LaserBeamBlaster", 0.6353f, 0.6353f, 1.0f, 0f, 0.7f);
		o.addModifier(new ActionUseEnergy(450, 0.6353f));
		o.addModifier(new ActionLaserBeamBlaster());
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 12f/60, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.3451f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.4902f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot3", 0.6353f, true, true, 0.75f));
		return o;
	}
	
	public override Action getLKHPAir() {
		// In the air this input fires the bullet stream straight down along (0, -1) and checks
		// LightKick and HeavyPunch instead of the two kicks; instantiateBall drops the forward
		// offset for this vertical direction.
		Action o = new Action(this.gameObject, "ContinuousEnergyBulletDiagonal", 0.1444f, 0.5f, 0.2f, 0.5f, 0.4f);
		o.addModifier(new ActionContinuousEnergyBullet(0.1444f, 0.5f, new Vector3(0, -1), "LightKick", "HeavyPunch"));
		o.addModifier(new ActionMovement(new Vector2(0, 0), false, true, true));
		return o;
	}
	
	public override Action getMHK() {
		// Knockoff Cannon: 3000 energy taken at 0.6667, when ActionKnockoffCannon spawns the beam;
		// the four charge4 sounds fall every 0.1667 from 0 to 0.5.
		Action o = new Action(this.gameObject, "KnockoffCannon", 0.6667f, 0.6667f, 2f, 0f, 1f);
		o.addModifier(new ActionUseEnergy(3000, 0.6667f));
		o.addModifier(new ActionKnockoffCannon());
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0.1667f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0.3333f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0.5f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot4", 0.6667f, true, true, 0.75f));
		return o;
	}
	
	public override Action getMHKAir() {
		// Same as getMHK plus a zero-vector ActionMovement.
		Action o = new Action(this.gameObject, "KnockoffCannon", 0.6667f, 0.6667f, 2f, 0f, 1f);
		o.addModifier(new ActionUseEnergy(3000, 0.6667f));
		o.addModifier(new ActionKnockoffCannon());
		o.addModifier(new ActionMovement(new Vector2(0, 0), false, true, true));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0.1667f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0.3333f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge4", 0.5f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot4", 0.6667f, true, true, 0.75f));
		return o;
	}
	
	public override Action getMKHP() {
		// Dividing Plasma Wave: 400 energy, the wave spawn and the shoot2 sound all at 0.3.
		Action o = new Action(this.gameObject, "DividingPlasma", 0.3f, 0.3f, 0.3f, 0f, 0.4f);
		o.addModifier(new ActionUseEnergy(400, 0.3f));
		o.addModifier(new ActionDividingPlasmaWave());
		o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.3f, true, true, 0.3f));
		return o;
	}
	
	public override Action getMKHPAir() {
		// Super Ball: 750 energy and the ball spawn at 0.4; eight charge2 sounds every 0.05 from 0
		// to 0.35 lead into shoot5 at 0.4.
		Action o = new Action(this.gameObject, "SuperBall", 0.4f, 0.4f, 4f, 0f, 2f);
		o.addModifier(new ActionUseEnergy(750, 0.4f));
		o.addModifier(new ActionSuperBall());
		o.addModifier(new ActionMovement(new Vector2(0, 0), false, true, true));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.05f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.10f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.15f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.20f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.25f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.30f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.35f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot5", 0.4f, true, true, 0.75f));
		return o;
	}
	
	public override Action getHPHK() {
		// Control Ball: 750 energy at 0.3623, when the ball spawns; the shoot2 sound is timed at
		// 0.3, slightly earlier.
		Action o = new Action(this.gameObject, "ControlBall", 0.3623f, 0.3623f, 0.3f, 0f, 0.4f);
		o.addModifier(new ActionUseEnergy(750, 0.3623f));
		o.addModifier(new ActionControlBall());
		o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.3f, true, true, 0.3f));
		return o;
	}
	
	public override Action getHPHKAir() {
		// Rectangle Wave: 1500 energy, the self-damage and the wave spawn all at 0.4231; the
		// charge2 sounds are spaced 0.1058 apart, a quarter of 0.4231.
		Action o = new Action(this.gameObject, "RectangleWave", 0.4231f, 0.4231f, 0.5f, 0f, 0.5f);
		o.addModifier(new ActionUseEnergy(1500, 0.4231f));
		o.addModifier(new ActionRectangleWave());
		o.addModifier(new ActionMovement(new Vector2(0, 0), false, true, true));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.1058f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.2116f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.3174f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot4", 0.4231f, true, true, 0.75f));
		return o;
	}
    
    public override Action getUltimate1() {
        // Homing Attack: ActionHomingAttack spawns its six balls from 0.5957 on, and the six
        // shoot2 sounds follow every 0.03 from 0.5957 to 0.7457, the last with a larger final
        // argument.
        Action o = new Action(this.gameObject, "HomingAttack", 0.5957f, 0.766f, 0.4f, 0.5f, 0.2f);
        o.addModifier(new ActionHomingAttack());
        o.addModifier(new ActionMovement(new Vector2(0, 0), false, true, true));
        o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.5957f, true, true, 0.5f));
        o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.6257f, true, true, 0.5f));
        o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.6557f, true, true, 0.5f));
        o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.6857f, true, true, 0.5f));
        o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.7157f, true, true, 0.5f));
        o.addModifier(new ActionPlaySound("PejibaVa/shoot2", 0.7457f, true, true, 0.75f));
        return o;
    }
    
    public override Action getUltimate1Air() {
        // Aerial use builds the same Action as the grounded one.
        return getUltimate1();
    }
	
	public override Action getUltimate2() {
		// Supercharger: the stat change happens at 0.2535, the same point as the shoot3 sound; the
		// move itself has no hitbox.
		Action o = new Action(this.gameObject, "Supercharger", 0.2535f, 0.2535f, 0.4f, 0f, 0.3f);
		o.addModifier(new ActionSupercharger());
		o.addModifier(new ActionMovement(new Vector2(0, 0), false, true, true));
		o.addModifier(new ActionPlaySound("PejibaVa/charge2", 0.1f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot3", 0.2535f, true, true, 0.75f));
        return o;
	}
	
	public override Action getUltimate2Air() {
		return getUltimate2();
	}
	
	public override Action getUltimate3() {
		// Ultra Blast: the beam spawns at 0.5, while the eight charge1 sounds run from 0 to 0.35
		// and the shoot5 plays at 0.4, before the spawn.
		Action o = new Action(this.gameObject, "UltraBlast", 0.5f, 0.5f, 1.5f, 0f, 3f);
		o.addModifier(new ActionUltraBlast());
		o.addModifier(new ActionMovement(new Vector2(0, 0), false, true, true));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.05f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.1f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.15f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.2f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.25f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.3f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/charge1", 0.35f, true, true, 0.5f));
		o.addModifier(new ActionPlaySound("PejibaVa/shoot5", 0.4f, true, true, 0.75f));
        return o;
	}
	
	public override Action getUltimate3Air() {
		return getUltimate3();
	}
	
	private class ActionDownLPAir : ActionModifier {//Prevents DownLPAir from staying in the air

		public ActionDownLPAir() {}

		public override void onInit() {
		}

		/// <summary>
		/// While airborne past 0.367, the action is frozen at 0.367, the animator is stopped and
		/// the body gets a downward velocity of 20 every frame, so the throw part cannot play
		/// before landing. After landing, the else branch keeps pinning 0.367 for as long as the
		/// animator speed stays 0.
		/// </summary>
		public override bool onUpdate() {
			if(!getController().getIsOnGround() && action.isPastPercent(0.367f)) {
				action.forceSetPercent(0.367f);
				action.getEntity().GetComponent<Rigidbody>().velocity = new Vector3(0f, -20f, 0f);
				action.getEntity().GetComponent<Animator>().speed = 0f;
            }else if(action.getEntity().GetComponent<Animator>().speed == 0) {
				action.forceSetPercent(0.367f);
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {}
	}
	
	private class ActionDownHK : ActionModifier {//Makes the "jump" work

		public ActionDownHK() {}

		public override void onInit() {
		}

		/// <summary>
		/// Sets the vertical velocity to 45 on every frame in which the character is still grounded
		/// past the halfway mark; once the launch lifts it off the ground the condition stops
		/// holding.
		/// </summary>
		public override bool onUpdate() {
			if(getController().getIsOnGround() && action.isPastPercent(0.5f)) {
				action.getEntity().GetComponent<Rigidbody>().velocity = new Vector3(0, 45, 0);
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {}
	}
	
	private class ActionExplosiveBurst : ActionModifier {//Create blast effect
		GameObject effectCircleOuter = null;
		GameObject effectCircleInner = null;
		GameObject effectBurstOuter = null;
		GameObject effectBurstInner = null;
		GameObject myBone = null;
		
		public ActionExplosiveBurst() {}

		/// <summary>
		/// Spawns two copies of the effects prefab and parents them to the first object, in
		/// breadth-first order from the entity, whose lower-cased name contains head; the inner
		/// copy has 0.3 times the outer's scale and is white over the purple outer.
		/// </summary>
		public override void onInit() {
			GameObject prefab = getController().GetComponent<PejibaVaController>().effects;
			effectCircleOuter = GameObject.Instantiate(prefab);
			effectCircleInner = GameObject.Instantiate(prefab);
			Queue queue = new Queue();
			queue.Enqueue(action.getEntity());
			while(queue.Count > 0) {
				myBone = (GameObject)queue.Dequeue();
				if(myBone.name.ToLower().Contains("head")) {
					break;
				}
				foreach(Transform t in myBone.transform) {
					queue.Enqueue(t.gameObject);
				}
			}
			if(myBone != null) {
				effectCircleOuter.transform.parent = myBone.transform;
				effectCircleInner.transform.parent = myBone.transform;
			}
			effectCircleOuter.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
			effectCircleInner.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
			effectCircleOuter.transform.localScale = Vector3.one * 0.002f;
			effectCircleInner.transform.localScale = Vector3.one *0.3f* 0.002f;
			effectCircleInner.transform.localRotation = Quaternion.identity;
			effectCircleOuter.GetComponent<CSSEffectScript>().chosenSprite = 24;
			effectCircleInner.GetComponent<CSSEffectScript>().chosenSprite = 23;
			effectCircleOuter.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
			effectCircleInner.GetComponent<SpriteRenderer>().color = Color.white;
		}

		/// <summary>
		/// Before 0.3333 both circles grow 2 percent per frame and spin 3 degrees on every axis in
		/// opposite directions. At 0.3333 they are destroyed and two burst sprites take their
		/// place; destroyed objects compare equal to null from the next frame, so this block and
		/// the burst spawn run only once. The bursts are removed at 0.6667.
		/// </summary>
		public override bool onUpdate() {
			if(effectCircleOuter != null) {
				effectCircleOuter.transform.localScale = effectCircleOuter.transform.localScale*1.02f;
				effectCircleInner.transform.localScale = effectCircleInner.transform.localScale*1.02f;
				float spinDegrees = 3.0f;
				effectCircleOuter.transform.localRotation = Quaternion.Euler(effectCircleOuter.transform.localRotation.eulerAngles + new Vector3(spinDegrees, spinDegrees, spinDegrees));
				effectCircleInner.transform.localRotation = Quaternion.Euler(effectCircleInner.transform.localRotation.eulerAngles - new Vector3(spinDegrees, spinDegrees, spinDegrees));
				if(action.isPastPercent(0.3333f)) {
					Destroy(effectCircleOuter);
					Destroy(effectCircleInner);
					GameObject prefab = getController().GetComponent<PejibaVaController>().effects;
					effectBurstOuter = GameObject.Instantiate(prefab);
					effectBurstInner = GameObject.Instantiate(prefab);
					if(myBone != null) {
						effectBurstOuter.transform.parent = myBone.transform;
						effectBurstInner.transform.parent = myBone.transform;
					}
					effectBurstOuter.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
					effectBurstInner.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
					effectBurstOuter.transform.localScale = Vector3.one * 0.01f;
					effectBurstInner.transform.localScale = Vector3.one *0.3f* 0.01f;
					effectBurstOuter.GetComponent<CSSEffectScript>().chosenSprite = 1;
					effectBurstInner.GetComponent<CSSEffectScript>().chosenSprite = 0;
					effectBurstOuter.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
					effectBurstInner.GetComponent<SpriteRenderer>().color = Color.white;
				}
			}
			if(action.isPastPercent(0.6667f) && effectBurstOuter != null) {
				Destroy(effectBurstOuter);
				Destroy(effectBurstInner);
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		/// <summary>
		/// Removes whichever effects still exist if the action ends before either destroy point is
		/// reached.
		/// </summary>
		public override void cleanUp() {
			Destroy(effectCircleOuter);
			Destroy(effectCircleInner);
			Destroy(effectBurstOuter);
			Destroy(effectBurstInner);
			myBone = null;
		}
	}

    private class ActionThrowPlasmaBall : ActionModifier {//Charges and throws a plasma ball

        GameObject effectCircleOuter = null;
		GameObject effectCircleInner = null;
		GameObject myBone = null;
		float powerLevel;
		float percentToThrow;
		Vector3 direction;

        /// <summary>
        /// power scales the charge circles and the ball's size, damage, stun and weight, and
        /// divides its speed; percentToThrow is the action percent at which the ball launches;
        /// direction is normalized later, so only its angle matters.
        /// </summary>
        public ActionThrowPlasmaBall(float power, float percentToThrow, Vector3 direction) {
			powerLevel = power;
			this.percentToThrow = percentToThrow;
			this.direction = direction;
        }

        public override void onInit() {
			GameObject prefab = getController().GetComponent<PejibaVaController>().effects;
			effectCircleOuter = GameObject.Instantiate(prefab);
			effectCircleInner = GameObject.Instantiate(prefab);
			Queue queue = new Queue();
			queue.Enqueue(action.getEntity());
			while(queue.Count > 0) {
				myBone = (GameObject)queue.Dequeue();
				if(myBone.name.ToLower().Contains("righthand")) {
					break;
				}
				foreach(Transform t in myBone.transform) {
					queue.Enqueue(t.gameObject);
				}
			}
			if(myBone != null) {
				effectCircleOuter.transform.parent = myBone.transform;
				effectCircleInner.transform.parent = myBone.transform;
			}
			effectCircleOuter.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
			effectCircleInner.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
			effectCircleOuter.transform.localScale = Vector3.one * 0.003f*powerLevel;
			effectCircleInner.transform.localScale = Vector3.one *0.3f* 0.003f*powerLevel;
			effectCircleOuter.GetComponent<CSSEffectScript>().chosenSprite = 24;
			effectCircleInner.GetComponent<CSSEffectScript>().chosenSprite = 23;
			effectCircleOuter.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
			effectCircleInner.GetComponent<SpriteRenderer>().color = Color.white;
        }

        /// <summary>
        /// Each frame the circles grow 12 percent and their world rotation is reset so they stay
        /// flat whatever the hand's orientation. Past percentToThrow the ball is created and the
        /// circles destroyed, which ends this block from the next frame. Example at power 1 on the
        /// ground: velocity (12, 0), weight 50, stun 0.75, damage 340 times getMult(special),
        /// truncated.
        /// </summary>
        public override bool onUpdate() {
			if(effectCircleOuter != null) {
				effectCircleOuter.transform.localScale = effectCircleOuter.transform.localScale*1.12f;
				effectCircleInner.transform.localScale = effectCircleInner.transform.localScale*1.12f;
				effectCircleOuter.transform.rotation = Quaternion.identity;
				effectCircleInner.transform.rotation = Quaternion.identity;
				if(action.isPastPercent(percentToThrow)) {
					GameObject prefab = getController().GetComponent<PejibaVaController>().plasmaBall;
					GameObject myPlasmaBall = GameObject.Instantiate(prefab);
					Vector3 toSet = direction.normalized*12.0f/powerLevel;
                    // When getDirection() is false the x velocity is mirrored, matching the -2
                    // spawn offset used below.
                    if(!getController().getDirection()) {
    					toSet.x *= -1;
					}
					myPlasmaBall.GetComponent<Rigidbody>().velocity = toSet;
					myPlasmaBall.transform.localScale = Vector3.one*powerLevel;
					myPlasmaBall.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, 0);
					myPlasmaBall.GetComponent<ProjectileScript>().weight = (int)(powerLevel*50);
					myPlasmaBall.GetComponent<ProjectileScript>().destroyOnContact = true;
					myPlasmaBall.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
					myPlasmaBall.GetComponentInChildren<HitboxScript>().damage = (int)(340*BattleController.getMult(getController().special)*powerLevel);
					// Knockback comes from the unflipped direction with its y negated: for (2,
					// -1), knockbackX is about 17.9 and knockbackY about 8.9.
					myPlasmaBall.GetComponentInChildren<HitboxScript>().knockbackX = direction.normalized.x * 20f;
					myPlasmaBall.GetComponentInChildren<HitboxScript>().knockbackY = direction.normalized.y * -20f;
					myPlasmaBall.GetComponentInChildren<HitboxScript>().stunTime = 0.75f*powerLevel;
					myPlasmaBall.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
					myPlasmaBall.GetComponentInChildren<HitboxScript>().action = action;
					List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
					hitboxMods.Add(new HitboxSounds("hit8", "block1", false));
					myPlasmaBall.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
					Destroy(effectCircleOuter);
					Destroy(effectCircleInner);
				}
			}
			return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        public override void cleanUp() {
			Destroy(effectCircleOuter);
			Destroy(effectCircleInner);
			myBone = null;
		}
    }
	
	private class ActionThrowLoversDisk : ActionModifier {//Charges and throws the disk

        GameObject effectCircleOuter = null;
		GameObject effectCircleInner = null;
		GameObject myBone = null;
		float percentToThrow;

        public ActionThrowLoversDisk(float percentToThrow) {
			this.percentToThrow = percentToThrow;
        }

        public override void onInit() {
			GameObject prefab = getController().GetComponent<PejibaVaController>().effects;
			effectCircleOuter = GameObject.Instantiate(prefab);
			effectCircleInner = GameObject.Instantiate(prefab);
			Queue queue = new Queue();
			queue.Enqueue(action.getEntity());
			while(queue.Count > 0) {
				myBone = (GameObject)queue.Dequeue();
				if(myBone.name.ToLower().Contains("lefthand")) {
					break;
				}
				foreach(Transform t in myBone.transform) {
					queue.Enqueue(t.gameObject);
				}
			}
			if(myBone != null) {
				effectCircleOuter.transform.parent = myBone.transform;
				effectCircleInner.transform.parent = myBone.transform;
			}
			effectCircleOuter.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
			effectCircleInner.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
			effectCircleOuter.transform.localScale = Vector3.one * 0.003f;
			effectCircleInner.transform.localScale = Vector3.one *0.75f* 0.003f;
			effectCircleOuter.GetComponent<CSSEffectScript>().chosenSprite = 7;
			effectCircleInner.GetComponent<CSSEffectScript>().chosenSprite = 0;
			effectCircleOuter.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
			effectCircleInner.GetComponent<SpriteRenderer>().color = Color.white;
        }

        /// <summary>
        /// Same charge-and-throw flow as the plasma ball, but on the left hand with the circles
        /// turned 90 degrees about x. The disk flies at a fixed 18 toward the facing side, and its
        /// damage is the prefab's own hitbox damage times getMult(special), truncated, so the base
        /// value lives on the prefab.
        /// </summary>
        public override bool onUpdate() {
			if(effectCircleOuter != null) {
				effectCircleOuter.transform.localScale = effectCircleOuter.transform.localScale*1.12f;
				effectCircleInner.transform.localScale = effectCircleInner.transform.localScale*1.12f;
				effectCircleOuter.transform.rotation = Quaternion.Euler(90, 0, 0);
				effectCircleInner.transform.rotation = Quaternion.Euler(90, 0, 0);
				if(action.isPastPercent(percentToThrow)) {
					GameObject prefab = getController().GetComponent<PejibaVaController>().loversDisk;
					GameObject myLoversDisk = GameObject.Instantiate(prefab);
					Vector3 toSet = new Vector3(18, 0f);
                    if(!getController().getDirection()) {
    					toSet.x *= -1;
					}
					myLoversDisk.GetComponent<Rigidbody>().velocity = toSet;
					myLoversDisk.transform.localScale = Vector3.one;
					myLoversDisk.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, 0);
					myLoversDisk.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
					myLoversDisk.GetComponentInChildren<HitboxScript>().damage = (int)(BattleController.getMult(getController().special)*myLoversDisk.GetComponentInChildren<HitboxScript>().damage);
					myLoversDisk.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
					myLoversDisk.GetComponentInChildren<HitboxScript>().action = action;
					List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
					hitboxMods.Add(new HitboxSounds("hit10", "block1", false));
					myLoversDisk.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
					Destroy(effectCircleOuter);
					Destroy(effectCircleInner);
				}
			}
			return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        public override void cleanUp() {
			Destroy(effectCircleOuter);
			Destroy(effectCircleInner);
			myBone = null;
		}
    }
	
	private class ActionPlasmaFlash : ActionModifier {//Create outer effect
		GameObject effectBurstOuter = null;
		GameObject effectBurstInner = null;
		GameObject myBone = null;
		
		public ActionPlasmaFlash() {}

		/// <summary>
		/// Only finds the head bone here; the burst sprites are created later, in onUpdate.
		/// </summary>
		public override void onInit() {
			Queue queue = new Queue();
			queue.Enqueue(action.getEntity());
			while(queue.Count > 0) {
				myBone = (GameObject)queue.Dequeue();
				if(myBone.name.ToLower().Contains("head")) {
					break;
				}
				foreach(Transform t in myBone.transform) {
					queue.Enqueue(t.gameObject);
				}
			}
		}

		/// <summary>
		/// Creates the bursts once, while the action is between 0.2258 and 0.5726 and none exists,
		/// and destroys them past 0.5726. The upper bound keeps the null test from recreating them
		/// after destruction; if one frame jumps over the whole window, no burst appears.
		/// </summary>
		public override bool onUpdate() {
			if(action.isPastPercent(0.2258f) && !action.isPastPercent(0.5726f) && effectBurstOuter == null) {
                GameObject prefab = getController().GetComponent<PejibaVaController>().effects;
                effectBurstOuter = GameObject.Instantiate(prefab);
                effectBurstInner = GameObject.Instantiate(prefab);
                if(myBone != null) {
				    effectBurstOuter.transform.parent = myBone.transform;
				    effectBurstInner.transform.parent = myBone.transform;
			    }
                effectBurstOuter.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
                effectBurstInner.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
                effectBurstOuter.transform.localScale = Vector3.one * 0.02f;
                effectBurstInner.transform.localScale = Vector3.one *0.3f* 0.02f;
                effectBurstOuter.GetComponent<CSSEffectScript>().chosenSprite = 1;
                effectBurstInner.GetComponent<CSSEffectScript>().chosenSprite = 0;
                effectBurstOuter.GetComponent<SpriteRenderer>().color = Color.white;
                effectBurstInner.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
			}
			if(action.isPastPercent(0.5726f) && effectBurstOuter != null) {
				Destroy(effectBurstOuter);
				Destroy(effectBurstInner);
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {
			Destroy(effectBurstOuter);
			Destroy(effectBurstInner);
			myBone = null;
		}
	}
	
	private class ActionContinuousEnergyBullet : ActionModifier {//Spawn Plasma Balls over time
		string button1;
		string button2;
		float startPercent;
		float endPercent;
		/// <summary>
		/// Seconds since onInit; it is not reset when the animation loops, so the 3-second cap
		/// covers all repetitions together.
		/// </summary>
		float timer;
		/// <summary>
		/// The four throw points split the start-to-end range into quarters and sit at the middle
		/// of each quarter.
		/// </summary>
		float throw1;
		float throw2;
		float throw3;
		float throw4;
		bool thrown1, thrown2, thrown3, thrown4;
		Vector3 direction;
		
		
		public ActionContinuousEnergyBullet(float startPercent, float endPercent, Vector3 direction, string button1, string button2) {
			this.startPercent = startPercent;
			this.endPercent = endPercent;
			this.direction = direction;
			this.button1 = button1;
			this.button2 = button2;
			// Example for the grounded action (0.1571 to 0.6): diff is about 0.1107, so balls fire
			// at about 0.2125, 0.3232, 0.4339 and 0.5446.
			float diff = (endPercent-startPercent)/4;
			throw1 = startPercent + diff/2;
			throw2 = throw1 + diff;
			throw3 = throw2 + diff;
			throw4 = throw3 + diff;
		}

		public override void onInit() {
			thrown1 = false;
			thrown2 = false;
			thrown3 = false;
			thrown4 = false;
			timer = 0;
		}

		public override bool onUpdate() {
			timer += Time.deltaTime;
			// Each throw point fires once per pass; all four are checked every frame, so a long
			// frame that steps past several points fires several balls at once.
			if(action.isPastPercent(throw1) && !thrown1) {
				thrown1 = true;
				instantiateBall();
			}
			if(action.isPastPercent(throw2) && !thrown2) {
				thrown2 = true;
				instantiateBall();
			}
			if(action.isPastPercent(throw3) && !thrown3) {
				thrown3 = true;
				instantiateBall();
			}
			if(action.isPastPercent(throw4) && !thrown4) {
				thrown4 = true;
				instantiateBall();
			}
			// Rewinds to just before startPercent only when both buttons are still held and under
			// 3 seconds have passed, and clears the flags so the next pass fires four more balls.
			if(action.isPastPercent(endPercent) && timer < 3.0f &&
			   getAxis(button1+getController().getSuffix()) > 0 &&
			   getAxis(button2+getController().getSuffix()) > 0) {//Loops the animation until the player releases one button or you exceed the time limit
				action.forceSetPercent(startPercent-0.001f);
				thrown1 = false;
				thrown2 = false;
				thrown3 = false;
				thrown4 = false;
			}
			// Ends the stream early: jumping just past endPercent with every ball marked thrown
			// skips the rest of the pass, and the rewind above needs both buttons held and the
			// timer under 3, so it does not restart it.
			if(!action.isPastPercent(endPercent)) {
				if(timer >= 3.0f ||
			   	getAxis(button1+getController().getSuffix()) == 0 ||
			   	getAxis(button2+getController().getSuffix()) == 0) {//Forces the attack to end when the button is let go or the time limit is reached
					action.forceSetPercent(endPercent+0.001f);
					thrown1 = true;
					thrown2 = true;
					thrown3 = true;
					thrown4 = true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Each ball is half scale, moves at 36 along the normalized direction, weighs 10 and stuns
		/// for 0.2. Its spawn point is jittered by up to 1 unit in x and y, and the 2-unit forward
		/// offset is dropped when the shot has no x component, as for the (0, -1) aerial version.
		/// </summary>
		public void instantiateBall() {
			GameObject prefab = getController().GetComponent<PejibaVaController>().plasmaBall;
			GameObject myPlasmaBall = GameObject.Instantiate(prefab);
			Vector3 toSet = direction.normalized*36.0f;
            if(!getController().getDirection()) {
    			toSet.x *= -1;
			}
			myPlasmaBall.GetComponent<Rigidbody>().velocity = toSet;
			myPlasmaBall.transform.localScale = Vector3.one*0.5f;
			float displaceX = getController().getDirection() ? 2 : -2;
			if(toSet.x == 0) {
				displaceX = 0;
			}
			myPlasmaBall.transform.position = action.getEntity().transform.position + new Vector3(displaceX+Random.Range(-1.0f, 1.0f), 3+Random.Range(-1.0f, 1.0f), 0);
			myPlasmaBall.GetComponent<ProjectileScript>().weight = 10;
			myPlasmaBall.GetComponent<ProjectileScript>().destroyOnContact = true;
			myPlasmaBall.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
			// Damage is 12 times getMult(special), truncated; each ball also costs energy of 11
			// divided by getMult(energySaver), truncated, so with a multiplier of 1 a full pass of
			// four balls costs 44.
			myPlasmaBall.GetComponentInChildren<HitboxScript>().damage = (int)(12*BattleController.getMult(getController().special));
			myPlasmaBall.GetComponentInChildren<HitboxScript>().knockbackX = direction.normalized.x * 5f;
			myPlasmaBall.GetComponentInChildren<HitboxScript>().knockbackY = direction.normalized.y * -5f;
			myPlasmaBall.GetComponentInChildren<HitboxScript>().stunTime = 0.2f;
			myPlasmaBall.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
			myPlasmaBall.GetComponentInChildren<HitboxScript>().action = action;
			List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
			hitboxMods.Add(new HitboxSounds("hit4", "block1", false));
			myPlasmaBall.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
			getController().energy -= (int)(11.0f/BattleController.getMult(action.getEntity().GetComponent<BattleController>().energySaver));
			GameObject sfx = Jukebox.getSfxPlayer();
            sfx.transform.position = action.getEntity().transform.position;
            sfx.GetComponent<SoundEffectPlayerScript>().playSoundEffect("PejibaVa/shoot1", true, true, 0.5f);
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {
		}
	}
	
	private class ActionLaserBeamBlaster : ActionModifier {//Create outer effect
		GameObject effectBurstOuter = null;
		GameObject effectBurstInner = null;
		GameObject myBone = null;
		
		public ActionLaserBeamBlaster() {}

		public override void onInit() {
			GameObject prefab = getController().GetComponent<PejibaVaController>().effects;
			effectBurstOuter = GameObject.Instantiate(prefab);
			effectBurstInner = GameObject.Instantiate(prefab);
			Queue queue = new Queue();
			queue.Enqueue(action.getEntity());
			while(queue.Count > 0) {
				myBone = (GameObject)queue.Dequeue();
				if(myBone.name.ToLower().Contains("righthand")) {
					break;
				}
				foreach(Transform t in myBone.transform) {
					queue.Enqueue(t.gameObject);
				}
			}
			if(myBone != null) {
				effectBurstOuter.transform.parent = myBone.transform;
				effectBurstInner.transform.parent = myBone.transform;
			}
			effectBurstOuter.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
			effectBurstInner.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
			effectBurstOuter.transform.localScale = Vector3.one * 0.0005f;
			effectBurstInner.transform.localScale = Vector3.one *0.3f* 0.0005f;
			effectBurstOuter.transform.localRotation = Quaternion.identity;
			effectBurstInner.transform.localRotation = Quaternion.identity;
			effectBurstOuter.GetComponent<CSSEffectScript>().chosenSprite = 1;
			effectBurstInner.GetComponent<CSSEffectScript>().chosenSprite = 0;
			effectBurstOuter.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
			effectBurstInner.GetComponent<SpriteRenderer>().color = Color.white;
		}

		/// <summary>
		/// The charge grows 10 percent per frame from 0.0005 until 0.6353, when it is destroyed and
		/// the laser prefab is placed 2 units ahead and 3 up. Facing left is handled by turning the
		/// laser 180 degrees about y rather than mirroring a velocity; damage is the prefab's value
		/// times getMult(special).
		/// </summary>
		public override bool onUpdate() {
			if(effectBurstOuter != null) {
				effectBurstOuter.transform.localScale = effectBurstOuter.transform.localScale*1.1f;
				effectBurstInner.transform.localScale = effectBurstInner.transform.localScale*1.1f;
				if(action.isPastPercent(0.6353f)) {
					Destroy(effectBurstOuter);
					Destroy(effectBurstInner);
					GameObject prefab = getController().GetComponent<PejibaVaController>().laserBeamBlaster;
					GameObject myLaser = GameObject.Instantiate(prefab);
					myLaser.transform.rotation = Quaternion.identity;
					if(!getController().getDirection()) {
						myLaser.transform.rotation = Quaternion.Euler(0, 180, 0);
					}
					myLaser.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, 0);
					myLaser.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
					myLaser.GetComponentInChildren<HitboxScript>().damage = (int)(BattleController.getMult(getController().special)*myLaser.GetComponentInChildren<HitboxScript>().damage);
					myLaser.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
					myLaser.GetComponentInChildren<HitboxScript>().action = action;
					List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
					hitboxMods.Add(new HitboxSounds("hit14", "block1", false));
					myLaser.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
				}
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {
			Destroy(effectBurstOuter);
			Destroy(effectBurstInner);
			myBone = null;
		}
	}
	
	private class ActionKnockoffCannon : ActionModifier {//Create outer effect

		GameObject effectBurstOuter = null;
		GameObject effectBurstInner = null;
		GameObject myBone = null;
		GameObject laser;
		bool spawned;
		Vector3 direction;
		/// <summary>
		/// Rotation in degrees about z for the charge sprites, rising 6 per frame until the beam
		/// spawns and then held.
		/// </summary>
		float total;
		/// <summary>
		/// Keeps the hairMessy switch to one call per use.
		/// </summary>
		bool changedHair;
		
		public ActionKnockoffCannon() {}

		/// <summary>
		/// Attaches the charge to the right hand, with the inner sprite at 0.6 of the outer scale
		/// (0.3 times 2), and defaults the beam direction to straight ahead on the facing side.
		/// </summary>
		public override void onInit() {
			GameObject prefab = getController().GetComponent<PejibaVaController>().effects;
			effectBurstOuter = GameObject.Instantiate(prefab);
			effectBurstInner = GameObject.Instantiate(prefab);
			Queue queue = new Queue();
			queue.Enqueue(action.getEntity());
			while(queue.Count > 0) {
				myBone = (GameObject)queue.Dequeue();
				if(myBone.name.ToLower().Contains("righthand")) {
					break;
				}
				foreach(Transform t in myBone.transform) {
					queue.Enqueue(t.gameObject);
				}
			}
			if(myBone != null) {
				effectBurstOuter.transform.parent = myBone.transform;
				effectBurstInner.transform.parent = myBone.transform;
			}
			effectBurstOuter.transform.localPosition = new Vector3(0, 0.005f, -0.005f);
			effectBurstInner.transform.localPosition = new Vector3(0, 0.005f, -0.005f);
			effectBurstOuter.transform.localScale = Vector3.one * 0.0001f;
			effectBurstInner.transform.localScale = Vector3.one *0.3f* 0.0001f *2;
			effectBurstOuter.transform.rotation = Quaternion.identity;
			effectBurstInner.transform.rotation = Quaternion.identity;
			effectBurstOuter.GetComponent<CSSEffectScript>().chosenSprite = 1;
			effectBurstInner.GetComponent<CSSEffectScript>().chosenSprite = 0;
			effectBurstOuter.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
			effectBurstInner.GetComponent<SpriteRenderer>().color = Color.white;
			spawned = false;
			direction = new Vector3(1, 0, 0);
			if(!getController().getDirection()) {
				direction = new Vector3(-1, 0, 0);
			}
			total = 0;
			laser = null;
			changedHair = false;
		}

		public override bool onUpdate() {
			if(effectBurstOuter != null) {
				effectBurstOuter.transform.rotation = Quaternion.Euler(0f, 0f, total);
				effectBurstInner.transform.rotation = Quaternion.Euler(0f, 0f, total);
			}
			// Before the beam spawns, the charge grows 20 percent per frame and is clamped to 0.01
			// per axis once its scale vector's length passes 0.01. From 0.0001 per axis (length
			// about 0.00017) that takes 23 frames; the clamped length is about 0.017, still above
			// 0.01, so the clamp reapplies on every later frame.
			if(!spawned) {
				effectBurstOuter.transform.localScale = effectBurstOuter.transform.localScale*1.2f;
				effectBurstInner.transform.localScale = effectBurstInner.transform.localScale*1.2f;
				if(effectBurstOuter.transform.localScale.magnitude > 0.01f) {
					effectBurstOuter.transform.localScale = Vector3.one * 0.01f;
					effectBurstInner.transform.localScale = Vector3.one *0.01f* 0.3f * 2;
				}
				// From a third of the way through, the charge drifts 0.02 units down each frame
				// and the hair switches to hairMessy once.
				if(action.isPastPercent(0.3333f)) {
					effectBurstOuter.transform.position += Vector3.down * 0.02f;
					effectBurstInner.transform.position += Vector3.down * 0.02f;
					if(!changedHair) {
						changedHair = true;
						getController().GetComponent<PejibaVaController>().setMyHair("hairMessy");
					}
				}
				
				float speed = 6f;
				total += speed;
				// At 0.6667 the effects are detached and moved in front of the character, and the
				// beam is aimed from the stick. Input pointing behind the character is zeroed, so
				// the beam can aim forward, up or down but not backward; with no input it keeps
				// the default facing direction.
				if(action.isPastPercent(0.6667f)) {
					spawned = true;
					effectBurstOuter.transform.parent = null;
					effectBurstInner.transform.parent = null;

					float horizontal = getController().getHorizontal();
					float vertical = getController().getVertical();
					if(getController().getDirection() && horizontal < 0) {
						horizontal = 0;
					}
					if(!getController().getDirection() && horizontal > 0) {
						horizontal = 0;
					}
					if(horizontal != 0 || vertical != 0) {
						direction = new Vector3(horizontal, vertical);
					}
					effectBurstOuter.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, -0.5f);
					effectBurstInner.transform.position = effectBurstOuter.transform.position;
					GameObject prefab = getController().GetComponent<PejibaVaController>().knockoffCannon;
					laser = GameObject.Instantiate(prefab);

					// Vector3.Angle returns 0 to 180 degrees with no sign, so the angle is negated
					// for downward aims: (1, -1) gives 45, turned into -45, and facing left with
					// no input gives (-1, 0) and 180.
					float angle = Vector3.Angle(new Vector3(1, 0, 0), direction);
					if(direction.y < 0) {
						angle *= -1;
					}
					laser.transform.rotation = Quaternion.Euler(0f, 0f, angle);
					laser.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, 0);
					// The beam has no parent, so this moves it one unit along its own rotated x
					// axis, in the aimed direction.
					laser.transform.localPosition += laser.transform.right;
					laser.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
					laser.GetComponentInChildren<HitboxScript>().damage = (int)(BattleController.getMult(getController().special)*laser.GetComponentInChildren<HitboxScript>().damage);
					laser.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
					laser.GetComponentInChildren<HitboxScript>().action = action;
					List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
					hitboxMods.Add(new HitboxSounds("hit14", "block1", false));
					laser.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
				}
			}
			
			// laser compares equal to null once the beam object is destroyed, so the charge
			// effects go away with the beam; cleanUp removes them if the action ends first.
			if(spawned && laser == null) {
				Destroy(effectBurstOuter);
				Destroy(effectBurstInner);
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {
			Destroy(effectBurstOuter);
			Destroy(effectBurstInner);
			myBone = null;
		}
	}
	
	private class ActionDividingPlasmaWave : ActionModifier {//Summons outer spell
		bool spawned;
		public ActionDividingPlasmaWave() {}

		public override void onInit() {
			spawned = false;
		}

		/// <summary>
		/// Spawns one wave at 0.3 moving steeply upward at (6, 28), mirrored in x when facing left;
		/// unlike the other projectiles, no damage or hitbox values are set here, only the owner
		/// and the action on DividingWaveScript.
		/// </summary>
		public override bool onUpdate() {
			if(!spawned && action.isPastPercent(0.3f)) {
				spawned = true;
				GameObject prefab = getController().GetComponent<PejibaVaController>().dividingWave;
				GameObject wave = GameObject.Instantiate(prefab);
				wave.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, 0);
				wave.GetComponent<Rigidbody>().velocity = new Vector3(getController().getDirection() ? 6 : -6, 28);
				wave.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
				wave.GetComponent<DividingWaveScript>().action = action;
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {
		}
	}
	
	private class ActionSuperBall : ActionModifier {//Create outer effect
		GameObject effectBurstOuter = null;
		GameObject effectBurstOuter2 = null;
		GameObject effectBurstInner = null;
		GameObject myBone = null;
		bool spawned;
		Vector3 direction;
		Vector3 disp;
		Vector3 offset;
		Vector3 originalPos;
		
		public ActionSuperBall() {}

		/// <summary>
		/// Three layered sprites are attached to the hips, and originalPos is recorded so onUpdate
		/// can hold the body in place; the default aim is diagonally down toward the facing side.
		/// </summary>
		public override void onInit() {
			GameObject prefab = getController().GetComponent<PejibaVaController>().effects;
			effectBurstOuter2 = GameObject.Instantiate(prefab);
			effectBurstOuter = GameObject.Instantiate(prefab);
			effectBurstInner = GameObject.Instantiate(prefab);
			Queue queue = new Queue();
			queue.Enqueue(action.getEntity());
			while(queue.Count > 0) {
				myBone = (GameObject)queue.Dequeue();
				if(myBone.name.ToLower().Contains("hips")) {
					break;
				}
				foreach(Transform t in myBone.transform) {
					queue.Enqueue(t.gameObject);
				}
			}
			if(myBone != null) {
				effectBurstOuter2.transform.parent = myBone.transform;
				effectBurstOuter.transform.parent = myBone.transform;
				effectBurstInner.transform.parent = myBone.transform;
			}
			disp = new Vector3(0, 0.75f, 0);
			offset = new Vector3(0, 0.02f, 0);
			effectBurstOuter2.transform.localScale = Vector3.one * 1.5f * 0.001f;
			effectBurstOuter.transform.localScale = Vector3.one * 0.001f;
			effectBurstInner.transform.localScale = Vector3.one *0.67f* 0.001f;
			effectBurstOuter2.transform.rotation = Quaternion.identity;
			effectBurstOuter.transform.rotation = Quaternion.identity;
			effectBurstInner.transform.rotation = Quaternion.identity;
			effectBurstOuter2.GetComponent<CSSEffectScript>().chosenSprite = 24;
			effectBurstOuter.GetComponent<CSSEffectScript>().chosenSprite = 24;
			effectBurstInner.GetComponent<CSSEffectScript>().chosenSprite = 23;
			effectBurstOuter2.GetComponent<SpriteRenderer>().color = Color.white;
			effectBurstOuter.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
			effectBurstInner.GetComponent<SpriteRenderer>().color = Color.white;
			spawned = false;
			direction = new Vector3(1, -1, 0);
			if(!getController().getDirection()) {
				direction = new Vector3(-1, -1, 0);
			}
			originalPos = action.getEntity().transform.position;
		}

		public override bool onUpdate() {
			// Resets the body to its starting position every frame, so it stays where the move
			// began for the whole action.
			action.getEntity().transform.position = originalPos;
			if(!spawned) {
				effectBurstOuter2.transform.rotation = Quaternion.identity;
				effectBurstOuter.transform.rotation = Quaternion.identity;
				effectBurstInner.transform.rotation = Quaternion.identity;
				effectBurstOuter2.transform.localScale = effectBurstOuter2.transform.localScale*1.1f;
				effectBurstOuter.transform.localScale = effectBurstOuter.transform.localScale*1.1f;
				effectBurstInner.transform.localScale = effectBurstInner.transform.localScale*1.1f;
				// The charge grows 10 percent per frame until the largest sprite's scale length
				// exceeds 0.04; then all three get fixed sizes that keep the 1.5 and 0.67 ratios.
				// Their position is 0.75 times that length plus 0.02 upward, so the ball rises
				// above the hips as it grows.
				float mag = 0.04f;
				if(effectBurstOuter2.transform.localScale.magnitude > mag) {
					effectBurstOuter2.transform.localScale = Vector3.one * mag;
					effectBurstOuter.transform.localScale = Vector3.one * mag/1.5f;
					effectBurstInner.transform.localScale = Vector3.one *mag*0.67f/1.5f;
				}
				effectBurstOuter2.transform.localPosition = disp*effectBurstOuter2.transform.localScale.magnitude+offset;
				effectBurstOuter.transform.localPosition = effectBurstOuter2.transform.localPosition;
				effectBurstInner.transform.localPosition = effectBurstOuter2.transform.localPosition;
				// Aimed as for the Knockoff Cannon, except that upward input is also zeroed, so
				// the ball can only go forward, down or both. It moves slowly, at 1.5 units per
				// second, from the charge's x and y at the body's z.
				if(action.isPastPercent(0.4f)) {
					spawned = true;
					float horizontal = getController().getHorizontal();
					float vertical = getController().getVertical();
					if(getController().getDirection() && horizontal < 0) {
						horizontal = 0;
					}
					if(!getController().getDirection() && horizontal > 0) {
						horizontal = 0;
					}
					if(vertical > 0) {
						vertical = 0;
					}
					if(horizontal != 0 || vertical != 0) {
						direction = new Vector3(horizontal, vertical);
					}
					GameObject prefab = getController().GetComponent<PejibaVaController>().superBall;
					GameObject blast = GameObject.Instantiate(prefab);
					blast.GetComponent<Rigidbody>().velocity = direction.normalized*1.5f;
					blast.transform.position = new Vector3(effectBurstOuter2.transform.position.x, effectBurstOuter2.transform.position.y, action.getEntity().transform.position.z);
					blast.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
					blast.GetComponentInChildren<HitboxScript>().damage = (int)(BattleController.getMult(getController().special)*blast.GetComponentInChildren<HitboxScript>().damage);
					blast.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
					blast.GetComponentInChildren<HitboxScript>().action = action;
					List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
					hitboxMods.Add(new HitboxSounds("hit12", "block1", false));
					blast.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
					
					Destroy(effectBurstOuter2);
					Destroy(effectBurstOuter);
					Destroy(effectBurstInner);
				}
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {
			Destroy(effectBurstOuter2);
			Destroy(effectBurstOuter);
			Destroy(effectBurstInner);
			myBone = null;
		}
	}
	
	private class ActionControlBall : ActionModifier {//Summons outer spell
		GameObject ball;
		bool spawned;
		public ActionControlBall() {}

		public override void onInit() {
			spawned = false;
		}

		/// <summary>
		/// After the ball spawns at 0.3623, the action is set back to 0.4203 on every frame past
		/// 0.42 for as long as the ball object still exists, so the character stays in that pose
		/// until the ball is destroyed.
		/// </summary>
		public override bool onUpdate() {
			if(!spawned && action.isPastPercent(0.3623f)) {
				spawned = true;
				GameObject prefab = getController().GetComponent<PejibaVaController>().controlBall;
				ball = GameObject.Instantiate(prefab);
				ball.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, 0);
				ball.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
				ball.GetComponentInChildren<HitboxScript>().damage = (int)(BattleController.getMult(getController().special)*ball.GetComponentInChildren<HitboxScript>().damage);
				ball.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
				ball.GetComponentInChildren<HitboxScript>().action = action;
			}
			if(spawned && ball != null && action.isPastPercent(0.42f)) {
				action.forceSetPercent(0.4203f);
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {
		}
	}
	
	private class ActionRectangleWave : ActionModifier {//Summons outer spell
		bool spawned;
		Vector3 originalPos;
		public ActionRectangleWave() {}

		public override void onInit() {
			spawned = false;
			originalPos = action.getEntity().transform.position;
		}

		public override bool onUpdate() {
			action.getEntity().transform.position = originalPos;
			if(!spawned && action.isPastPercent(0.4231f)) {
				spawned = true;
				// Self-damage of 1500 times getMult(special) divided by getMult(defense),
				// truncated, with health floored at zero; with both multipliers at 1 this removes
				// 1500 health.
				getController().health -= (int)(1500*BattleController.getMult(getController().special)/BattleController.getMult(getController().defense));
				if(getController().health < 0) {
					getController().health = 0;
				}
				Vector3 direction = new Vector3(1, -1, 0);
				if(!getController().getDirection()) {
					direction = new Vector3(-1, -1, 0);
				}
				float horizontal = getController().getHorizontal();
				float vertical = getController().getVertical();
				if(getController().getDirection() && horizontal < 0) {
					horizontal = 0;
				}
				if(!getController().getDirection() && horizontal > 0) {
					horizontal = 0;
				}
				if(vertical > 0) {
					vertical = 0;
				}
				if(horizontal != 0 || vertical != 0) {
					direction = new Vector3(horizontal, vertical);
				}
				GameObject prefab = getController().GetComponent<PejibaVaController>().rectangleWave;
				GameObject wave = GameObject.Instantiate(prefab);
				wave.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, 0);
				wave.GetComponent<Rigidbody>().velocity = direction.normalized*25;

				// Vertical input is clamped to zero or below, so direction.y is never positive and
				// the angle is always negated: (1, -1) gives -45 degrees and the default
				// facing-left (-1, -1) gives -135. The wave moves at 25 along that direction.
				float angle = Vector3.Angle(new Vector3(1, 0, 0), direction);
				angle *= -1;
				wave.transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));

				wave.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
				wave.GetComponentInChildren<HitboxScript>().damage = (int)(BattleController.getMult(getController().special)*wave.GetComponentInChildren<HitboxScript>().damage);
				wave.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
				wave.GetComponentInChildren<HitboxScript>().action = action;
				List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
				hitboxMods.Add(new HitboxSounds("hit12", "block1", false));
				wave.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {
		}
	}
    
    private class ActionHomingAttack : ActionModifier {//Summons projectiles along its path
        GameObject ball;
        int spawned;
        float timer;
		Vector3 originalPos;
        
        public ActionHomingAttack() {}

		/// <summary>
		/// drainUlt(1) and the camera swap run as soon as the action starts; the camera index is 1
		/// when playerNum is true and 2 otherwise.
		/// </summary>
		public override void onInit() {
			spawned = 0;
			// Starts at 1 so the first ball is not delayed by the 0.075-second spacing.
			timer = 1;
			getController().drainUlt(1);
			if(getController().playerNum) {
				CameraController.swapCameras(1, 0.58f);
			}else{
				CameraController.swapCameras(2, 0.58f);
			}
			originalPos = action.getEntity().transform.position;
		}

		public override bool onUpdate() {
			action.getEntity().transform.position = originalPos;
			timer += Time.deltaTime;
			// Up to six balls, at least 0.075 seconds apart, from 0.5957 on; each gets a random
			// velocity of up to 15 in x and y, and damage scaled by both getMult(special) and
			// getMult(ultDamage). If the action ends first, fewer than six are fired.
			if(spawned < 6 && action.isPastPercent(0.5957f) && timer > 0.075f) {
				spawned ++;
				timer = 0;
				GameObject prefab = getController().GetComponent<PejibaVaController>().homingBall;
				ball = GameObject.Instantiate(prefab);
				ball.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, 0);
				ball.GetComponent<Rigidbody>().velocity = new Vector3(UnityEngine.Random.Range(-15.0f, 15.0f), UnityEngine.Random.Range(-15.0f, 15.0f), 0);
				ball.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
				ball.GetComponentInChildren<HitboxScript>().damage = (int)(BattleController.getMult(getController().special)*BattleController.getMult(getController().ultDamage)*ball.GetComponentInChildren<HitboxScript>().damage);
				ball.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
				ball.GetComponentInChildren<HitboxScript>().action = action;
				List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
				hitboxMods.Add(new HitboxSounds("hit2", "block1", false));
				ball.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {
		}
    }
	
	private class ActionSupercharger : ActionModifier {//Enters Supercharger mode

		bool transformed;

		public ActionSupercharger() {}

		/// <summary>
		/// Spends the level-2 ultimate and swaps the camera as soon as the action begins, before
		/// the transform point.
		/// </summary>
		public override void onInit() {
			transformed = false;
			getController().drainUlt(2);
			if(getController().playerNum) {
				CameraController.swapCameras(1, 0.5f);
			}else{
				CameraController.swapCameras(2, 0.5f);
			}
		}

		public override bool onUpdate() {
			// The transformed flag makes enterSuperchargerMode run once per action; a second call
			// would only restart the 10-second timer.
			if(!transformed && action.isPastPercent(0.2535f)) {
				transformed = true;
				getController().GetComponent<PejibaVaController>().enterSuperchargerMode();
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		public override void cleanUp() {}
	}
	
	private class ActionUltraBlast : ActionModifier {//Create outer effect

		GameObject effectBurstOuter = null;
		GameObject effectBurstInner = null;
		GameObject effectBurstOuter2 = null;
		GameObject effectBurstInner2 = null;
		GameObject myBone = null;
		GameObject laser;
		bool spawned;
		Vector3 direction;
		bool changedHair;
		Vector3 originalPos;
		
		public ActionUltraBlast() {}

		/// <summary>
		/// Spends the level-3 ultimate, swaps the camera for 0.75, records the start position and
		/// attaches one charge pair to each hand, both pairs with the same scales and colours.
		/// </summary>
		public override void onInit() {
			getController().drainUlt(3);
			if(getController().playerNum) {
				CameraController.swapCameras(1, 0.75f);
			}else{
				CameraController.swapCameras(2, 0.75f);
			}
			originalPos = action.getEntity().transform.position;
			GameObject prefab = getController().GetComponent<PejibaVaController>().effects;
			effectBurstOuter = GameObject.Instantiate(prefab);
			effectBurstInner = GameObject.Instantiate(prefab);
			effectBurstOuter2 = GameObject.Instantiate(prefab);
			effectBurstInner2 = GameObject.Instantiate(prefab);
			Queue queue = new Queue();
			queue.Enqueue(action.getEntity());
			while(queue.Count > 0) {
				myBone = (GameObject)queue.Dequeue();
				if(myBone.name.ToLower().Contains("righthand")) {
					break;
				}
				foreach(Transform t in myBone.transform) {
					queue.Enqueue(t.gameObject);
				}
			}
			if(myBone != null) {
				effectBurstOuter.transform.parent = myBone.transform;
				effectBurstInner.transform.parent = myBone.transform;
			}
			// Cleared between the two breadth-first searches; the second search reuses the
			// variable to find the left hand.
			myBone = null;
			queue = new Queue();
			queue.Enqueue(action.getEntity());
			while(queue.Count > 0) {
				myBone = (GameObject)queue.Dequeue();
				if(myBone.name.ToLower().Contains("lefthand")) {
					break;
				}
				foreach(Transform t in myBone.transform) {
					queue.Enqueue(t.gameObject);
				}
			}
			if(myBone != null) {
				effectBurstOuter2.transform.parent = myBone.transform;
				effectBurstInner2.transform.parent = myBone.transform;
			}
			effectBurstOuter.transform.localPosition = new Vector3(0, 0.005f, -0.005f);
			effectBurstInner.transform.localPosition = new Vector3(0, 0.005f, -0.005f);
			effectBurstOuter2.transform.localPosition = new Vector3(0, 0.005f, -0.005f);
			effectBurstInner2.transform.localPosition = new Vector3(0, 0.005f, -0.005f);
			effectBurstOuter.transform.localScale = Vector3.one * 0.0001f;
			effectBurstInner.transform.localScale = Vector3.one *0.3f* 0.0001f *2;
			effectBurstOuter2.transform.localScale = Vector3.one * 0.0001f;
			effectBurstInner2.transform.localScale = Vector3.one *0.3f* 0.0001f *2;
			effectBurstOuter.transform.localRotation = Quaternion.identity;
			effectBurstInner.transform.localRotation = Quaternion.identity;
			effectBurstOuter2.transform.localRotation = Quaternion.identity;
			effectBurstInner2.transform.localRotation = Quaternion.identity;
			effectBurstOuter.GetComponent<CSSEffectScript>().chosenSprite = 1;
			effectBurstInner.GetComponent<CSSEffectScript>().chosenSprite = 0;
			effectBurstOuter2.GetComponent<CSSEffectScript>().chosenSprite = 1;
			effectBurstInner2.GetComponent<CSSEffectScript>().chosenSprite = 0;
			effectBurstOuter.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
			effectBurstInner.GetComponent<SpriteRenderer>().color = Color.white;
			effectBurstOuter2.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0, 0.6f);
			effectBurstInner2.GetComponent<SpriteRenderer>().color = Color.white;
			spawned = false;
			direction = new Vector3(1, 0, 0);
			if(!getController().getDirection()) {
				direction = new Vector3(-1, 0, 0);
			}
			laser = null;
			changedHair = false;
		}

		/// <summary>
		/// Pins the body to originalPos every frame. Before 0.5 the right-hand pair grows 60
		/// percent per frame and the left-hand pair is sized from the right-hand pair's new scale
		/// times 1.6; once the right-hand outer's scale length passes 0.02, all four are set to the
		/// same fixed sizes.
		/// </summary>
		public override bool onUpdate() {
			action.getEntity().transform.position = originalPos;
			if(!spawned) {
				effectBurstOuter.transform.localScale = effectBurstOuter.transform.localScale*1.6f;
				effectBurstInner.transform.localScale = effectBurstInner.transform.localScale*1.6f;
				effectBurstOuter2.transform.localScale = effectBurstOuter.transform.localScale*1.6f;
				effectBurstInner2.transform.localScale = effectBurstInner.transform.localScale*1.6f;
				if(effectBurstOuter.transform.localScale.magnitude > 0.02f) {
					effectBurstOuter.transform.localScale = Vector3.one * 0.02f;
					effectBurstInner.transform.localScale = Vector3.one *0.02f* 0.3f * 2;
					effectBurstOuter2.transform.localScale = Vector3.one * 0.02f;
					effectBurstInner2.transform.localScale = Vector3.one *0.02f* 0.3f * 2;
				}
				// From 0.25 all four charges drift down 0.02 per frame and the hair switches to
				// hairMessy once.
				if(action.isPastPercent(0.25f)) {
					effectBurstOuter.transform.position += Vector3.down * 0.02f;
					effectBurstInner.transform.position += Vector3.down * 0.02f;
					effectBurstOuter2.transform.position += Vector3.down * 0.02f;
					effectBurstInner2.transform.position += Vector3.down * 0.02f;
					if(!changedHair) {
						changedHair = true;
						getController().GetComponent<PejibaVaController>().setMyHair("hairMessy");
					}
				}
				// At 0.5 the left-hand pair is destroyed, the right-hand pair is moved in front of
				// the character, and the beam is aimed as in the Knockoff Cannon: backward input
				// zeroed and the unsigned angle negated for downward aims. Damage is scaled by
				// both getMult(special) and getMult(ultDamage).
				if(action.isPastPercent(0.5f)) {
					spawned = true;
					effectBurstOuter.transform.parent = null;
					effectBurstInner.transform.parent = null;
					Destroy(effectBurstOuter2);
					Destroy(effectBurstInner2);
					
					float horizontal = getController().getHorizontal();
					float vertical = getController().getVertical();
					if(getController().getDirection() && horizontal < 0) {
						horizontal = 0;
					}
					if(!getController().getDirection() && horizontal > 0) {
						horizontal = 0;
					}
					if(horizontal != 0 || vertical != 0) {
						direction = new Vector3(horizontal, vertical);
					}
					effectBurstOuter.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, -0.5f);
					effectBurstInner.transform.position = effectBurstOuter.transform.position;
					effectBurstOuter.transform.rotation = Quaternion.identity;
					effectBurstInner.transform.rotation = Quaternion.identity;
					GameObject prefab = getController().GetComponent<PejibaVaController>().ultraBlast;
					laser = GameObject.Instantiate(prefab);

					float angle = Vector3.Angle(new Vector3(1, 0, 0), direction);
					if(direction.y < 0) {
						angle *= -1;
					}
					laser.transform.rotation = Quaternion.Euler(0f, 0f, angle);
					laser.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2 : -2, 3, 0);
					laser.transform.localPosition += laser.transform.right;
					laser.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
					laser.GetComponentInChildren<HitboxScript>().damage = (int)(BattleController.getMult(getController().special)*BattleController.getMult(getController().ultDamage)*laser.GetComponentInChildren<HitboxScript>().damage);
					laser.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
					laser.GetComponentInChildren<HitboxScript>().action = action;
					List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
					hitboxMods.Add(new HitboxSounds("hit14", "block1", false));
					laser.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
				}
			}
			
			// Once the beam object is destroyed, the remaining effects are removed with it.
			if(spawned && laser == null) {
				Destroy(effectBurstOuter);
				Destroy(effectBurstInner);
				Destroy(effectBurstOuter2);
				Destroy(effectBurstInner2);
			}
			return false;
		}

		public override bool shouldFinish() {
			return true;
		}

		/// <summary>
		/// Removes any effects still present if the action stops before the beam appears or while
		/// it is still live.
		/// </summary>
		public override void cleanUp() {
			Destroy(effectBurstOuter);
			Destroy(effectBurstInner);
			Destroy(effectBurstOuter2);
			Destroy(effectBurstInner2);
			myBone = null;
		}
	}
}
