/*
 * Runs a two-second button-mashing contest between both players. While it runs, it turns the
 * entity toward the opponent and pulls the opponent into the same PhysicalClash action. It also
 * freezes the entity and counts fresh presses of six attack buttons per player, each weighted by
 * that player's clash multiplier. Once the timer passes 2 seconds, shouldFinish compares the two
 * counts. On the losing player's own instance, it places an invisible hitbox credited to the
 * opponent at the loser and returns the opponent to Idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionPhysicalClash : ActionModifier{
	
	/// <summary>
	/// These are the weighted press totals for player 1 and player 2. The axes are read globally,
	/// so each player's instance tracks both totals.
	/// </summary>
	private float count1;
	private float count2;
	/// <summary>
	/// Per-button latch that is true once the button has been released since its last counted
	/// press, so holding a button counts only once.
	/// </summary>
	private Dictionary<string,bool> canPressButtons1;
	private Dictionary<string,bool> canPressButtons2;
	/// <summary>
	/// Seconds of counting so far; both onUpdate and shouldFinish compare it with 2.
	/// </summary>
	private float timer;

    public ActionPhysicalClash() {
	}

	/// <summary>
	/// Everything is reset here, so each clash starts from zero counts with all buttons armed.
	/// </summary>
	public override void onInit(){
		count1 = 0;
		count2 = 0;
		timer = 0;
		canPressButtons1 = new Dictionary<string, bool> ();
		canPressButtons2 = new Dictionary<string, bool> ();

		canPressButtons1.Add ("LightPunch_1",true);
		canPressButtons1.Add ("LightKick_1",true);
		canPressButtons1.Add ("MedPunch_1",true);
		canPressButtons1.Add ("MedKick_1",true);
		canPressButtons1.Add ("HeavyPunch_1",true);
		canPressButtons1.Add ("HeavyKick_1",true);

		canPressButtons2.Add ("LightPunch_2",true);
		canPressButtons2.Add ("LightKick_2",true);
		canPressButtons2.Add ("MedPunch_2",true);
		canPressButtons2.Add ("MedKick_2",true);
		canPressButtons2.Add ("HeavyPunch_2",true);
		canPressButtons2.Add ("HeavyKick_2",true);
	}

	public override bool onUpdate(){

        // Faces the entity toward the opponent on every frame of the clash.
        GameObject other = CameraController.currentCam.getPlayer(!action.getEntity().GetComponent<BattleController>().playerNum);
        if (other.transform.position.x > (action.getEntity().transform.position.x))
            action.getEntity().GetComponent<BattleController>().setDirection(true);
        else
            action.getEntity().GetComponent<BattleController>().setDirection(false);

        // During the first 2 seconds, an opponent not yet in PhysicalClash is switched into it.
        // That frame skips counting and does not advance the timer.
        if (!other.GetComponent<BattleController>().getCurrentAction().getActionName().Equals("PhysicalClash") && timer < 2){
			other.GetComponent<BattleController> ().setCurrentAction(other.GetComponent<BattleController> ().getActionMap()["PhysicalClash"]);
			return false;
		}

		action.getEntity ().GetComponent<Rigidbody> ().velocity = Vector3.zero;
		// The keys are copied to a list because the loop writes to the dictionary, and changing a
		// Dictionary while enumerating its Keys can throw.
		List<string> keys = new List<string> ();
		keys.AddRange(canPressButtons1.Keys);
		foreach (string key in keys) {
			// An axis at 0 re-arms the button, and a non-zero reading counts only while the button
			// is armed. Holding LightPunch_1 for 30 frames adds one press.
			if (BattleController.getAxis (key) == 0) {
				canPressButtons1 [key] = true;
			} else if (canPressButtons1 [key]) {
                count1 += 1f * BattleController.getMult(CameraController.currentCam.player1.GetComponent<BattleController>().clash);
				canPressButtons1 [key] = false;
			}
		}
		keys = new List<string> ();
		keys.AddRange(canPressButtons2.Keys);
		foreach (string key in keys) {
			if (BattleController.getAxis (key) == 0) {
				canPressButtons2 [key] = true;
			} else if (canPressButtons2 [key]) {
                count2 += 1f * BattleController.getMult(CameraController.currentCam.player2.GetComponent<BattleController>().clash);
				canPressButtons2 [key] = false;
			}
		}

		// Roughly one frame in three (a roll below 20 out of 60) plays a random hit0 to hit5 sound
		// at the entity.
		if (Random.Range (0f, 60f) < 20) {
			GameObject toPlay = Jukebox.getSfxPlayer ();
			toPlay.transform.position = getController ().transform.position;
            toPlay.GetComponent<SoundEffectPlayerScript>().playSoundEffect("hit" + Random.Range(0, 6), true, false, 0.5f);
		}
		timer += Time.deltaTime;

        if (timer > 2)
            return true;

		return false;
	}	

	public override bool shouldFinish(){ 
        if (timer > 2)
        {
            // clash1 comes from player1 and clash2 from player2, matching count1 and count2.
            float clash1 = BattleController.getMult(CameraController.currentCam.player1.GetComponent<BattleController>().clash);
            float clash2 = BattleController.getMult(CameraController.currentCam.player2.GetComponent<BattleController>().clash);
            bool hit = false;
            float dmg = 0;
            // The loser's own copy builds the hitbox on itself: player 1's copy when count1 is
            // lower, player 2's copy otherwise, so equal counts hit player 2.
            if(count1 < count2 && action.getEntity().GetComponent<BattleController>().playerNum)
            {
                // Damage scales with the winner's multiplier over the loser's: multipliers 1.5 and
                // 1.0 give 2500 × 1.5 / 1.0 = 3750. The (int) cast below truncates any fraction.
                dmg = 2500f * clash2 / clash1;
                hit = true;
            }
            if(count1 >= count2 && !action.getEntity().GetComponent<BattleController>().playerNum)
            {
                dmg = 2500f * clash1 / clash2;
                hit = true;
            }
            if (hit)
            {
                // The cube keeps its collider but loses its renderer, leaving an invisible trigger
                // on the Hitboxes layer.
                GameObject hitbox = GameObject.CreatePrimitive(PrimitiveType.Cube);
                Object.Destroy(hitbox.GetComponent<MeshRenderer>());
                hitbox.transform.position = getController().transform.position;
                hitbox.layer = LayerMask.NameToLayer("Hitboxes");
                hitbox.GetComponent<Collider>().isTrigger = true;
                hitbox.AddComponent<HitboxScript>();
                hitbox.GetComponent<HitboxScript>().damage = (int)dmg;
                hitbox.GetComponent<HitboxScript>().knockbackX = 30f;
                hitbox.GetComponent<HitboxScript>().knockbackY = 10f;
                hitbox.GetComponent<HitboxScript>().stunTime = 1.5f;
                hitbox.GetComponent<HitboxScript>().ignoresBlock = true;
                // The hitbox is attributed to the opponent through that player's current action
                // and playerNum.
                hitbox.GetComponent<HitboxScript>().action = CameraController.currentCam.getPlayer(!getController().playerNum).GetComponent<BattleController>().getCurrentAction();
                hitbox.GetComponent<HitboxScript>().playerNum = !getController().playerNum;
                List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
                hitboxMods.Add(new HitboxSounds("hit"+Random.Range(11,16),"block1",false,1f));
                hitbox.GetComponent<HitboxScript>().setModifiers(hitboxMods);
                GameObject otherPlayer = CameraController.currentCam.getPlayer(!action.getEntity().GetComponent<BattleController>().playerNum);
                otherPlayer.GetComponent<BattleController>().setCurrentAction(otherPlayer.GetComponent<BattleController>().getActionMap()["Idle"]);
            }
            // Returns true after 2 seconds whether or not this instance built the hitbox.
            return true;
        }
		return false;
	}

	public override void cleanUp(){ }
}
