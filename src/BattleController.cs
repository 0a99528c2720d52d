/*
 * Drives one fighter in a two-player fighting game and serves as the abstract base that each
 * character subclass fills with its own attack Actions. Start builds the button latches, input
 * buffers and actionMap, then enters Idle. Each Update reads input through getAxis and handles
 * freezing, screen clamping, facing, KO hand-off, combo reset, sleep recovery and ultimate charge.
 * It then picks the next Action from actionMap, and every change goes through setCurrentAction,
 * which cleans up the old Action before initialising the new one. Hitboxes call dealDamage, which
 * resolves clashes, grabs, blocks, damage, the attacker's ultimate gain and hitstun. Static fields
 * are shared by every fighter instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class BattleController : MonoBehaviour {
	// Early edit: I will only be supporting two player games, no more than two pairs of two characters at a time.

	public static bool universalCanSwap = true;
	/// <summary>
	/// Slot 1 counts hits landed on player 1 and slot 0 counts hits landed on player 2. dealDamage
	/// increments the victim's slot. Update zeroes it once that fighter is out of every hit, sleep
	/// and grab state, so the value is the length of the combo in progress.
	/// </summary>
	public static int[] comboCount = new int[2];
	/// <summary>
	/// Start uses this to choose the "_1" or "_2" suffix, and every input axis name this fighter
	/// reads carries that suffix.
	/// </summary>
	public bool playerNum; // true for player 1, false for player 2
	public UnityEngine.Sprite icon;
	public string charName;
	public Font nameFont;
	public int fontSize;
	/// <summary>
	/// Used here only to scale energy regained while in Sleep: 0.05 × deltaTime × 60000 gives 3000
	/// energy per second.
	/// </summary>
	public static int maxTeamHealth = 60000;
	/// <summary>
	/// Kept within 0..maxHealth by dealDamage. Once it reaches zero, Update switches to KO and
	/// starts the KOtime countdown.
	/// </summary>
	public int maxHealth;
	public int health;
	public int maxEnergy;
	/// <summary>
	/// Each block in dealDamage costs 300, floored at 0. Energy at or below zero forces Sleep, and
	/// Sleep refills it up to maxEnergy. Low energy also raises incoming damage.
	/// </summary>
	public int energy;
	/// <summary>
	/// Stats such as this are turned into multipliers with getMult, 1.2 to the power of the stat.
	/// groundSpeed scales both walking and running speed and their loop times in fillActionMap.
	/// </summary>
	public float groundSpeed;
	public float airSpeed;
	/// <summary>
	/// Incoming damage in dealDamage is divided by getMult(defense), so a defense of 1 cuts damage
	/// to about 83%.
	/// </summary>
	public float defense;
	/// <summary>
	/// Multiplies every ultimate gain in chargeUlt through getMult. This covers both the passive
	/// time-based gain and the gain from landing hits.
	/// </summary>
	public float ultCharging;
	public float normal;
	public float special;
	public float energySaver;
	public float throws;
	public float combo;
	/// <summary>
	/// Divides hitstun, freeze and block-freeze times in dealDamage through getMult. It also
	/// decides whether a weak hit causes a stun action at all.
	/// </summary>
	public float resist;
	public float clash;
	public float ultDamage;
	/// <summary>
	/// With ultCharging at 0, the passive gain in Update is deltaTime × 0.3 × 1 × 6, which is 1.8
	/// charge per second. One 100-point star therefore takes about 55.6 seconds.
	/// </summary>
	public static float generalUltChargeSpeed = 6;
	/// <summary>
	/// Exponents applied in dealDamage to damage dealt and to the combo count when computing the
	/// attacker's ultimate gain.
	/// </summary>
	public static float ultChargeDamageInfluence = 1;
	public static float ultChargeComboInfluence = 1.25f;
	public static float ultChargeTimeInfluence = 0.3f;
	/// <summary>
	/// The number of frames counted before the set of held buttons is copied into inputBuffer.
	/// Attack trees can only fire on the steady frame where that copy happens.
	/// </summary>
	public static int controlBufferLength = 6;
	/// <summary>
	/// Seconds that must pass since this fighter's last swap before another Swap action is
	/// accepted.
	/// </summary>
	public static float minTimeForTags = 10;
	/// <summary>
	/// Multiplies a hitbox's stunTime before resistance is applied. The result sets hitstun
	/// duration or, for freezing hitboxes, freeze duration.
	/// </summary>
	public static float universalComboScalar = 1.5f;
	/// <summary>
	/// Multiplies a hitbox's raw damage in dealDamage before the energy and defense terms are
	/// applied.
	/// </summary>
	public static float universalDamageScalar = 3;
 	private Animator anim;
	/// <summary>
	/// Per-button latch keyed by full axis name. An entry goes false once its press has been used
	/// and returns to true only when the axis reads 0 again, so holding a button triggers it once.
	/// </summary>
	private Dictionary<string, bool> canPressButtons;
	private string suffix;
	/// <summary>
	/// Never null after Start, since Start ends in endAction. Update, LateUpdate and
	/// OnCollisionEnter all read it without a null check.
	/// </summary>
	private Action currentAction;
	/// <summary>
	/// Maps move and state names to Action instances that are reused each time they are entered.
	/// Update writes moveName on these shared instances before activating them.
	/// </summary>
	private Dictionary<string, Action> actionMap;
	private bool isOnGround;
	/// <summary>
	/// True faces +x (y rotation 90), false faces −x. Update sets true when the opponent has the
	/// larger x.
	/// </summary>
	private bool direction;
	/// <summary>
	/// Ranges from 0 to 300, where each 100 is one star. Ultimate1, 2 and 3 require 100, 200 and
	/// 300 respectively.
	/// </summary>
	protected float currentUltCharge;
	/// <summary>
	/// Seconds spent at zero health. Update sets it to −1 once the KO hand-off has run, so that
	/// hand-off happens only once.
	/// </summary>
	private float KOtime;
	private float timeAfterSwap;
	private int controlBufferCount;
	/// <summary>
	/// Buttons currently held, updated every frame. inputBuffer is the snapshot of it taken after
	/// controlBufferLength steady frames, and getAxis replays it as presses while no move is
	/// running.
	/// </summary>
	private List<string> controlBuffer;
	private List<string> inputBuffer;
	protected bool canSwap;
	/// <summary>
	/// Non-null while the fighter is frozen. Update stops the animator and counts frozenTime down,
	/// then destroys the block.
	/// </summary>
	protected GameObject iceBlock;
	private float frozenTime;
	protected bool intangible;
	protected bool invincible;
	/// <summary>
	/// Hitbox objects that have already struck this fighter, exposed through containsHitbox and
	/// removeFromCurrentHits. Destroyed entries are pruned whenever the fighter is Idle.
	/// </summary>
	private List<GameObject> currentHits;
	/// <summary>
	/// Shared by every fighter and reassigned by each Start call. It supplies human/computer flags,
	/// the opposing current fighter, team rotation and KO replacement.
	/// </summary>
	private static TeamController teamControl;
	/// <summary>
	/// Cached once per Update from getAxis and returned by getHorizontal and getVertical for the
	/// rest of that frame.
	/// </summary>
	private float horizontal;
	private float vertical;
	/// <summary>
	/// Exposed through getCommands. Nothing in this class assigns it, so it stays null unless a
	/// subclass sets it.
	/// </summary>
	protected List<MoveCommand> commands;

	/// <summary>
	/// Each getter returns the subclass's Action for one move. fillActionMap stores the result
	/// under the matching key. A null result is replaced by whatever getLP returned, so getLP's
	/// Action is the fallback for every missing move.
	/// </summary>
	public abstract Action getLP();
	public abstract Action getLPAir();
	public abstract Action getForwardLP();
	public abstract Action getForwardLPAir();
	public abstract Action getDownLP();
	public abstract Action getDownLPAir();
	public abstract Action getMP();
	public abstract Action getMPAir();
	public abstract Action getForwardMP();
	public abstract Action getForwardMPAir();
	public abstract Action getDownMP();
	public abstract Action getDownMPAir();
	public abstract Action getHP();
	public abstract Action getHPAir();
	public abstract Action getForwardHP();
	public abstract Action getForwardHPAir();
	public abstract Action getDownHP();
	public abstract Action getDownHPAir();
	public abstract Action getLK();
	public abstract Action getLKAir();
	public abstract Action getForwardLK();
	public abstract Action getForwardLKAir();
	public abstract Action getDownLK();
	public abstract Action getDownLKAir();
	public abstract Action getMK();
	public abstract Action getMKAir();
	public abstract Action getForwardMK();
	public abstract Action getForwardMKAir();
	public abstract Action getDownMK();
	public abstract Action getDownMKAir();
	public abstract Action getHK();
	public abstract Action getHKAir();
	public abstract Action getForwardHK();
	public abstract Action getForwardHKAir();
	public abstract Action getDownHK();
	public abstract Action getDownHKAir();
	public abstract Action getLHP();
	public abstract Action getLHPAir();
	public abstract Action getLPHK();
	public abstract Action getLPHKAir();
	public abstract Action getMHP();
	public abstract Action getMHPAir();
	public abstract Action getMPHK();
	public abstract Action getMPHKAir();
	public abstract Action getLHK();
	public abstract Action getLHKAir();
	public abstract Action getLKHP();
	public abstract Action getLKHPAir();
	public abstract Action getMHK();
	public abstract Action getMHKAir();
	public abstract Action getMKHP();
	public abstract Action getMKHPAir();
	public abstract Action getHPHK();
	public abstract Action getHPHKAir();
	public abstract Action getUltimate1();
	public abstract Action getUltimate1Air();
	public abstract Action getUltimate2();
	public abstract Action getUltimate2Air();
	public abstract Action getUltimate3();
	public abstract Action getUltimate3Air();

	/// <summary>
	/// The order matters here. The suffix must exist before the latch keys are built, and
	/// fillActionMap must fill actionMap before endAction looks up "Idle". fillActionMap calls Add,
	/// so running Start twice on one instance would throw on the duplicate keys.
	/// </summary>
	protected void Start() {
		anim = GetComponent<Animator>();
		canPressButtons = new Dictionary<string, bool>();
		suffix = "_2";
		if (playerNum) {
			suffix = "_1";
		}
		canPressButtons.Add("Start"+suffix, true);
		canPressButtons.Add("LightPunch"+suffix, true);
		canPressButtons.Add("LightKick"+suffix, true);
		canPressButtons.Add("MedPunch"+suffix, true);
		canPressButtons.Add("MedKick"+suffix, true);
		canPressButtons.Add("HeavyPunch"+suffix, true);
		canPressButtons.Add("HeavyKick"+suffix, true);
		canPressButtons.Add("RotateParty"+suffix, true);
		canPressButtons.Add("Swap"+suffix, true);
		controlBuffer = new List<string>();
		inputBuffer = new List<string>();
		actionMap = new Dictionary<string, Action>();
		fillActionMap();
		// Edit: "Idle" is the default action for a character
		endAction();
		currentHits = new List<GameObject>();
		teamControl = FindObjectOfType<TeamController>();
		KOtime = 0;
		timeAfterSwap = 0;
		canSwap = true;
		intangible = false;
		invincible = false;
	}

	public List<MoveCommand> getCommands() {
		return commands;
	}

	/// <summary>
	/// Returns false while the current camera has either focus component present and enabled.
	/// Nearly every input branch in Update checks this, so movement and attacks are ignored during
	/// those camera focuses. With no current camera it returns true.
	/// </summary>
	public bool controlsEnabled() {
		if(CameraController.currentCam != null) {
			if((CameraController.currentCam.p1focus != null && CameraController.currentCam.p1focus.enabled) || (CameraController.currentCam.p2focus != null && CameraController.currentCam.p2focus.enabled)) {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Forwards the late frame to the running Action so it can act after every Update has finished.
	/// </summary>
	protected void LateUpdate() {
		currentAction.onLateUpdate();
	}

	public float getHorizontal() {
		return horizontal;
	}

	public float getVertical() {
		return vertical;
	}

	/// <summary>
	/// Builds a cube on this fighter, turned 45° about y, centred on the BoxCollider and 1.2 times
	/// its size, and gives it IceMat from Resources. The fighter needs a BoxCollider for this to
	/// work. The cube's own collider is then removed.
	/// </summary>
	public void setFrozen(float time) {
		frozenTime = time;
		iceBlock = GameObject.CreatePrimitive(PrimitiveType.Cube);
		iceBlock.transform.rotation = Quaternion.Euler(0, 45, 0);
		iceBlock.transform.parent = transform;
		iceBlock.transform.localPosition = GetComponent<BoxCollider>().center;
		iceBlock.transform.localScale = GetComponent<BoxCollider>().size * 1.2f;
		Material iceMat = (Material) Resources.Load("IceMat", typeof(Material));
		iceBlock.GetComponent<MeshRenderer>().material = iceMat;
		if(iceBlock.GetComponent<Collider>() != null || frozenTime <= 0) {
			Destroy(iceBlock.GetComponent<Collider>());
		}
		if(iceBlock != null) {
			// Destroys every HitboxScript object under this fighter, which cancels attacks that
			// were active when the freeze began.
			HitboxScript[] hits = GetComponentsInChildren<HitboxScript>();
			foreach(HitboxScript hit in hits) {
				Destroy(hit.gameObject);
			}
		}
	}

	/// <summary>
	/// Runs only for BoundaryWalls contacts. The fighter is pushed 7 units toward the wall's side
	/// only when the opponent also lies beyond that side, which lets it pass the wall to stay near
	/// the opponent.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.layer == LayerMask.NameToLayer("BoundaryWalls")) {
			if(CameraController.currentCam.getPlayer(!playerNum) != null) {
				if(collision.contacts[0].point.x > transform.position.x) {
					// If the collision occurs on your right, and your opponent is to your right, you will be put 7 units to the right
					if(transform.position.x < CameraController.currentCam.getPlayer(!playerNum).transform.position.x) {
						transform.position = new Vector3(transform.position.x + 7, transform.position.y, transform.position.z);
					}
				}
				if(collision.contacts[0].point.x < transform.position.x) {
					// If the collision occurs on your left, and your opponent is to your left, you will be put 7 units to the left
					if(transform.position.x > CameraController.currentCam.getPlayer(!playerNum).transform.position.x) {
						transform.position = new Vector3(transform.position.x - 7, transform.position.y, transform.position.z);
					}
				}
			}

			// Turns an active hit reaction into HitWall for the remaining share of its time.
			// getCurrentTime is used as the elapsed fraction: a total of 0.8 with 0.25 elapsed
			// gives 0.8 × 0.75 = 0.6 s. The 0.001 floor keeps the duration positive.
			if(currentAction.getActionName().Equals("HitBig") || currentAction.getActionName().Equals("HitSmall")) {
				float time = currentAction.getTotalTime()*(1 - currentAction.getCurrentTime());
				if(time <= 0) {
					time = 0.001f;
				}
				setCurrentAction(new Action(gameObject, "HitWall", time));
			}
		}
	}

	public static float getAxis(string axisName) { // This is not an override from TeamUtility.IO.InputManager.GetAxis, it is a seperate method which calls the aforementioned method
		
		// The owning fighter is chosen by whether the axis name contains "_1". While that fighter
		// has no move running, any axis held in its inputBuffer reads as 1, so buffered presses
		// keep firing until a move starts or Idle clears the buffer.
		BattleController curr = CameraController.currentCam.getPlayer(axisName.Contains("_1")).GetComponent<BattleController>();
		if(curr.currentAction.moveName.Length == 0 && curr.inputBuffer.Contains(axisName)) {
			return 1;
		}
		// Human sides read the real input device through TeamUtility's InputManager. Every other
		// case below is a computer side, whose values come from random rolls.
		if(((teamControl.isHuman1 && axisName.Contains("_1")) || (teamControl.isHuman2 && axisName.Contains("_2")))) {
			return TeamUtility.IO.InputManager.GetAxis(axisName, TeamUtility.IO.PlayerID.One);
		} else {
			// Computer horizontal input: if the opponent is asleep, or on a 25% roll, it steps
			// toward an opponent more than 3 units away. Otherwise Random.Range(-2, 3) on ints
			// gives −2..2, which halves to −1, −0.5, 0, 0.5 or 1.
			BattleController other = CameraController.currentCam.getPlayer(!axisName.Contains("_1")).GetComponent<BattleController>();
			if(axisName.Contains("Horizontal")) {
				if(other.getCurrentAction().getActionName().Equals("Sleep") || UnityEngine.Random.Range(0f, 100f) < 25) {
					if(other.transform.position.x < curr.transform.position.x - 3) {
						return -1;
					}
					if(other.transform.position.x > curr.transform.position.x + 3) {
						return 1;
					}
				}
				return UnityEngine.Random.Range(-2, 3)/2f;
			}
			// Computer vertical input: against a sleeping opponent it crouches half the time.
			// Otherwise it returns 0 with 87% chance, and then −1 half the time. The remainder
			// falls through to the generic roll at the end.
			if(axisName.Contains("Vertical")) {
				if(other.getCurrentAction().getActionName().Equals("Sleep") && UnityEngine.Random.Range(0f, 100f) < 50) {
					return -1;
				}
				if(UnityEngine.Random.Range(0f, 100f) < 87) {
					return 0;
				}
				if(UnityEngine.Random.Range(0f, 100f) < 50) {
					return -1;
				}
			}
			// Party rotation is pressed only when the 1% that misses this check then rolls above
			// 0.5 in the generic roll below.
			if(axisName.Contains("RotateParty") && UnityEngine.Random.Range(0f, 100f) < 99) {
				return 0;
			}
			// Both values are the missing fraction, 0 when full. For example, half energy gone and
			// 80% health gone give 0.5^0.35 ≈ 0.785 and 0.8^0.75 ≈ 0.846, so healthSwap ≈ 0.664.
			// The computer swaps outright above 0.9.
			float energyPercent = (float) (curr.maxEnergy - curr.energy) / (float) curr.maxEnergy;
			float healthPercent = (float) (curr.maxHealth - curr.health) / (float) curr.maxHealth;
			float healthSwap = Mathf.Pow(energyPercent, 0.35f) * Mathf.Pow(healthPercent, 0.75f);
			if(axisName.Contains("Swap") && healthSwap > 0.9f) {
				return 1;
			}
			// Below that threshold, Swap reads 0 whenever a roll in 0.25..1 exceeds healthSwap. At
			// 0.664 that happens about 45% of the time, and the rest reach the generic roll, which
			// presses with 25% chance.
			if(axisName.Contains("Swap") && UnityEngine.Random.Range(0.25f, 1f) > healthSwap) {
				return 0;
			}
			// Generic roll for every other axis, including attack buttons: 25% −1, 25% 1 and 50%
			// 0.
			float roll = UnityEngine.Random.Range (-1f, 1f);
			if(roll < -0.5f) {
				return -1;
			}
			if(roll > 0.5f) {
				return 1;
			}
			return 0;
		}
	}

	/// <summary>
	/// Per-frame core of the fighter. It runs physical upkeep first and returns early while
	/// clashing, grabbed or frozen. It then handles KO, combo and buffer bookkeeping. Finally it
	/// chooses the next Action by priority: KO, Sleep, hit reactions, then pause, rotate, swap, the
	/// attack trees and movement.
	/// </summary>
	protected void Update() {
		// Skips everything while the game clock is stopped, so no input, charge or timers advance.
		if(Time.timeScale == 0) {
			return;
		}
		horizontal = getAxis("Horizontal"+suffix);
		vertical = getAxis("Vertical"+suffix);
		// Player 1 falls back to the alternate "MHorizontal"/"MVertical" axes only when the
		// primary axes both read exactly 0.
		if(playerNum && horizontal == 0 && vertical == 0) {
			horizontal = getAxis("MHorizontal"+suffix);
			vertical = getAxis("MVertical"+suffix);
		}
		// Anything that falls below y = −5 is put back at y = 2 with its x and z kept.
		if(transform.position.y < -5){
			transform.position = new Vector3(transform.position.x, 2, transform.position.z);
		}
		// Releases a grabbed fighter to Idle once the opposing current fighter's Action no longer
		// carries an ActionGrab modifier.
		if(currentAction.getActionName().Equals("Grabbed") && !teamControl.getCurrentFighter(!playerNum).GetComponent<BattleController>().currentAction.containsModifier(typeof(ActionGrab))) {
			setCurrentAction(actionMap["Idle"]);
		}
		currentAction.onUpdate();
		// Passive ultimate gain happens before the early return below, so it continues while
		// frozen, grabbed or clashing.
		chargeUlt(Time.deltaTime*ultChargeTimeInfluence);
		// While the ice block exists, the animator is held at speed 0. When frozenTime runs out,
		// the block is destroyed and speed returns to 1.
		if(iceBlock != null) {
			getAnim().speed = 0;
			frozenTime -= Time.deltaTime;
			if(frozenTime <= 0) {
				Destroy(iceBlock);
				getAnim().speed = 1;
			}
		}
		// Clash, Grabbed or frozen fighters skip everything that follows this point. That includes
		// screen clamping, facing, latch resets, the KO timer, combo reset and every action
		// choice.
		if(currentAction.getActionName().Equals("PhysicalClash") || currentAction.getActionName().Equals("Grabbed") || iceBlock != null) {
			return;
		}
		if(CameraController.currentCam != null && CameraController.currentCam.GetComponent<Camera>().enabled) {
			float size = 0.01f;
			while(CameraController.currentCam.GetComponent<Camera>().WorldToScreenPoint(transform.position).x < CameraController.currentCam.GetComponent<Camera>().pixelWidth*0) {
				// Edit: What this does is that if this character somehow makes it past the left boundary of the camera, they get pushed back in
				transform.position = new Vector3(transform.position.x + size, transform.position.y, transform.position.z);
				size *= 2;
			}
			size = 0.01f;
				// Edit: What this does is that if this character somehow makes it past the right boundary of the camera, they get pushed back in
			while(CameraController.currentCam.GetComponent<Camera>().WorldToScreenPoint(transform.position).x > CameraController.currentCam.GetComponent<Camera>().pixelWidth*1) {
				transform.position = new Vector3(transform.position.x - size, transform.position.y, transform.position.z);
				size *= 2;
			}

		}
		// If the character is idle, walking, or running, they will face the right direction
		if(currentAction.getActionName().Equals("Idle") || currentAction.getActionName().Equals("Crouch") || currentAction.getActionName().Equals("Walk") || currentAction.getActionName().Equals("WalkBack") || currentAction.getActionName().Equals("Run")) {
			// Facing is only auto-corrected in these neutral states, so attacks and hit reactions
			// keep whatever direction they began with.
			GameObject other = CameraController.currentCam.getPlayer(!playerNum);
			if(other.transform.position.x > transform.position.x) {
				setDirection(true);
			} else {
				setDirection(false);
			}
		}
		// If they aren't pressing the button, they can press it again
		foreach(string s in new List<string>(canPressButtons.Keys)) {
			if(getAxis(s) == 0) {
				canPressButtons[s] = true;
			}
		}
		// Fixes the local z at −4.34 every frame, keeping both fighters in one depth plane.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -4.34f);
		// One second after health reaches zero, and unless the opponent's team has already won,
		// this side's first team entry is removed and the next fighter is summoned. The camera is
		// then switched for side 1 or 2. Setting KOtime to −1 keeps this from repeating.
		if(health <= 0 && KOtime >= 0) {
			KOtime+=Time.deltaTime;
			if(KOtime > 1) {
				KOtime = -1;
				if(!teamControl.myTeamWon(!playerNum)) {
					teamControl.removeFirstEntry(playerNum);
					teamControl.summonFirstFighter(playerNum, false, true);
					if(playerNum) {
						CameraController.swapCameras(1, 2f);
					} else {
						CameraController.swapCameras(2, 2f);
					}
				}
			}
		}
		timeAfterSwap+=Time.deltaTime;
		// This fighter's own combo slot is reset as soon as it is out of every hit, sleep and grab
		// state. The next hit therefore starts counting from 1.
		if(!currentAction.getActionName().Equals("HitSmall") && !currentAction.getActionName().Equals("HitBig") && !currentAction.getActionName().Equals("HitWall") && !currentAction.getActionName().Equals("HitLand") && !currentAction.getActionName().Equals("Sleep") && !currentAction.getActionName().Equals("Grabbed")) {
			if(playerNum) {
				comboCount[1] = 0;
			} else {
				comboCount[0] = 0;
			}
		}
		// Drains horizontal speed into lift while stuck on a wall: velocity (20, 0) becomes (0, 2,
		// 0), and z is zeroed.
		if(currentAction.getActionName().Equals("HitWall")) {
			GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y + Mathf.Abs(GetComponent<Rigidbody>().velocity.x/10), 0);
		}
		// refresh marks any frame where a button was pressed or released. That restarts the wait
		// before the held set is accepted.
		bool refresh = false;
		foreach(string s in canPressButtons.Keys) {
			if(getAxis(s) > 0 && !controlBuffer.Contains(s)) {
				controlBuffer.Add(s);
				refresh = true;
			}
			if(getAxis(s) == 0 && controlBuffer.Contains(s)) {
				controlBuffer.Remove(s);
				refresh = true;
			}
		}
		// controlBufferCount rises every frame but only resets on the first steady frame at or
		// past the limit. For example, pressing LightPunch at count 3 and HeavyPunch at count 4
		// lets both be snapshotted together at count 5 or later, which selects the LHP move rather
		// than LP.
		bool refreshActions = false;
		controlBufferCount++;
		if(controlBufferCount >= controlBufferLength && !refresh) {
			refreshActions = true;
			controlBufferCount = 0;
			inputBuffer = new List<string>();
			inputBuffer.AddRange(controlBuffer);
		}
		// Energy regenerates at 3000 per second during Sleep, truncated to an int each frame (50
		// per frame at 60 fps). The fighter wakes to Idle when it reaches maxEnergy.
		if(currentAction.getActionName().Equals("Sleep")) {
			if(energy < 0) {
				energy = 0;
			}
			energy += (int) (0.05f * Time.deltaTime * maxTeamHealth);
			if(energy > maxEnergy) {
				energy = maxEnergy;
				setCurrentAction(actionMap["Idle"]);
			}
		}
		// KO takes priority over everything else. While in Block, none of the choices below run,
		// so a blocking fighter cannot be forced into Sleep or accept input here.
		if(health <= 0 && !currentAction.getActionName().Equals("KO")) {
			setCurrentAction(actionMap["KO"]);
		} else if(health > 0 && !currentAction.getActionName().Equals("Block")) {
			if(energy <= 0 && !currentAction.getActionName().Equals("Sleep")) {
				setCurrentAction(actionMap["Sleep"]);
			} else if(!currentAction.getActionName().Equals("Sleep")) {
					// Hit reactions are not interrupted by input. Only their airborne or grounded
					// form swaps, keeping the remaining share of the duration, using the same
					// remaining-time formula as the wall case.
					if(currentAction.getActionName().Equals("HitSmall") || currentAction.getActionName().Equals("HitBig") || currentAction.getActionName().Equals("HitWall") || currentAction.getActionName().Equals("HitLand")) {
						if(isOnGround && currentAction.getActionName().Equals("HitBig")) {
							float time = currentAction.getTotalTime()*(1 - currentAction.getCurrentTime());
							if(time <= 0) {
								time = 0.001f;
							}
							setCurrentAction(new Action(gameObject, "HitLand", time));
						}
						if(!isOnGround && currentAction.getActionName().Equals("HitLand")) {
							float time = currentAction.getTotalTime()*(1 - currentAction.getCurrentTime());
							if(time <= 0) {
								time = 0.001f;
							}
							setCurrentAction(new Action(gameObject, "HitBig", time));
						}
					} else if(currentAction.canOverride() || currentAction.moveName.Length == 0) {
						// New input is only considered when the running Action allows overriding
						// or no named move is running. The Start press only consumes its latch
						// here.
						if(getAxis("Start"+suffix) > 0 && canPressButtons["Start"+suffix] && controlsEnabled()) { // Player Pause Action
							canPressButtons["Start"+suffix] = false;
						} else if(getAxis("RotateParty"+suffix) > 0 && canPressButtons["RotateParty"+suffix] && controlsEnabled()) { // Player Rotation Action
							// Party rotation is handed to the team controller for this side and
							// fires once per press.
							teamControl.rotateParty(playerNum);
							canPressButtons["RotateParty"+suffix] = false;
						} else if(timeAfterSwap > BattleController.minTimeForTags && getAxis("Swap"+suffix) > 0 && canPressButtons["Swap"+suffix] && controlsEnabled() && currentAction.moveName.Length == 0 && !currentAction.getActionName().Equals("Swap") && !currentAction.getActionName().Equals("PhysicalClash") && universalCanSwap && canSwap) { // Player Swap Action
							setCurrentAction(actionMap["Swap"]);
							timeAfterSwap = 0;
							// The below is to avoid an instant double swap
							canPressButtons["Swap"+suffix] = false;
						// Checking for super moves first
						} else if(refreshActions && getAxis("LightPunch"+suffix) > 0 && canPressButtons["LightPunch"+suffix] && controlsEnabled()) { // LP Tree
							// LightPunch branch. LP+HP+HK gives Ultimate1 when at least one star
							// is stored. LP+HP gives LHP and LP+HK gives LPHK. Otherwise down
							// gives DownLP, toward the facing side gives ForwardLP, and anything
							// else gives LP. Each move uses its Air form when not grounded. A move
							// cannot restart itself while running, because of the moveName
							// comparison.
							canPressButtons["LightPunch"+suffix] = false;
							if(refreshActions && getAxis("HeavyPunch"+suffix) > 0 && canPressButtons["HeavyPunch"+suffix] && controlsEnabled()) {
								canPressButtons["HeavyPunch"+suffix] = false;
								if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix] && controlsEnabled()) {
									canPressButtons["HeavyKick"+suffix] = false;
									if(isOnGround) {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("Ultimate1")) {
											// If the charge is short, nothing starts, yet all
											// three latches are already consumed, so the buttons
											// must be released and pressed again.
											if(currentUltCharge >= 100) {
												// Setting moveName on the shared Action marks a
												// named move as running. The swap, movement and
												// input-buffer checks all test moveName to see
												// whether a move is in progress.
												actionMap["Ultimate1"].moveName = "Ultimate1";
												setCurrentAction(actionMap["Ultimate1"]);
											}
										}
									} else {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("Ultimate1Air")) {
											if(currentUltCharge >= 100) {
												actionMap["Ultimate1Air"].moveName = "Ultimate1Air";
												setCurrentAction(actionMap["Ultimate1Air"]);
											}
										}
									}
								} else {
									if(isOnGround) {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LHP")) {
											actionMap["LHP"].moveName = "LHP";
											setCurrentAction(actionMap["LHP"]);
										}
									} else {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LHPAir")) {
											actionMap["LHPAir"].moveName = "LHPAir";
											setCurrentAction(actionMap["LHPAir"]);
										}
									}
								}
							} else if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix] && controlsEnabled()) {
									canPressButtons["HeavyKick"+suffix] = false;
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LPHK")) {
										actionMap["LPHK"].moveName = "LPHK";
										setCurrentAction(actionMap["LPHK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LPHKAir")) {
										actionMap["LPHKAir"].moveName = "LPHKAir";
										setCurrentAction(actionMap["LPHKAir"]);
									}
								}
							} else if(getVertical() < 0 && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownLP")) {
										actionMap["DownLP"].moveName = "DownLP";
										setCurrentAction(actionMap["DownLP"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownLPAir")) {
										actionMap["DownLPAir"].moveName = "DownLPAir";
										setCurrentAction(actionMap["DownLPAir"]);
									}
								}
							} else if((getHorizontal() > 0 && direction || getHorizontal() < 0 && !direction) && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardLP")) {
										actionMap["ForwardLP"].moveName = "ForwardLP";
										setCurrentAction(actionMap["ForwardLP"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardLPAir")) {
										actionMap["ForwardLPAir"].moveName = "ForwardLPAir";
										setCurrentAction(actionMap["ForwardLPAir"]);
									}
								}
							} else {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LP")) {
										actionMap["LP"].moveName = "LP";
										setCurrentAction(actionMap["LP"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LPAir")) {
										actionMap["LPAir"].moveName = "LPAir";
										setCurrentAction(actionMap["LPAir"]);
									}
								}
							}
						} else if(refreshActions && getAxis("LightKick"+suffix) > 0 && canPressButtons["LightKick"+suffix] && controlsEnabled()) { // LK Tree
							// LightKick branch, mirroring the punch branch. LK+HP+HK also gives
							// Ultimate1. The pairs map to LKHP and LHK, and directions to DownLK,
							// ForwardLK or LK, each with an Air form.
							canPressButtons["LightKick"+suffix] = false;
							if(refreshActions && getAxis("HeavyPunch"+suffix) > 0 && canPressButtons["HeavyPunch"+suffix]) {
								canPressButtons["HeavyPunch"+suffix] = false;
								if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix]) {
									canPressButtons["HeavyKick"+suffix] = false;
									if(isOnGround) {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("Ultimate1")) {
											if(currentUltCharge >= 100) {
												actionMap["Ultimate1"].moveName = "Ultimate1";
												setCurrentAction(actionMap["Ultimate1"]);
											}
										}
									} else {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("Ultimate1Air")) {
											if(currentUltCharge >= 100) {
												actionMap["Ultimate1Air"].moveName = "Ultimate1Air";
												setCurrentAction(actionMap["Ultimate1Air"]);
											}
										}
									}
								} else {
									if(isOnGround) {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LKHP")) {
											actionMap["LKHP"].moveName = "LKHP";
											setCurrentAction(actionMap["LKHP"]);
										}
									} else {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LKHPAir")) {
											actionMap["LKHPAir"].moveName = "LKHPAir";
											setCurrentAction(actionMap["LKHPAir"]);
										}
									}
								}
							} else if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix] && controlsEnabled()) {
									canPressButtons["HeavyKick"+suffix] = false;
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LHK")) {
										actionMap["LHK"].moveName = "LHK";
										setCurrentAction(actionMap["LHK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LHKAir")) {
										actionMap["LHKAir"].moveName = "LHKAir";
										setCurrentAction(actionMap["LHKAir"]);
									}
								}
							} else if(getVertical() < 0 && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownLK")) {
										actionMap["DownLK"].moveName = "DownLK";
										setCurrentAction(actionMap["DownLK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownLKAir")) {
										actionMap["DownLKAir"].moveName = "DownLKAir";
										setCurrentAction(actionMap["DownLKAir"]);
									}
								}
							} else if((getHorizontal() > 0 && direction || getHorizontal() < 0 && !direction) && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardLK")) {
										actionMap["ForwardLK"].moveName = "ForwardLK";
										setCurrentAction(actionMap["ForwardLK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardLKAir")) {
										actionMap["ForwardLKAir"].moveName = "ForwardLKAir";
										setCurrentAction(actionMap["ForwardLKAir"]);
									}
								}
							} else {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LK")) {
										actionMap["LK"].moveName = "LK";
										setCurrentAction(actionMap["LK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("LKAir")) {
										actionMap["LKAir"].moveName = "LKAir";
										setCurrentAction(actionMap["LKAir"]);
									}
								}
							}
						} else if(refreshActions && getAxis("MedPunch"+suffix) > 0 && canPressButtons["MedPunch"+suffix] && controlsEnabled()) { // MP Tree
							// MedPunch branch. MP+HP+HK gives Ultimate2, which needs 200 charge.
							// The pairs map to MHP and MPHK, and directions to DownMP, ForwardMP
							// or MP.
							canPressButtons["MedPunch"+suffix] = false;
							if(refreshActions && getAxis("HeavyPunch"+suffix) > 0 && canPressButtons["HeavyPunch"+suffix] && controlsEnabled()) {
								canPressButtons["HeavyPunch"+suffix] = false;
								if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix] && controlsEnabled()) {
									canPressButtons["HeavyKick"+suffix] = false;
									if(isOnGround) {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("Ultimate2")) {
											// A 200 threshold means two stars; see getNumUltStars.
											if(currentUltCharge >= 200) {
												actionMap["Ultimate2"].moveName = "Ultimate2";
												setCurrentAction(actionMap["Ultimate2"]);
											}
										}
									} else {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("Ultimate2Air")) {
											if(currentUltCharge >= 200) {
												actionMap["Ultimate2Air"].moveName = "Ultimate2Air";
												setCurrentAction(actionMap["Ultimate2Air"]);
											}
										}
									}
								} else {
									if(isOnGround) {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MHP")) {
											actionMap["MHP"].moveName = "MHP";
											setCurrentAction(actionMap["MHP"]);
										}
									} else {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MHPAir")) {
											actionMap["MHPAir"].moveName = "MHPAir";
											setCurrentAction(actionMap["MHPAir"]);
										}
									}
								}
							} else if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix] && controlsEnabled()) {
									canPressButtons["HeavyKick"+suffix] = false;
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MPHK")) {
										actionMap["MPHK"].moveName = "MPHK";
										setCurrentAction(actionMap["MPHK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MPHKAir")) {
										actionMap["MPHKAir"].moveName = "MPHKAir";
										setCurrentAction(actionMap["MPHKAir"]);
									}
								}
							} else if(getVertical() < 0 && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownMP")) {
										actionMap["DownMP"].moveName = "DownMP";
										setCurrentAction(actionMap["DownMP"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownMPAir")) {
										actionMap["DownMPAir"].moveName = "DownMPAir";
										setCurrentAction(actionMap["DownMPAir"]);
									}
								}
							} else if((getHorizontal() > 0 && direction || getHorizontal() < 0 && !direction) && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardMP")) {
										actionMap["ForwardMP"].moveName = "ForwardMP";
										setCurrentAction(actionMap["ForwardMP"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardMPAir")) {
										actionMap["ForwardMPAir"].moveName = "ForwardMPAir";
										setCurrentAction(actionMap["ForwardMPAir"]);
									}
								}
							} else {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MP")) {
										actionMap["MP"].moveName = "MP";
										setCurrentAction(actionMap["MP"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MPAir")) {
										actionMap["MPAir"].moveName = "MPAir";
										setCurrentAction(actionMap["MPAir"]);
									}
								}
							}
						} else if(refreshActions && getAxis("MedKick"+suffix) > 0 && canPressButtons["MedKick"+suffix] && controlsEnabled()) { // MK Tree
							// MedKick branch. MK+HP+HK gives Ultimate3, which needs the full 300
							// charge. The pairs map to MKHP and MHK, and directions to DownMK,
							// ForwardMK or MK.
							canPressButtons["MedKick"+suffix] = false;
							if(refreshActions && getAxis("HeavyPunch"+suffix) > 0 && canPressButtons["HeavyPunch"+suffix] && controlsEnabled()) {
								canPressButtons["HeavyPunch"+suffix] = false;
								if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix] && controlsEnabled()) {
									canPressButtons["HeavyKick"+suffix] = false;
									if(isOnGround) {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("Ultimate3")) {
											if(currentUltCharge >= 300) {
												actionMap["Ultimate3"].moveName = "Ultimate3";
												setCurrentAction(actionMap["Ultimate3"]);
											}
										}
									} else {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("Ultimate3Air")) {
											if(currentUltCharge >= 300) {
												actionMap["Ultimate3Air"].moveName = "Ultimate3Air";
												setCurrentAction(actionMap["Ultimate3Air"]);
											}
										}
									}
								} else {
									if(isOnGround) {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MKHP")) {
											actionMap["MKHP"].moveName = "MKHP";
											setCurrentAction(actionMap["MKHP"]);
										}
									} else {
										if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MKHPAir")) {
											actionMap["MKHPAir"].moveName = "MKHPAir";
											setCurrentAction(actionMap["MKHPAir"]);
										}
									}
								}
							} else if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix] && controlsEnabled()) {
									canPressButtons["HeavyKick"+suffix] = false;
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MHK")) {
										actionMap["MHK"].moveName = "MHK";
										setCurrentAction(actionMap["MHK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MHKAir")) {
										actionMap["MHKAir"].moveName = "MHKAir";
										setCurrentAction(actionMap["MHKAir"]);
									}
								}
							} else if(getVertical() < 0 && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownMK")) {
										actionMap["DownMK"].moveName = "DownMK";
										setCurrentAction(actionMap["DownMK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownMKAir")) {
										actionMap["DownMKAir"].moveName = "DownMKAir";
										setCurrentAction(actionMap["DownMKAir"]);
									}
								}
							} else if((getHorizontal() > 0 && direction || getHorizontal() < 0 && !direction) && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardMK")) {
										actionMap["ForwardMK"].moveName = "ForwardMK";
										setCurrentAction(actionMap["ForwardMK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardMKAir")) {
										actionMap["ForwardMKAir"].moveName = "ForwardMKAir";
										setCurrentAction(actionMap["ForwardMKAir"]);
									}
								}
							} else {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MK")) {
										actionMap["MK"].moveName = "MK";
										setCurrentAction(actionMap["MK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("MKAir")) {
										actionMap["MKAir"].moveName = "MKAir";
										setCurrentAction(actionMap["MKAir"]);
									}
								}
							}
						} else if(refreshActions && getAxis("HeavyPunch"+suffix) > 0 && canPressButtons["HeavyPunch"+suffix] && controlsEnabled()) { // HP Tree
							// HeavyPunch branch. It is reached only when no light or medium button
							// qualified this frame, because the branches are tried in order LP,
							// LK, MP, MK, HP, HK. HP+HK gives HPHK, and directions give DownHP,
							// ForwardHP or HP.
							canPressButtons["HeavyPunch"+suffix] = false;
							if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix] && controlsEnabled()) {
								canPressButtons["HeavyKick"+suffix] = false;
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("HPHK")) {
										actionMap["HPHK"].moveName = "HPHK";
										setCurrentAction(actionMap["HPHK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("HPHKAir")) {
										actionMap["HPHKAir"].moveName = "HPHKAir";
										setCurrentAction(actionMap["HPHKAir"]);
									}
								}
							} else if(getVertical() < 0 && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownHP")) {
										actionMap["DownHP"].moveName = "DownHP";
										setCurrentAction(actionMap["DownHP"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownHPAir")) {
										actionMap["DownHPAir"].moveName = "DownHPAir";
										setCurrentAction(actionMap["DownHPAir"]);
									}
								}
							} else if((getHorizontal() > 0 && direction || getHorizontal() < 0 && !direction) && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardHP")) {
										actionMap["ForwardHP"].moveName = "ForwardHP";
										setCurrentAction(actionMap["ForwardHP"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardHPAir")) {
										actionMap["ForwardHPAir"].moveName = "ForwardHPAir";
										setCurrentAction(actionMap["ForwardHPAir"]);
									}
								}
							} else {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("HP")) {
										actionMap["HP"].moveName = "HP";
										setCurrentAction(actionMap["HP"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("HPAir")) {
										actionMap["HPAir"].moveName = "HPAir";
										setCurrentAction(actionMap["HPAir"]);
									}
								}
							}
						} else if(refreshActions && getAxis("HeavyKick"+suffix) > 0 && canPressButtons["HeavyKick"+suffix] && controlsEnabled()) { // HK Tree
							// HeavyKick alone has no pair moves, only the down, forward and
							// neutral forms.
							canPressButtons["HeavyKick"+suffix] = false;
							if(getVertical() < 0 && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownHK")) {
										actionMap["DownHK"].moveName = "DownHK";
										setCurrentAction(actionMap["DownHK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("DownHKAir")) {
										actionMap["DownHKAir"].moveName = "DownHKAir";
										setCurrentAction(actionMap["DownHKAir"]);
									}
								}
							} else if((getHorizontal() > 0 && direction || getHorizontal() < 0 && !direction) && controlsEnabled()) {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardHK")) {
										actionMap["ForwardHK"].moveName = "ForwardHK";
										setCurrentAction(actionMap["ForwardHK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("ForwardHKAir")) {
										actionMap["ForwardHKAir"].moveName = "ForwardHKAir";
										setCurrentAction(actionMap["ForwardHKAir"]);
									}
								}
							} else {
								if(isOnGround) {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("HK")) {
										actionMap["HK"].moveName = "HK";
										setCurrentAction(actionMap["HK"]);
									}
								} else {
									if(currentAction.moveName.Length == 0 || !currentAction.moveName.Equals("HKAir")) {
										actionMap["HKAir"].moveName = "HKAir";
										setCurrentAction(actionMap["HKAir"]);
									}
								}
							}
						} else if(isOnGround) { // The above is for attacks, the below is for movement
							// Movement on the ground. A fall ends in Land. While not in Land or
							// Jump, up starts a Jump and down starts a Crouch, both only when no
							// move is running.
							if(currentAction.getActionName().Equals("Fall")) {
								setCurrentAction(actionMap["Land"]);
							} else if(!currentAction.getActionName().Equals("Land") && !currentAction.getActionName().Equals("Jump")) {
								if(getVertical() > 0 && currentAction.moveName.Length == 0 && controlsEnabled()) {
									setCurrentAction(actionMap["Jump"]);
								}
								else if(getVertical() < 0 && !currentAction.getActionName().Equals("Crouch") && currentAction.moveName.Length == 0 && controlsEnabled()) {
									setCurrentAction(actionMap["Crouch"]);
								} else if(getVertical() == 0) {
									// With the stick level, push toward the facing side beyond 0.5
									// runs, and between 0 and 0.5 walks. Zero idles, and any push
									// away walks back. An input of exactly ±0.5 toward the facing
									// side matches neither Run nor Walk, so the current Action is
									// kept.
									if((getHorizontal() > 0.5 && direction || getHorizontal() < -0.5 && !direction)) {
										if(controlsEnabled() && !currentAction.getActionName().Equals("Run") && currentAction.moveName.Length == 0) {
											setCurrentAction(actionMap["Run"]);
										}
									}
									if((getHorizontal() > 0 && direction || getHorizontal() < 0 && !direction) && (getHorizontal() < 0.5 && direction || getHorizontal() > -0.5 && !direction)) {
										if(controlsEnabled() && !currentAction.getActionName().Equals("Walk") && currentAction.moveName.Length == 0) {
											setCurrentAction(actionMap["Walk"]);
										}
									}
									if(getHorizontal() == 0 && !currentAction.getActionName().Equals("Idle") && currentAction.moveName.Length == 0) {
										setCurrentAction(actionMap["Idle"]);
									}
									if((getHorizontal() < 0 && direction || getHorizontal() > 0 && !direction)) {
										if(controlsEnabled() && !currentAction.getActionName().Equals("WalkBack") && currentAction.moveName.Length == 0) {
											setCurrentAction(actionMap["WalkBack"]);
										}
									}
								}
							}
						} else if(!currentAction.getActionName().Equals("Jump")) {
							// In the air and not in the take-off Jump, the sign of vertical
							// velocity picks GoUp or Fall. At exactly zero, neither applies.
							if(GetComponent<Rigidbody>().velocity.y > 0 && !currentAction.getActionName().Equals("GoUp")) {
								setCurrentAction(actionMap["GoUp"]);
							} if(GetComponent<Rigidbody>().velocity.y < 0 && !currentAction.getActionName().Equals("Fall")) {
								setCurrentAction(actionMap["Fall"]);
							}
						}
					}
			}
		}
		// Returning to Idle clears stale presses from inputBuffer. It also drops hitbox entries
		// whose objects were destroyed, stepping i back after each RemoveAt so no element is
		// skipped.
		if(currentAction.getActionName().Equals("Idle")) {
			for(int i = 0; i < currentHits.Count; i++) {
				if(currentHits[i] == null) {
					currentHits.RemoveAt(i);
					i--;
				}
			}
			inputBuffer = new List<string>();
		}
	}

	public void removeFromCurrentHits(GameObject hitObj) {
		currentHits.Remove(hitObj);
	}

	public Action getCurrentAction() {
		return currentAction;
	}

	public Dictionary<string, Action> getActionMap() {
		return actionMap;
	}

	/// <summary>
	/// Whole stars stored, rounded down: 250 charge gives 2.
	/// </summary>
	public int getNumUltStars() {
		return (int)(currentUltCharge / 100f);
	}

	/// <summary>
	/// Spends stars and floors at zero: 250 minus one star leaves 150, while minus three stars
	/// leaves 0.
	/// </summary>
	public void drainUlt(int numStars) {
		currentUltCharge -= (100 * numStars);
		if(currentUltCharge < 0) {
			currentUltCharge = 0;
		}
	}

	/// <summary>
	/// Sets the charge to whole stars clamped to 0..300: 5 stars gives 300, and −1 gives 0.
	/// </summary>
	public void setUltCharge(int numStars) {
		currentUltCharge = (100 * numStars);
		if(currentUltCharge < 0) {
			currentUltCharge = 0;
		}
		if(currentUltCharge > 300) {
			currentUltCharge = 300;
		}
	}

	/// <summary>
	/// The amount is scaled by getMult(ultCharging) and generalUltChargeSpeed, then clamped to
	/// 0..300. A negative amount lowers the charge.
	/// </summary>
	public void chargeUlt(float amount) {
		currentUltCharge += amount * getMult(ultCharging) * generalUltChargeSpeed;
		if(currentUltCharge < 0) {
			currentUltCharge = 0;
		}
		if(currentUltCharge > 300) {
			currentUltCharge = 300;
		}
	}

	public float getUltCharge() {
		return currentUltCharge;
	}

	public void setDirection(bool dir) {
		direction = dir;
		if(direction) {
			transform.rotation = Quaternion.Euler(0, 90, 0);
		} else {
			transform.rotation = Quaternion.Euler(0, -90, 0);
		}
	}

	public bool getDirection() {
		return direction;
	}

	public bool containsHitbox(GameObject hit) {
		return currentHits.Contains(hit);
	}

	public bool isInvincible() {
		return invincible;
	}

	public bool isIntangible() {
		return intangible;
	}

	public void setInvincible(bool b) {
		invincible = b;
	}

	public void setIntangible(bool b) {
		intangible = b;
	}

	/// <summary>
	/// Called when a hitbox touches this fighter. It returns false when the hit is ignored
	/// (invincible) or blocked. It returns true for a clash, a grab or a damaging hit.
	/// </summary>
	public virtual bool dealDamage(HitboxScript hitObj) {
		if(invincible) {
			return false;
		}
		// When both the attack and this fighter's current Action can clash, both fighters enter
		// PhysicalClash. No damage is dealt and the hitbox is not recorded.
		if(hitObj.action.canPhysicalClash && currentAction.canPhysicalClash) {
			hitObj.action.getEntity().GetComponent<BattleController>().setCurrentAction(hitObj.action.getEntity().GetComponent<BattleController>().actionMap["PhysicalClash"]);
			setCurrentAction(actionMap["PhysicalClash"]);
			return true;
		}
		// The hitbox is recorded before the grab and block checks, so a blocked hitbox also counts
		// as having hit this fighter.
		currentHits.Add(hitObj.gameObject);
		bool grabbing = false;
		// Grabs work on any fighter not asleep or KO'd and ignore blocking. They still deal damage
		// but return before any knockback or hitstun.
		if(hitObj.containsModifier(typeof(HitboxGrab)) && (!currentAction.getActionName().Equals("Sleep") && !currentAction.getActionName().Equals("KO"))) {
			setCurrentAction(actionMap["Grabbed"]);
			grabbing = true;
		} else if(!hitObj.ignoresBlock && isOnGround && iceBlock == null) {
			// Blocking needs a grounded, unfrozen fighter and a hitbox that does not ignore
			// blocks. The fighter must already be blocking, or be holding away from its facing
			// side while idle or moving. Each block costs 300 energy.
			if((currentAction.getActionName().Equals("Block")) || ((getHorizontal() < 0 && direction || getHorizontal() > 0 && !direction) && (currentAction.getActionName().Equals("WalkBack") || currentAction.getActionName().Equals("Idle") || currentAction.getActionName().Equals("Walk") || currentAction.getActionName().Equals("Run")))) {
				setCurrentAction(actionMap["Block"]);
				energy -= 300;
				if(energy < 0) {
					energy = 0;
				}
				// Freezing hitboxes still freeze a blocker, for 0.9 × stunTime / getMult(resist):
				// stunTime 1 with resist 0 gives 0.9 s.
				if(hitObj.containsModifier(typeof(HitboxFreeze))) {
					setFrozen((hitObj.stunTime*(float) 0.9)/getMult(resist));
				}
				return false;
				// The damage does not deal if the character is blocking
			}
		}
		float comboHits = 0;
		if(playerNum) {
			comboCount[1]++;
		} else {
			comboCount[0]++;
		}
		// Damage is raw damage × 3 × (maxEnergy / energy)^0.33 / getMult(defense), rounded up.
		// Energy below 1 counts as 1. For example, 100 raw at half energy with defense 0 gives 300
		// × 2^0.33 ≈ 377.1, which rounds up to 378.
		int damage = (int)Mathf.Ceil((float) hitObj.damage * universalDamageScalar * Mathf.Pow(maxEnergy / (float) Mathf.Max(energy, 1), 0.33f) / getMult(defense));
		if(hitObj.action.getEntity() != null) {
			// Reads the slot holding hits landed on this victim, which already includes the
			// current hit. An attacker who is player 1 reads slot 0.
			comboHits = comboCount[hitObj.action.getEntity().GetComponent<BattleController>().playerNum ? 0 : 1];
		}
		if(!hitObj.dontChargeUlt && hitObj.action.getEntity() != null) {
			// The attacker gains damage^1 × comboHits^1.25 × 0.0005 before chargeUlt's scaling.
			// For a 378-damage third hit: 378 × 3.948 × 0.0005 ≈ 0.746, then × 6 ≈ 4.48 charge at
			// ultCharging 0.
			hitObj.action.getEntity().GetComponent<BattleController>().chargeUlt(Mathf.Pow(damage, ultChargeDamageInfluence) * Mathf.Pow(comboHits, ultChargeComboInfluence) * 0.0005f);
			// Increasing both ultChargeDamageInfluence and ultChargeComboInfluence will charge ult more often
		}
		health -= damage;
		if(health < 0) {
			health = 0;
		}
		if(health > maxHealth) {
			health = maxHealth;
		}
		if(grabbing) {
			return true;
		}
		// A sleeping or KO'd fighter takes only knockback velocity, with no hitstun Action.
		// Horizontal knockback is mirrored when the attacker faces −x.
		if(currentAction.getActionName().Equals("Sleep") || currentAction.getActionName().Equals("KO")) {
			float knockbackXToUse = hitObj.knockbackX;
			if(hitObj.action.getEntity() != null && !hitObj.action.getEntity().GetComponent<BattleController>().direction) {
				knockbackXToUse *= -1;
			}
			setVelocity(new Vector2(knockbackXToUse, hitObj.knockbackY));
		} else if(hitObj.stunTime > 0) {
			// Stun applies only if the fighter is unfrozen or the hitbox melts ice, and only if it
			// is not grabbed or the hitbox releases grabs. Any ice block is removed, and the
			// fighter is detached from its parent.
			if(iceBlock == null || hitObj.meltsIce) {
				if(!currentAction.getActionName().Equals("Grabbed") || hitObj.containsModifier(typeof(HitboxGrabRelease))) {
					Destroy(iceBlock);
					transform.parent = null;
					float knockbackXToUse = hitObj.knockbackX;
					if(hitObj.action.getEntity() != null && !hitObj.action.getEntity().GetComponent<BattleController>().direction) {
						knockbackXToUse *= -1;
					}
					// Hitting a fighter pinned on a wall reverses and doubles the push: 10 becomes
					// −20.
					if(currentAction.getActionName().Equals("HitWall")) {
						knockbackXToUse *= -2;
					}
					// For freezing hitboxes, the scaled stun becomes the freeze duration and the
					// hit reaction is cut to 0.1 s.
					float iceTime = 0;
					float time = hitObj.stunTime*universalComboScalar;
					if(hitObj.containsModifier(typeof(HitboxFreeze))) {
						iceTime = time;
						time = 0.1f;
					}
					// Stun under 0.25 s after resistance only pushes the fighter and breaks a
					// grab. For example, stunTime 0.4 with resist 1 gives 0.333, so a grounded,
					// flat hit gives HitSmall for 0.4 × 1.5 / 1.2 = 0.5 s. Any vertical knockback
					// or airborne hit gives HitBig instead.
					if(hitObj.stunTime/getMult(resist) >= 0.25f) {
						if(isOnGround && hitObj.knockbackY == 0) {
							setCurrentAction(new Action(gameObject, "HitSmall", time/getMult(resist)).addModifier(new ActionMovement(new Vector2(knockbackXToUse, hitObj.knockbackY), true, false, false)));
						} else {
							setCurrentAction(new Action(gameObject, "HitBig", time/getMult(resist)).addModifier(new ActionMovement(new Vector2(knockbackXToUse, hitObj.knockbackY), true, false, false)));
						}
					} else {
						if(currentAction.getActionName().Equals("Grabbed")) {
							setCurrentAction(actionMap["Idle"]);
						}
						setVelocity(new Vector2(knockbackXToUse, hitObj.knockbackY));
					}
					// Facing is first set opposite the attacker. Any nonzero knockback then
					// overrides it, and a push toward −x makes the fighter face +x.
					if(hitObj.action.getEntity() != null) {
						setDirection(!hitObj.action.getEntity().GetComponent<BattleController>().direction);
					}
					if(knockbackXToUse < 0) {
						setDirection(true);
					} else if(knockbackXToUse > 0) {
						setDirection(false);
					}
					// Freezing is applied after the hit Action is set, so the ice block and
					// stopped animator sit on top of that reaction. stunTime 1 with resist 0
					// freezes for 1.5 s.
					if(iceTime > 0) {
						setFrozen(iceTime/getMult(resist));
					}
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Grounded status follows contact with StageLayer colliders. It is set while touching and
	/// cleared on leaving, and both the attack trees and the movement branch read it.
	/// </summary>
	void OnCollisionStay(Collision collision) {
		if(collision.collider.gameObject.layer == LayerMask.NameToLayer("StageLayer")) {
			isOnGround = true;
		}
	}

	void OnCollisionExit(Collision collision) {
		if(collision.collider.gameObject.layer == LayerMask.NameToLayer("StageLayer")) {
			isOnGround = false;
		}
	}

	public string getSuffix() {
		return suffix;
	}

	public bool getIsOnGround() {
		return isOnGround;
	}

	public Animator getAnim() {
		return anim;
	}

	/// <summary>
	/// Returns the fighter to Idle. Start relies on this for the initial Action.
	/// </summary>
	public void endAction() {
		setCurrentAction(actionMap["Idle"]);
	}

	/// <summary>
	/// All Action changes pass through here, so the outgoing Action always gets cleanUp before the
	/// new one's onInit. Re-entering a shared Action from actionMap reinitialises the same
	/// instance. Hit reactions are created fresh each time.
	/// </summary>
	public void setCurrentAction(Action a) {
		// Properly cleans up the old action
		if(currentAction != null) {
			currentAction.cleanUp();
		}
		// Changes the current action and adds all of the necessary components
		currentAction = a;
		currentAction.onInit();
	}

	/// <summary>
	/// Every velocity setter zeroes z, keeping motion in the x-y plane.
	/// </summary>
	public void setVelocity(Vector2 velocity) {
		GetComponent<Rigidbody>().velocity = new Vector3(velocity.x, velocity.y, 0);
	}

	public void setXVelocity(float xV) {
		GetComponent<Rigidbody>().velocity = new Vector3(xV, GetComponent<Rigidbody>().velocity.y, 0);
	}

	public void setYVelocity(float yV) {
		GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, yV, 0);
	}

	/// <summary>
	/// Converts a stat into a multiplier of 1.2^stat: 0 gives 1, 1 gives 1.2, 2 gives 1.44, and −1
	/// gives about 0.833.
	/// </summary>
	public static float getMult(float stat) {
		return Mathf.Pow(1.2f, stat);
	}

	/// <summary>
	/// Builds the shared states from this fighter's stats, then the subclass moves. For example,
	/// groundSpeed 1 gives a Walk loop of 1/1.2 ≈ 0.833 with x speed 7.2, and a Run speed of 21.6.
	/// Since Add throws on a duplicate key, this runs only once per map.
	/// </summary>
	public void fillActionMap() {
		// Edit: 'Idle' is supposed to be an easy default for the character
		actionMap.Add("Idle", new Action(gameObject, "Idle", 0).addModifier(new ActionLoop()));
		actionMap.Add("Walk", new Action(gameObject, "Walk", 1/getMult(groundSpeed)).addModifier(new ActionLoop()).addModifier(new ActionMovement(new Vector2(6*getMult(groundSpeed), 0), false, true, true)));
		actionMap.Add("Run", new Action(gameObject, "Run", 1/getMult(groundSpeed)).addModifier(new ActionLoop()).addModifier(new ActionMovement(new Vector2(18*getMult(groundSpeed), 0), false, false, true)));
		actionMap.Add("WalkBack", new Action(gameObject, "WalkBack", 1/getMult(groundSpeed)).addModifier(new ActionLoop()).addModifier(new ActionMovement(new Vector2(-6*getMult(groundSpeed), 0), false, true, true)));
		// 0.1 is seconds, correlating with actual frames; 0.1 = 6 frames, 1 = 60 frames e.t.c
		actionMap.Add("Jump", new Action(gameObject, "Jump", 0.1f).addModifier(new ActionMovement(new Vector2(0, 30), true, false, true)));
		actionMap.Add("GoUp", new Action(gameObject, "GoUp", 2).addModifier(new ActionLoop()).addModifier(new ActionAirMovement()));
		actionMap.Add("Fall", new Action(gameObject, "Fall", 2).addModifier(new ActionLoop()).addModifier(new ActionAirMovement()));
		actionMap.Add("Land", new Action(gameObject, "Land", 0.1f));
		actionMap.Add("Crouch", new Action(gameObject, "Crouch", 2).addModifier(new ActionLoop()));
		actionMap.Add("Block", new Action(gameObject, "Block", 0.5f));
		actionMap.Add("KO", new Action(gameObject, "KO", 10).addModifier(new ActionLoop()));
		actionMap.Add("Sleep", new Action(gameObject, "Sleep", 2).addModifier(new ActionLoop()));
		actionMap.Add("Swap", new Action(gameObject, "Swap", 1).addModifier(new ActionLoop()).addModifier(new ActionMovement(new Vector2(0, 20), false, false, false)).addModifier(new ActionSwap()));
		actionMap.Add("PhysicalClash", new Action(gameObject, "PhysicalClash", 0.25f).addModifier(new ActionPhysicalClash()));
		actionMap.Add("Grabbed", new Action(gameObject, "Grabbed", 1).addModifier(new ActionLoop()));
		actionMap.Add("LP", getLP());
		actionMap.Add("LPAir", getLPAir());
		actionMap.Add("ForwardLP", getForwardLP());
		actionMap.Add("ForwardLPAir", getForwardLPAir());
		actionMap.Add("DownLP", getDownLP());
		actionMap.Add("DownLPAir", getDownLPAir());
		actionMap.Add("MP", getMP());
		actionMap.Add("MPAir", getMPAir());
		actionMap.Add("ForwardMP", getForwardMP());
		actionMap.Add("ForwardMPAir", getForwardMPAir());
		actionMap.Add("DownMP", getDownMP());
		actionMap.Add("DownMPAir", getDownMPAir());
		actionMap.Add("HP", getHP());
		actionMap.Add("HPAir", getHPAir());
		actionMap.Add("ForwardHP", getForwardHP());
		actionMap.Add("ForwardHPAir", getForwardHPAir());
		actionMap.Add("DownHP", getDownHP());
		actionMap.Add("DownHPAir", getDownHPAir());
		actionMap.Add("LK", getLK());
		actionMap.Add("LKAir", getLKAir());
		actionMap.Add("ForwardLK", getForwardLK());
		actionMap.Add("ForwardLKAir", getForwardLKAir());
		actionMap.Add("DownLK", getDownLK());
		actionMap.Add("DownLKAir", getDownLKAir());
		actionMap.Add("MK", getMK());
		actionMap.Add("MKAir", getMKAir());
		actionMap.Add("ForwardMK", getForwardMK());
		actionMap.Add("ForwardMKAir", getForwardMKAir());
		actionMap.Add("DownMK", getDownMK());
		actionMap.Add("DownMKAir", getDownMKAir());
		actionMap.Add("HK", getHK());
		actionMap.Add("HKAir", getHKAir());
		actionMap.Add("ForwardHK", getForwardHK());
		actionMap.Add("ForwardHKAir", getForwardHKAir());
		actionMap.Add("DownHK", getDownHK());
		actionMap.Add("DownHKAir", getDownHKAir());
		actionMap.Add("LHP", getLHP());
		actionMap.Add("LHPAir", getLHPAir());
		actionMap.Add("LPHK", getLPHK());
		actionMap.Add("LPHKAir", getLPHKAir());
		actionMap.Add("MHP", getMHP());
		actionMap.Add("MHPAir", getMHPAir());
		actionMap.Add("MPHK", getMPHK());
		actionMap.Add("MPHKAir", getMPHKAir());
		actionMap.Add("LHK", getLHK());
		actionMap.Add("LHKAir", getLHKAir());
		actionMap.Add("LKHP", getLKHP());
		actionMap.Add("LKHPAir", getLKHPAir());
		actionMap.Add("MHK", getMHK());
		actionMap.Add("MHKAir", getMHKAir());
		actionMap.Add("MKHP", getMKHP());
		actionMap.Add("MKHPAir", getMKHPAir());
		actionMap.Add("HPHK", getHPHK());
		actionMap.Add("HPHKAir", getHPHKAir());
		actionMap.Add("Ultimate1", getUltimate1());
		actionMap.Add("Ultimate1Air", getUltimate1Air());
		actionMap.Add("Ultimate2", getUltimate2());
		actionMap.Add("Ultimate2Air", getUltimate2Air());
		actionMap.Add("Ultimate3", getUltimate3());
		actionMap.Add("Ultimate3Air", getUltimate3Air());
		// Walks a copy of the keys because values are replaced during the loop. Every move a
		// subclass left null falls back to the LP Action.
		List<string> keys = new List<string>();
		keys.AddRange(actionMap.Keys);
		foreach(string key in keys) {
			if(actionMap[key] == null) {
				actionMap[key] = actionMap["LP"];
			}
		}
	}
}
