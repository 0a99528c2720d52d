/*
 * Defines one fighter's moveset on top of BattleController. Start registers the special and
 * ultimate input commands. Each get* override builds a fresh Action with timed hitboxes and
 * modifiers. Nested ActionModifier and HitboxModifier classes drive the particles, projectiles and
 * state changes those actions need. The modifiers reach back into this controller through
 * GetComponent<MizukiSatoController>() for prefabs and for two pieces of shared state: a decoy
 * snapshot that the next hit restores, and a counter window that banks incoming damage and returns
 * it as a hitbox. Update ticks that state each frame after base.Update, dealDamage applies it
 * after base.dealDamage, and Max Power Rush passes a rush flag from its opening hitbox to its
 * action modifier.
 */
using System.Collections.Generic;
using UnityEngine;

public class MizukiSatoController : BattleController {

    /// <summary>
    /// Public prefab slots not assigned in this class. The nested modifiers read them by fetching
    /// this component from the action's controller, so they must be set on the same GameObject that
    /// runs the action. effects is the shared sprite prefab; each particle and charge circle
    /// recolours it and picks its image through CSSEffectScript.chosenSprite.
    /// </summary>
    public GameObject effects, plasmaBall, shadowPillar, fireball, heartSlash, iceArrow, electric, watermelon, knockoffCannon;
    
    /// <summary>
    /// Decoy state. isHoloClone is set by setHoloDecoy and cleared by the next hit in dealDamage,
    /// and the holo* fields are the snapshot that hit restores. holoEnergy keeps growing in Update
    /// while the decoy is up.
    /// </summary>
    bool isHoloClone;
    Vector3 holoPosition;
    int holoHealth;
    int holoEnergy;
    float holoUlt;

    /// <summary>
    /// Set by HitboxMaxPowerStart when the rush's opening hitbox connects or is blocked, cleared by
    /// ActionMaxPowerRush.onInit, and read through getRushing to decide whether the rush continues.
    /// </summary>
    bool startedRush;

    /// <summary>
    /// Counter window state filled by startImRubber: the opponent forced into its ultimate, the
    /// remaining idle seconds, the damage banked from hits taken during the window, and the health
    /// to restore afterwards. A non-null imRubberOther means the window is open.
    /// </summary>
    BattleController imRubberOther;
    float imRubberTime;
    int imRubberDamage;
    int imRubberStartHealth;

	// Use this for initialization
	new void Start () {
        // base.Start runs first, then the command list is rebuilt from scratch. Entries that share
        // an input string are told apart by the two flags. Holo-Decoy (true,false) and Flame
        // Landing (false,true) both use MPHK and match getMPHK and getMPHKAir, and Electric Shock
        // and Watermelon Toss split MKHP the same way. The trailing number is 0 for specials and
        // 1, 2 and 3 for the ultimates, the same counts passed to drainUlt and ActionUseUlt
        // further down.
        base.Start();
        commands = new List<MoveCommand>();
        commands.Add(new MoveCommand("Plasma Ball", new string[] { "LHP" }, true, true, 0));
        commands.Add(new MoveCommand("Wind Rush", new string[] { "LPHK" }, true, true, 0));
        commands.Add(new MoveCommand("Shadow Pillar", new string[] { "MHP" }, true, true, 0));
        commands.Add(new MoveCommand("Holo-Decoy", new string[] { "MPHK" }, true, false, 0));
        commands.Add(new MoveCommand("Flame Landing", new string[] { "MPHK" }, false, true, 0));
        commands.Add(new MoveCommand("Fireball", new string[] { "LHK" }, true, true, 0));
        commands.Add(new MoveCommand("Heart Slash", new string[] { "LKHP" }, true, true, 0));
        commands.Add(new MoveCommand("Chill Arrow", new string[] { "MHK" }, true, true, 0));
        commands.Add(new MoveCommand("Electric Shock", new string[] { "MKHP" }, true, false, 0));
        commands.Add(new MoveCommand("Watermelon Toss", new string[] { "MKHP" }, false, true, 0));
        commands.Add(new MoveCommand("Cloud Dodge", new string[] { "HPHK" }, true, true, 0));
        // Max Power Rush is the only entry with two input strings, so either sequence selects it.
        commands.Add(new MoveCommand("Max Power Rush", new string[] { "LHPHK", "LKHPHK" }, true, true, 1));
        commands.Add(new MoveCommand("I'm Rubber, You're Glue", new string[] { "MHPHK" }, true, true, 2));
        commands.Add(new MoveCommand("Super Knockoff Cannon", new string[] { "MKHPHK" }, true, true, 3));
    }

    // Update is called once per frame
    new void Update () {
        // While a decoy is up, swapping is blocked and holoEnergy grows by Time.deltaTime*100
        // truncated to int, capped at maxEnergy. At a 0.016 s frame that adds 1 per frame, and any
        // frame shorter than 0.01 s adds 0. The counter block below writes the shared static
        // universalCanSwap every frame: false while a window is open and true otherwise.
        base.Update();
        if (isHoloClone) {
            canSwap = false;
            holoEnergy += (int)(Time.deltaTime * 100);
            holoEnergy = Mathf.Min(holoEnergy, maxEnergy);
        }
        else {
            canSwap = true;
        }

        if (imRubberOther != null) {
            BattleController.universalCanSwap = false;
            // The one-second timer only drains on frames where the opponent's current action has
            // an empty moveName. So the window stays open for as long as the forced ultimate keeps
            // running, and closes after one second of idle time once it stops.
            if (imRubberOther.getCurrentAction().moveName.Length <= 0) {
                imRubberTime -= Time.deltaTime;
            }
            // When the timer runs out, health returns to the value recorded at startImRubber,
            // undoing the hits the window absorbed, and the banked total becomes the damage of the
            // counter action, whose moveName is then set by hand. Example: starting at 3000 health
            // and taking hits of 200 and 350, health goes back to 3000 and the counter hitbox
            // carries 550.
            if (imRubberTime <= 0) {
                health = imRubberStartHealth;
                imRubberOther = null;
                setCurrentAction(getImRubberYoureGlue(imRubberDamage));
                getCurrentAction().moveName = "ImRubberYoureGlue";
            }
        }
        else {
            BattleController.universalCanSwap = true;
        }
    }

    /// <summary>
    /// Damage is applied by base.dealDamage first and its result is returned unchanged; the two
    /// blocks after it only adjust this character's state.
    /// </summary>
    public override bool dealDamage(HitboxScript hitObj) {
        bool output = base.dealDamage(hitObj);
        // A hit on the decoy cancels it. Health, energy and ult charge are overwritten with the
        // snapshot, and energy comes back as the grown holoEnergy, so the damage base.dealDamage
        // just applied is discarded. The character then teleports back to the stored position,
        // enters the Jump action, turns to face the other player, loses any iceBlock and gets
        // animation speed 1 back, with a disappear sound and a hit sound around the teleport.
        if (isHoloClone) {
            GameObject sfx = Jukebox.getSfxPlayer();
            sfx.transform.position = transform.position;
            sfx.GetComponent<SoundEffectPlayerScript>().playSoundEffect("MizukiSato/holoDisappear", true, true, 0.5f);
            isHoloClone = false;
            health = holoHealth;
            energy = holoEnergy;
            currentUltCharge = holoUlt;
            transform.position = holoPosition;
            setCurrentAction(getActionMap()["Jump"]);
            GameObject other = CameraController.currentCam.getPlayer(!playerNum);
            // Faces right (true) when the opponent is further along x, otherwise left; equal x
            // faces left.
            if (other.transform.position.x > transform.position.x) {
                setDirection(true);
            }
            else {
                setDirection(false);
            }
            sfx = Jukebox.getSfxPlayer();
            sfx.transform.position = transform.position;
            sfx.GetComponent<SoundEffectPlayerScript>().playSoundEffect("hit4", true, true, 0.75f);

            if (iceBlock != null) {
                Destroy(iceBlock);
            }
            getAnim().speed = 1;
        }

        // During a counter window each hit adds hitObj.damage to the bank and health is floored at
        // 1, so the window cannot end in a knockout. The timeout in Update later resets health to
        // its starting value anyway.
        if (imRubberOther != null) {
            imRubberDamage += hitObj.damage;
            if (health <= 0) {
                health = 1;
            }
        }

        return output;
    }

    /// <summary>
    /// startRush, endRush and getRushing wrap the flag shared between HitboxMaxPowerStart and
    /// ActionMaxPowerRush.
    /// </summary>
    public void startRush() {
        startedRush = true;
    }

    public void endRush() {
        startedRush = false;
    }

    public bool getRushing() {
        return startedRush;
    }

    /// <summary>
    /// Opens the counter window for the given opponent with a 1.0 s idle timer, an empty bank and
    /// the current health as the restore point. Calling it again while a window is open restarts
    /// all four values.
    /// </summary>
    public void startImRubber(BattleController other) {
        imRubberOther = other;
        imRubberTime = 1.0f;
        imRubberDamage = 0;
        imRubberStartHealth = health;
    }

    /// <summary>
    /// Takes the decoy snapshot when ActionHoloDecoy activates: position, health, energy and ult
    /// charge. Nothing here checks whether a decoy is already active; ActionHoloDecoy does that
    /// before calling.
    /// </summary>
    public void setHoloDecoy() {
        isHoloClone = true;
        holoPosition = transform.position;
        holoHealth = health;
        holoEnergy = energy;
        holoUlt = currentUltCharge;
    }

    public bool thisIsHoloClone() {
        return isHoloClone;
    }

    /// <summary>
    /// Each normal attack builds a new Action and attaches hitboxes that carry a damage modifier
    /// and a hit/block sound pair. Timing values are often written as fractions of 30, for example
    /// 11f/30 ≈ 0.367 and 20f/30 ≈ 0.667. In each Hitbox the first argument is the slot that
    /// getImRubberYoureGlue fills with its damage, and the fifth and sixth arguments form a window
    /// where 0 and 1f are its full range.
    /// </summary>
    public override Action getLP() {
        Action output = new Action(gameObject, "LP", 11f / 30, 20f / 30, 0.03f, 0.2f, 0.15f);
        output.addHitbox(new Hitbox(125, 15, 0, .5f, 0, 1f, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// The air version keeps the grounded timing and lowers most numbers a little, for example 110
    /// and .45f against LP's 125 and .5f.
    /// </summary>
    public override Action getLPAir() {
        Action output = new Action(gameObject, "LPAir", 11f / 30, 20f / 30, 0.02f, 0.2f, 0.12f);
        output.addHitbox(new Hitbox(110, 12, 0, .45f, 0, 1f, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// Switches to the right hand and runs from 5.77f/30 ≈ 0.192 to 17.31f/30 ≈ 0.577 instead of
    /// LP's 0.367 to 0.667.
    /// </summary>
    public override Action getForwardLP() {
        Action output = new Action(gameObject, "ForwardLP", 5.77f / 30, 17.31f / 30, 0.035f, 0.2f, 0.15f);
        output.addHitbox(new Hitbox(130, 18, 0, .55f, 0, 1f, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit4", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardLPAir() {
        Action output = new Action(gameObject, "ForwardLPAir", 5.77f / 30, 17.31f / 30, 0.03f, 0.2f, 0.12f);
        output.addHitbox(new Hitbox(120, 15, 0, .5f, 0, 1f, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit5", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// A grab followed by a throw. ActionGrab is given 0.3125, and the HitboxGrab hitbox has zero
    /// in its numeric slots and is live only from 0 to 3.93f/30 ≈ 0.131. Two throw hitboxes follow:
    /// one from 11.787f/30 ≈ 0.393 to 0.5119, and the last from 0.9405 to 1f, which alone carries
    /// HitboxGrabRelease.
    /// </summary>
    public override Action getDownLP() {
        Action output = new Action(gameObject, "DownLP", 5.625f / 30, 25.31f / 30, 0.15f, 1f, 0.45f)
            .addModifier(new ActionGrab(0.3125f, "RightHand", Vector3.zero));
        output.addHitbox(new Hitbox(0, 0, 0, 0, 0, 3.93f / 30, "RightHand", new Vector3(6, 6, 6), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxGrab()));
        // Throw hitboxes are 1.5 times the usual 12-unit cube on each side.
        output.addHitbox(new Hitbox(87, 0, 0, 0, 11.7870f / 30, 0.5119f, "RightHand", (new Vector3(12, 12, 12)) * 1.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxThrowDamage())
            .addModifier(new HitboxSounds("hit1", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(88, -19, 20, 0.3f, 0.9405f, 1f, "RightHand", (new Vector3(12, 12, 12)) * 1.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxThrowDamage())
            .addModifier(new HitboxGrabRelease())
            .addModifier(new HitboxSounds("hit3", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// Unlike the grounded down light punch, this is a plain strike; its start value 0.3889 is
    /// written as a decimal rather than a fraction of 30.
    /// </summary>
    public override Action getDownLPAir() {
        Action output = new Action(gameObject, "DownLPAir", 0.3889f, 20f / 30, 0.03f, 0.2f, 0.15f);
        output.addHitbox(new Hitbox(125, 15, 0, .5f, 0, 1f, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit1", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// A multi-hit chain. Seven 22-value hitboxes alternate hands in back-to-back windows from 0 to
    /// 0.8955, each one's end equal to the next one's start, and a 46-value finisher covers 0.8955
    /// to 1f. If all eight connect, the first arguments add up to 7×22+46 = 200.
    /// </summary>
    public override Action getMP() {
        Action output = new Action(gameObject, "MP", 3.51f / 30, 0.8191f, 0.07f, 1f, 0.5f);
        output.addHitbox(new Hitbox(22, 2, 0, 0, 0, 2.6880f / 30, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit3", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(22, 2, 0, 0, 2.6880f / 30, 7.61f / 30, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit3", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(22, 2, 0, 0, 7.61f / 30, 0.4328f, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(22, 2, 0, 0, 0.4328f, 0.5222f, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(22, 2, 0, 0, 0.5222f, 0.7015f, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit1", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(22, 2, 0, 0, 0.7015f, 23.73f / 30, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(22, 2, 0, 0, 23.73f / 30, 0.8955f, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit1", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(46, 25, 0, .06f, 0.8955f, 1f, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit4", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// The air medium punch is a single 225 strike rather than the chain, with 0.1818 and 0.3636
    /// written as decimals.
    /// </summary>
    public override Action getMPAir() {
        Action output = new Action(gameObject, "MPAir", 0.1818f, 0.3636f, 0.05f, 0.2f, 0.23f);
        output.addHitbox(new Hitbox(225, 20, 0, .6f, 0, 1f, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit5", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// Follows the forearm with a hitbox 1.5 times the usual size, and is the first normal here
    /// with a non-zero third argument (15).
    /// </summary>
    public override Action getForwardMP() {
        Action output = new Action(gameObject, "ForwardMP", 7.09f / 30, 0.4364f, 0.05f, 0.2f, 0.23f);
        output.addHitbox(new Hitbox(225, 10, 15, .6f, 0, 1f, "RightForeArm", (new Vector3(12, 12, 12)) * 1.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit4", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardMPAir() {
        Action output = new Action(gameObject, "ForwardMPAir", 7.09f / 30, 0.4364f, 0.06f, 0.2f, 0.3f);
        output.addHitbox(new Hitbox(250, 12, 16, .6f, 0, 1f, "RightForeArm", (new Vector3(12, 12, 12)) * 1.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit7", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// Second grab. The HitboxGrab hitbox is live from 0 to 0.1266 and ActionGrab is given 0.2061.
    /// A single throw hitbox, 2.5 times the usual cube, both damages and releases from 27f/30 = 0.9
    /// to 1f.
    /// </summary>
    public override Action getDownMP() {
        Action output = new Action(gameObject, "DownMP", 2.29f / 30, 0.6794f, 0.2f, 1.2f, 0.55f)
            .addModifier(new ActionGrab(0.2061f, "RightHand", Vector3.zero));
        output.addHitbox(new Hitbox(0, 0, 0, 0, 0, 0.1266f, "LeftHand", new Vector3(6, 6, 6), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxGrab()));
        output.addHitbox(new Hitbox(220, 50, 0, .3f, 27f / 30, 1f, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxThrowDamage())
            .addModifier(new HitboxGrabRelease())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        return output;
    }

    public override Action getDownMPAir() {
        Action output = new Action(gameObject, "DownMPAir", 9f / 30, 12.75f / 30, 0.065f, 0.2f, 0.32f);
        output.addHitbox(new Hitbox(270, -6, 20f, 0.65f, 0, 1f, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit8", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// Heavy punches keep the light punch timing with larger numbers, for example 330 and 1f
    /// against LP's 125 and .5f.
    /// </summary>
    public override Action getHP() {
        Action output = new Action(gameObject, "HP", 11f / 30, 20f / 30, 0.3f, 0.2f, 0.4f);
        output.addHitbox(new Hitbox(330, 25, 0, 1f, 0, 1f, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit9", "block1", false, 1.0f)));
        return output;
    }

    public override Action getHPAir() {
        Action output = new Action(gameObject, "HPAir", 11f / 30, 20f / 30, 0.25f, 0.2f, 0.35f);
        output.addHitbox(new Hitbox(310, 25, 0, .9f, 0, 1f, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit9", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardHP() {
        Action output = new Action(gameObject, "ForwardHP", 5.77f / 30, 17.31f / 30, 0.35f, 0.2f, 0.45f);
        output.addHitbox(new Hitbox(350, 25, 0, 1.1f, 0, 1f, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit9", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardHPAir() {
        Action output = new Action(gameObject, "ForwardHPAir", 5.77f / 30, 17.31f / 30, 0.3f, 0.2f, 0.4f);
        output.addHitbox(new Hitbox(330, 25, 0, 1f, 0, 1f, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit7", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// Reuses the forward medium punch timing of 7.09f/30 to 0.4364 and its enlarged forearm
    /// hitbox, at 360.
    /// </summary>
    public override Action getDownHP() {
        Action output = new Action(gameObject, "DownHP", 7.09f / 30, 0.4364f, 0.45f, 0.2f, 0.35f);
        output.addHitbox(new Hitbox(360, 15, 25, 1.1f, 0, 1f, "RightForeArm", (new Vector3(12, 12, 12)) * 1.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit7", "block1", false, 1.0f)));
        return output;
    }

    public override Action getDownHPAir() {
        Action output = new Action(gameObject, "DownHPAir", 7.09f / 30, 0.4364f, 0.4f, 0.2f, 0.3f);
        output.addHitbox(new Hitbox(320, 15, 25, 1f, 0, 1f, "RightForeArm", (new Vector3(12, 12, 12)) * 1.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit8", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// Kick hitboxes use a 12×24×12 box, twice as tall as the punch cube. Several kick builders
    /// pass another move's name string: the air light kick and the medium and heavy kicks pass
    /// "LK", the forward medium and heavy kicks pass "ForwardLK", and the down kicks pass "DownLK".
    /// Those variants differ from each other only in numbers and sounds.
    /// </summary>
    public override Action getLK() {
        Action output = new Action(gameObject, "LK", 5f / 30, 12.5f / 30, 0.03f, 0.2f, 0.15f);
        output.addHitbox(new Hitbox(110, 17, 0, .5f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit5", "block1", false, 1.0f)));
        return output;
    }

    public override Action getLKAir() {
        Action output = new Action(gameObject, "LK", 5f / 30, 12.5f / 30, 0.025f, 0.2f, 0.1f);
        output.addHitbox(new Hitbox(100, 17, 0, .45f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardLK() {
        Action output = new Action(gameObject, "ForwardLK", 5f / 30, 12.5f / 30, 0.035f, 0.2f, 0.2f);
        output.addHitbox(new Hitbox(130, 17, 0, .55f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit4", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardLKAir() {
        Action output = new Action(gameObject, "ForwardLK", 5f / 30, 12.5f / 30, 0.03f, 0.2f, 0.15f);
        output.addHitbox(new Hitbox(115, 17, 0, .5f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit1", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// Down kicks share the timing 11.31f/30 ≈ 0.377 to 16.72f/30 ≈ 0.557, and each has equal
    /// second and third arguments (10, 15 or 20).
    /// </summary>
    public override Action getDownLK() {
        Action output = new Action(gameObject, "DownLK", 11.31f / 30, 16.72f / 30, 0.12f, 0.2f, 0.12f);
        output.addHitbox(new Hitbox(150, 10, 10, .45f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit1", "block1", false, 1.0f)));
        return output;
    }

    public override Action getDownLKAir() {
        Action output = new Action(gameObject, "DownLK", 11.31f / 30, 16.72f / 30, 0.1f, 0.2f, 0.1f);
        output.addHitbox(new Hitbox(130, 10, 10, .4f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        return output;
    }

    public override Action getMK() {
        Action output = new Action(gameObject, "LK", 5f / 30, 12.5f / 30, 0.06f, 0.2f, 0.3f);
        output.addHitbox(new Hitbox(220, 25, 0, .75f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit3", "block1", false, 1.0f)));
        return output;
    }

    public override Action getMKAir() {
        Action output = new Action(gameObject, "LK", 5f / 30, 12.5f / 30, 0.05f, 0.2f, 0.2f);
        output.addHitbox(new Hitbox(200, 25, 0, .68f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardMK() {
        Action output = new Action(gameObject, "ForwardLK", 5f / 30, 12.5f / 30, 0.07f, 0.2f, 0.4f);
        output.addHitbox(new Hitbox(260, 25, 0, .82f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit8", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardMKAir() {
        Action output = new Action(gameObject, "ForwardLK", 5f / 30, 12.5f / 30, 0.06f, 0.2f, 0.3f);
        output.addHitbox(new Hitbox(230, 25, 0, .75f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        return output;
    }

    public override Action getDownMK() {
        Action output = new Action(gameObject, "DownLK", 11.31f / 30, 16.72f / 30, 0.24f, 0.2f, 0.24f);
        output.addHitbox(new Hitbox(299, 15, 15, .68f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit6", "block1", false, 1.0f)));
        return output;
    }

    public override Action getDownMKAir() {
        Action output = new Action(gameObject, "DownLK", 11.31f / 30, 16.72f / 30, 0.2f, 0.2f, 0.2f);
        output.addHitbox(new Hitbox(260, 15, 15, .6f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit9", "block1", false, 1.0f)));
        return output;
    }

    public override Action getHK() {
        Action output = new Action(gameObject, "LK", 5f / 30, 12.5f / 30, 0.09f, 0.2f, 0.45f);
        output.addHitbox(new Hitbox(330, 34, 0, 1f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit8", "block1", false, 1.0f)));
        return output;
    }

    public override Action getHKAir() {
        Action output = new Action(gameObject, "LK", 5f / 30, 12.5f / 30, 0.075f, 0.2f, 0.3f);
        output.addHitbox(new Hitbox(300, 34, 0, .9f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit7", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardHK() {
        Action output = new Action(gameObject, "ForwardLK", 5f / 30, 12.5f / 30, 0.07f, 0.2f, 0.4f);
        output.addHitbox(new Hitbox(390, 34, 0, 1.1f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit10", "block1", false, 1.0f)));
        return output;
    }

    public override Action getForwardHKAir() {
        Action output = new Action(gameObject, "ForwardLK", 5f / 30, 12.5f / 30, 0.09f, 0.2f, 0.45f);
        output.addHitbox(new Hitbox(345, 34, 0, 1f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit8", "block1", false, 1.0f)));
        return output;
    }

    public override Action getDownHK() {
        Action output = new Action(gameObject, "DownLK", 11.31f / 30, 16.72f / 30, 0.36f, 0.2f, 0.36f);
        output.addHitbox(new Hitbox(399, 20, 20, .9f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit10", "block1", false, 1.0f)));
        return output;
    }

    public override Action getDownHKAir() {
        Action output = new Action(gameObject, "DownLK", 11.31f / 30, 16.72f / 30, 0.3f, 0.2f, 0.3f);
        output.addHitbox(new Hitbox(390, 20, 20, .8f, 0, 1f, "RightLeg", new Vector3(12, 24, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxNormalDamage())
            .addModifier(new HitboxSounds("hit10", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// Plasma Ball. 11.95f/30 ≈ 0.398 serves as both of the Action's first two values and as the
    /// percent at which ActionUseEnergy takes 600, ActionThrowPlasmaBall launches and the shoot
    /// sound plays; the charge sound starts at 0. Power 1 with direction (1,0,0) sends the ball
    /// straight ahead.
    /// </summary>
    public override Action getLHP() {
        Action output = new Action(gameObject, "PlasmaBallToss", 11.95f / 30, 11.95f / 30, 12f / 30, 0f, 0.5f);
        output.addModifier(new ActionUseEnergy(600, 11.95f / 30));
        output.addModifier(new ActionThrowPlasmaBall(1f, 11.95f / 30, new Vector3(1, 0, 0)));
        output.addModifier(new ActionPlaySound("MizukiSato/chargePlasma", 0f, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/shootPlasma", 11.95f / 30, true, true, 0.75f));
        return output;
    }

    /// <summary>
    /// The air version aims at (2,-1,0), a downward diagonal. Normalised this is about
    /// (0.894,-0.447,0), so at power 1 the ball leaves at about (10.73,-5.37).
    /// </summary>
    public override Action getLHPAir() {
        Action output = new Action(gameObject, "PlasmaBallToss", 11.95f / 30, 11.95f / 30, 12f / 30, 0f, 0.5f);
        output.addModifier(new ActionUseEnergy(600, 11.95f / 30));
        output.addModifier(new ActionThrowPlasmaBall(1f, 11.95f / 30, new Vector3(2, -1, 0)));
        output.addModifier(new ActionPlaySound("MizukiSato/chargePlasma", 0f, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/shootPlasma", 11.95f / 30, true, true, 0.75f));
        return output;
    }

    /// <summary>
    /// Four SpecialDamage hitboxes alternate hands over back-to-back windows ending at 7.5f/30 =
    /// 0.25, 0.5, 22.5f/30 = 0.75 and 1f, and the last one is the heavy 160 hit. ActionMovement
    /// pushes forward at 37 from 0 to 0.1818, the same percent ActionWindRush jumps to when the
    /// dash reaches the opponent. 3000 energy is taken at the start and canPhysicalClash is set.
    /// </summary>
    public override Action getLPHK() {
        Action output = new Action(gameObject, "WindRush", 0.1818f, 0.6061f, 1.5f, 0.5f, 0.5f);
        output.addHitbox(new Hitbox(80, 2, 0, .75f, 0, 7.5f / 30, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxSpecialDamage())
            .addModifier(new HitboxSounds("hit3", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(80, 2, 0, .75f, 7.5f / 30, 1f / 2, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxSpecialDamage())
            .addModifier(new HitboxSounds("hit3", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(80, 2, 0, .75f, 1f/2, 22.5f / 30, "LeftHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxSpecialDamage())
            .addModifier(new HitboxSounds("hit2", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(160, 12, 0, 1.5f, 22.5f / 30, 1f, "RightHand", new Vector3(12, 12, 12), new Vector3(0, 0, 0), false)
            .addModifier(new HitboxSpecialDamage())
            .addModifier(new HitboxSounds("hit4", "block1", false, 1.0f)));
        output.addModifier(new ActionMovement(new Vector2(37, 0), false, true, true, 0, 0.1818f));
        output.canPhysicalClash = true;
        output.addModifier(new ActionUseEnergy(3000, 0));
        output.addModifier(new ActionWindRush());
        output.addModifier(new ActionPlaySound("MizukiSato/windRushStart", 0f, true, true, 0.3f));
        output.addModifier(new ActionPlaySound("MizukiSato/windPunch1", 0.1818f, true, true, 0.3f));
        output.addModifier(new ActionPlaySound("MizukiSato/windPunch2", 0.2879f, true, true, 0.3f));
        output.addModifier(new ActionPlaySound("MizukiSato/windPunch1", 11.82f/30, true, true, 0.3f));
        output.addModifier(new ActionPlaySound("MizukiSato/windPunch2", 15f/30, true, true, 0.6f));
        return output;
    }

    /// <summary>
    /// Air versions that return the grounded builder get an identical new Action, so these moves
    /// behave the same in the air.
    /// </summary>
    public override Action getLPHKAir() {
        return getLPHK();
    }

    /// <summary>
    /// Holds the fighter with a zero ActionMovement and runs while ActionShadowPillar keeps
    /// returning false; it returns true once MedPunch and HeavyPunch both read zero. The four
    /// charge sounds are spaced at quarters of the action.
    /// </summary>
    public override Action getMHP() {
        Action output = new Action(gameObject, "ShadowPillar", 0, 1, 0f, 3f, 0);
        output.addModifier(new ActionMovement(new Vector2(0, 0), false, false, false));
        output.addModifier(new ActionShadowPillar("MedPunch", "HeavyPunch"));
        output.addModifier(new ActionPlaySound("MizukiSato/chargeShadow1", 0f, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/chargeShadow2", 0.25f, true, true, 0.6f));
        output.addModifier(new ActionPlaySound("MizukiSato/chargeShadow3", 0.5f, true, true, 0.7f));
        output.addModifier(new ActionPlaySound("MizukiSato/chargeShadow4", 0.75f, true, true, 0.8f));
        return output;
    }

    public override Action getMHPAir() {
        return getMHP();
    }

    /// <summary>
    /// The 3000 energy charge sits at 24.75f/30 = 0.825, just before the 24.88f/30 ≈ 0.829 point at
    /// which ActionHoloDecoy calls setHoloDecoy. So in percent order the charge comes before the
    /// snapshot.
    /// </summary>
    public override Action getMPHK() {
        Action output = new Action(gameObject, "HoloDecoy", 24.88f / 30, 24.88f / 30, 45f / 30, 0f, 0.2f);
        output.addModifier(new ActionUseEnergy(3000, 24.75f / 30));
        output.addModifier(new ActionHoloDecoy());
        return output;
    }

    /// <summary>
    /// Air-only through its command flags. From 0.4074 to 1 (30f/30) ActionMovement drives downward
    /// at -50, and 1500 energy is taken at 0.4074. The single 450 SpecialDamage hitbox stays on the
    /// right hand for the whole action, while ActionFlameLanding sprays flame sprites from that
    /// hand.
    /// </summary>
    public override Action getMPHKAir() {
        Action output = new Action(gameObject, "FlameLanding", 0.4074f, 16.11f / 30, 6f / 30, 0.15f, 0.2f);
        output.addHitbox(new Hitbox(450, 0, 20, 3f, 0, 1f, "RightHand", (new Vector3(12, 12, 12)) * 1.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxSpecialDamage())
            .addModifier(new HitboxSounds("hit9", "block1", false, 1.0f)));
        output.addModifier(new ActionMovement(new Vector2(0, -50), false, false, true, 0.4074f, 30f / 30));
        output.addModifier(new ActionUseEnergy(1500, 0.4074f));
        output.canPhysicalClash = true;
        output.addModifier(new ActionFlameLanding());
        output.addModifier(new ActionPlaySound("MizukiSato/fireLanding", 0f, true, true, 0.5f));
        return output;
    }

    /// <summary>
    /// 0.2941 is the release point for the 1200 energy charge, the fireball and the sound alike.
    /// </summary>
    public override Action getLHK() {
        Action output = new Action(gameObject, "Fireball", 0.2941f, 0.2941f, 6f / 30, 0f, 0.25f);
        output.addModifier(new ActionUseEnergy(1200, 0.2941f));
        output.addModifier(new ActionFireball(0.2941f));
        output.addModifier(new ActionPlaySound("MizukiSato/fireShoot", 0.2941f, true, true, 0.6f));
        return output;
    }

    public override Action getLHKAir() {
        return getLHK();
    }

    /// <summary>
    /// Energy is drained in five steps: 150 at 0, 0.1375, 8.25f/30 = 0.275 and 0.4125, then 600 at
    /// 16.5f/30 = 0.55, 1200 in all; the sword sounds use the same first four percents. The
    /// heartSlash field is read when this Action is built, and ActionGenerateProjectile fires that
    /// prefab at 0.55 with velocity (12,0) and offset (2,2.5).
    /// </summary>
    public override Action getLKHP() {
        Action output = new Action(gameObject, "HeartSlash", 16.5f / 30, 16.5f / 30, 18f / 30, 0f, 0.4f);
        output.addModifier(new ActionUseEnergy(150, 0));
        output.addModifier(new ActionUseEnergy(150, 0.1375f));
        output.addModifier(new ActionUseEnergy(150, 8.25f / 30));
        output.addModifier(new ActionUseEnergy(150, 0.4125f));
        output.addModifier(new ActionUseEnergy(600, 16.5f / 30));
        output.addModifier(new ActionGenerateProjectile(heartSlash, 16.5f/30, new Vector2(12, 0), new Vector2(2, 2.5f), "hit13"));
        output.addModifier(new ActionPlaySound("MizukiSato/chargeHeart", 0f, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/shootHeart", 16.5f/30, true, true, 0.75f));
        output.addModifier(new ActionPlaySound("MizukiSato/summonSword", 0f, true, true, 0.75f));
        output.addModifier(new ActionPlaySound("MizukiSato/swordExists1", 0.1375f, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/swordExists2", 8.25f/30, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/swordExists1", 0.4125f, true, true, 0.5f));
        return output;
    }

    public override Action getLKHPAir() {
        return getLKHP();
    }

    /// <summary>
    /// Takes 1200 energy at 0 and 1200 more at the release point 15f/30 = 0.5, where ActionIceArrow
    /// fires.
    /// </summary>
    public override Action getMHK() {
        Action output = new Action(gameObject, "IceArrow", 15f/30, 15f/30, 15f / 30, 0f, 0.3f);
        output.addModifier(new ActionUseEnergy(1200, 0));
        output.addModifier(new ActionUseEnergy(1200, 15f/30));
        output.addModifier(new ActionIceArrow(15f/30));
        output.addModifier(new ActionPlaySound("MizukiSato/summonBow", 0f, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/shootBow", 15f/30, true, true, 0.75f));
        return output;
    }

    public override Action getMHKAir() {
        return getMHK();
    }

    /// <summary>
    /// Ground-only. 1200 energy is taken at 6.92f/30 ≈ 0.231 and again at 0.2836, 0.3365, 0.3894
    /// and 0.4423, about 0.053 apart. ActionElectricShock spawns bolts between the first and last
    /// of those percents.
    /// </summary>
    public override Action getMKHP() {
        Action output = new Action(gameObject, "ElectricShock", 6.92f/30, 0.4423f, 6f / 30, 2f, 0.5f);
        output.addModifier(new ActionUseEnergy(1200, 6.92f/30));
        output.addModifier(new ActionUseEnergy(1200, 0.2836f));
        output.addModifier(new ActionUseEnergy(1200, 0.3365f));
        output.addModifier(new ActionUseEnergy(1200, 0.3894f));
        output.addModifier(new ActionUseEnergy(1200, 0.4423f));
        output.addModifier(new ActionElectricShock("MedKick", "HeavyPunch", 6.92f/30, 0.4423f));
        output.addModifier(new ActionPlaySound("MizukiSato/shootElectric", 0f, true, true, 0.75f));
        return output;
    }

    /// <summary>
    /// Air-only. 1200 energy is taken at 0, and the drop happens at 0.6024, the value also given as
    /// the Action's first two timings.
    /// </summary>
    public override Action getMKHPAir() {
        Action output = new Action(gameObject, "WatermelonToss", 0.6024f, 0.6024f, 9f / 30, 0f, 0.4f);
        output.addModifier(new ActionUseEnergy(1200, 0));
        output.addModifier(new ActionThrowWatermelon(0.6024f));
        output.addModifier(new ActionPlaySound("MizukiSato/chargeFruit", 0f, true, true, 0.5f));
        return output;
    }

    /// <summary>
    /// Takes 2500 energy up front and moves at 40 along x, while ActionCloudDodge hides the model
    /// and makes the fighter intangible.
    /// </summary>
    public override Action getHPHK() {
        Action output = new Action(gameObject, "CloudDodge", 0, 1, 0f, 0.5f, 0);
        output.addModifier(new ActionUseEnergy(2500, 0));
        output.addModifier(new ActionCloudDodge());
        output.addModifier(new ActionPlaySound("MizukiSato/cloudDodge", 0f, true, true, 0.5f));
        output.addModifier(new ActionMovement(new Vector2(40, 0), true, false, true));
        return output;
    }

    public override Action getHPHKAir() {
        return getHPHK();
    }

    /// <summary>
    /// The opening hitbox, from 0 to 4.405f/30 ≈ 0.147, carries HitboxMaxPowerStart and is the only
    /// one created with a true final flag; connecting with it or being blocked by it starts the
    /// rush. ActionMovement dashes at 25 until 4.1f/30 ≈ 0.137, the percent ActionMaxPowerRush
    /// jumps to when close. Then come 272-value hits from 0.2844 to 0.8532, with gaps from
    /// 11.01f/30 ≈ 0.367 to 0.4862 and from 0.7248 to 23.67f/30 ≈ 0.789, and a 552 finisher from
    /// 0.9541 to 1f.
    /// </summary>
    public override Action getUltimate1() {
        Action output = new Action(gameObject, "MaxPowerRush", 4.1f/30, 0.9209f, 6f/30, 2f, 0.2f);
        output.addModifier(new ActionMaxPowerRush(0.3165f));
        output.addModifier(new ActionMovement(new Vector2(25, 0), false, true, true, 0, 4.1f/30));
        output.addHitbox(new Hitbox(272, 0, 0, 1, 0, 4.405f / 30, "RightHand", (new Vector3(12, 12, 12)) * 2, new Vector3(0, 0, 0), true)
            .addModifier(new HitboxMaxPowerStart())
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit10", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(272, 0, 0, 1, 0.2844f, 11.01f/30, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit10", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(272, 0, 0, 1, 0.4862f, 0.5321f, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit15", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(272, 0, 0, 1, 0.5321f, 0.5596f, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit15", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(272, 0, 0, 1, 0.5596f, 0.5872f, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit15", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(272, 0, 0, 1, 0.5872f, 0.6239f, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit15", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(272, 0, 0, 1, 0.6239f, 20.09f/30, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit15", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(272, 0, 0, 1, 20.09f/30, 0.7248f, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit15", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(272, 0, 0, 1, 23.67f/30, 0.8532f, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit14", "block1", false, 1.0f)));
        output.addHitbox(new Hitbox(552, 20, 0, 1.5f, 0.9541f, 1f, "RightHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), false)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxSounds("hit13", "block1", false, 1.0f)));
        output.canPhysicalClash = true;
        return output;
    }

    public override Action getUltimate1Air() {
        return getUltimate1();
    }

    /// <summary>
    /// ActionUseUlt is given 2. A left-hand hitbox lasting the whole action, 2.5 times the usual
    /// cube, has zero damage and carries HitboxImRubberStart. It is the counter's trigger: on a hit
    /// it forces the opponent into their own ultimate and opens the window.
    /// </summary>
    public override Action getUltimate2() {
        Action output = new Action(gameObject, "ImRubberGrab", 0.4889f, 20f/30, 6f/30, 0.2f, 0.2f)
            .addModifier(new ActionUseUlt(2));
        output.addHitbox(new Hitbox(0, 0, 0, 0, 0, 1, "LeftHand", (new Vector3(12, 12, 12)) * 2.5f, new Vector3(0, 0, 0), true)
            .addModifier(new HitboxImRubberStart())
            .addModifier(new HitboxSounds("hit4", "block1", false, 1.0f)));
        return output;
    }

    public override Action getUltimate2Air() {
        return getUltimate2();
    }

    /// <summary>
    /// Built by Update when the counter window closes; it is never registered as a command. The
    /// hitbox's first argument is the banked damage, so a window that banked nothing yields a
    /// 0-damage hitbox. The hitbox is three times the usual cube, lives for the whole action, and
    /// is detached and moved onto the opponent by HitboxImRubberEnd, while ActionImRubberEnd keeps
    /// this fighter invincible and switches cameras.
    /// </summary>
    public Action getImRubberYoureGlue(int damage) {
        Action output = new Action(gameObject, "ImRubberPoint", 0.3559f, 1, 22.5f / 30, 0.75f, 0.2f);
        output.addModifier(new ActionImRubberEnd());
        output.addHitbox(new Hitbox(damage, 30, 10, 1, 0, 1, "LeftHand", (new Vector3(12, 12, 12))*3, new Vector3(0, 0, 0), true)
            .addModifier(new HitboxUltimateDamage())
            .addModifier(new HitboxImRubberEnd())
            .addModifier(new HitboxSounds("MizukiSato/imRubberYoureGlue", "block1", false, 1.0f)));
        return output;
    }

    /// <summary>
    /// The fixed timings line up with ActionKnockoffCannon. Charge sounds play at 0, 5f/30, 10f/30
    /// and 15f/30, and 10f/30 ≈ 0.333 matches the 25f/75f point where the burst starts sinking.
    /// 18.75f/30 = 0.625 is both the shot sounds' time and the percent at which the laser spawns.
    /// </summary>
    public override Action getUltimate3() {
        Action output = new Action(gameObject, "KnockoffCannon", 18.75f/30, 18.75f/30, 75f / 30, 0, 2f);
        output.addModifier(new ActionKnockoffCannon());
        output.addModifier(new ActionPlaySound("MizukiSato/chargePlasma2", 0f, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/chargePlasma2", 5f/30, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/chargePlasma2", 10f/30, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/chargePlasma2", 15f/30, true, true, 0.5f));
        output.addModifier(new ActionPlaySound("MizukiSato/shootPlasma2", 18.75f/30, true, true, 0.75f));
        output.addModifier(new ActionPlaySound("MizukiSato/shootElectric", 18.75f/30, true, true, 0.75f));
        return output;
    }

    public override Action getUltimate3Air() {
        return getUltimate3();
    }

    /// <summary>
    /// Shows a growing two-layer charge circle on the right hand. Once the action passes
    /// percentToThrow, it launches the plasmaBall prefab with velocity, size, weight, damage and
    /// stun all derived from powerLevel.
    /// </summary>
    private class ActionThrowPlasmaBall : ActionModifier {
        GameObject effectCircleOuter, effectCircleInner, myBone;
        float powerLevel, percentToThrow;
        Vector3 direction;

        public ActionThrowPlasmaBall(float power, float percentToThrow, Vector3 direction) {
            powerLevel = power;
            this.percentToThrow = percentToThrow;
            this.direction = direction;
        }

        /// <summary>
        /// Breadth-first search of the entity's hierarchy that stops at the first object whose
        /// lowercased name contains righthand. If nothing matches, the loop runs out with myBone
        /// holding the last object visited, so the null check still passes and the circles are
        /// parented to that object.
        /// </summary>
        public override void onInit() {
            GameObject prefab = getController().GetComponent<MizukiSatoController>().effects;
            effectCircleOuter = Instantiate(prefab);
            effectCircleInner = Instantiate(prefab);
            Queue<GameObject> queue = new Queue<GameObject>();
            queue.Enqueue(action.getEntity());
            while (queue.Count > 0) {
                myBone = queue.Dequeue();
                if (myBone.name.ToLower().Contains("righthand")) {
                    break;
                }
                foreach (Transform t in myBone.transform) {
                    queue.Enqueue(t.gameObject);
                }
            }
            if (myBone != null) {
                effectCircleOuter.transform.parent = myBone.transform;
                effectCircleInner.transform.parent = myBone.transform;
            }
            
            // Offsets and scales are tiny because they are local to the bone's transform. The
            // inner circle is 0.3 times the outer one, which starts at 0.003 at power 1.
            effectCircleOuter.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
            effectCircleInner.transform.localPosition = new Vector3(0, 0.005f, 0.005f);
            effectCircleOuter.transform.localScale = Vector3.one * 0.003f * powerLevel;
            effectCircleInner.transform.localScale = Vector3.one * 0.3f * 0.003f * powerLevel;

            effectCircleOuter.GetComponent<CSSEffectScript>().chosenSprite = 24;
            effectCircleInner.GetComponent<CSSEffectScript>().chosenSprite = 23;
            effectCircleOuter.GetComponent<SpriteRenderer>().color = new Color(.5f, 0, .6f);
            effectCircleInner.GetComponent<SpriteRenderer>().color = Color.white;
        }

        /// <summary>
        /// While the circles exist they grow 6% a frame, about 1.06^30 ≈ 5.7 times after 30 frames,
        /// and their world rotation is reset so they stay unrotated while the bone turns.
        /// </summary>
        public override bool onUpdate() {
            if (effectCircleOuter != null) {
                effectCircleOuter.transform.localScale *= 1.06f;
                effectCircleInner.transform.localScale *= 1.06f;
                effectCircleOuter.transform.rotation = Quaternion.identity;
                effectCircleInner.transform.rotation = Quaternion.identity;

                // The launch sits inside the circle check. Destroy on both circles makes
                // effectCircleOuter compare equal to null from the next frame, so only one ball is
                // spawned per action.
                if (action.isPastPercent(percentToThrow)) {
                    GameObject obj = Instantiate(getController().GetComponent<MizukiSatoController>().plasmaBall);
                    // Speed is 12 divided by powerLevel, mirrored in x when facing left: at power
                    // 1 with (1,0,0) that is 12 units along x, and at power 2 it would be 6. The
                    // ball spawns 2 units ahead and 3 up.
                    Vector3 toSet = direction.normalized * 12 / powerLevel;
                    if (!getController().getDirection()) {
                        toSet.x *= -1;
                    }
                    obj.GetComponent<Rigidbody>().velocity = toSet;
                    obj.transform.localScale = Vector3.one * powerLevel;
                    obj.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2f : -2f, 3f, 0f);
                    // At power 1 this gives weight 50, damage 340 times getMult(special) truncated
                    // to int, and stunTime 1.5. Knockback is the unit direction times 20 with y
                    // negated: (1,0,0) gives (20,0), and the air direction gives about (17.89,
                    // 8.94).
                    obj.GetComponent<ProjectileScript>().weight = (int)(powerLevel * 50);
                    obj.GetComponent<ProjectileScript>().destroyOnContact = true;
                    obj.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
                    obj.GetComponentInChildren<HitboxScript>().damage = (int)(powerLevel * 340 * getMult(getController().special));
                    obj.GetComponentInChildren<HitboxScript>().knockbackX = direction.normalized.x * 20f;
                    obj.GetComponentInChildren<HitboxScript>().knockbackY = direction.normalized.y * -20f;
                    obj.GetComponentInChildren<HitboxScript>().stunTime = powerLevel * .75f * 2;
                    obj.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
                    obj.GetComponentInChildren<HitboxScript>().action = action;
                    List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
                    hitboxMods.Add(new HitboxSounds("hit8", "block1", false, 1.0f));
                    // setModifiers gives the ball's hitbox a list holding only the hit8/block1
                    // sounds.
                    obj.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
                    Destroy(effectCircleOuter);
                    Destroy(effectCircleInner);
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        /// <summary>
        /// Destroys the circles again so that an action cut short before percentToThrow does not
        /// leave them on the hand.
        /// </summary>
        public override void cleanUp() {
            Destroy(effectCircleOuter);
            Destroy(effectCircleInner);
            myBone = null;
        }
    }

    /// <summary>
    /// Runs the dash part of Wind Rush. It pins the fighter's height, stops the dash on contact,
    /// and leaves a trail of stretching blue streaks.
    /// </summary>
    public class ActionWindRush : ActionModifier {
        List<GameObject> effects;
        List<float> effectTimes;
        float yPos;

        public ActionWindRush() {
        }

        public override void onInit() {
            // yPos is captured once, so the position write in every onUpdate keeps the fighter at
            // its starting height for the whole action.
            yPos = action.getEntity().transform.position.y;
            effects = new List<GameObject>();
            effectTimes = new List<float>();
        }

        public override bool onUpdate() {
            // Until 0.18 the dash is live. Coming within 1 unit of the chosen player jumps the
            // action to 0.1818 and zeroes velocity, and since 0.1818 is past 0.18, the next frame
            // falls into the else branch. The chosen player is player1, or player2 when playerNum
            // is true.
            if (!action.isPastPercent(0.18f)) {
                GameObject other = CameraController.currentCam.player1;
                if (getController().playerNum) {
                    other = CameraController.currentCam.player2;
                }
                if (Vector3.Distance(action.getEntity().transform.position, other.transform.position) < 1) {
                    action.forceSetPercent(0.1818f);
                    action.getEntity().GetComponent<Rigidbody>().velocity = Vector3.zero;
                }

                // Each streak is placed up to 2 units behind along transform.forward and up to 3
                // up, and is turned 180° about y when the fighter faces left.
                if (UnityEngine.Random.Range(0, 60f) < 60f) {
                    GameObject obj = GameObject.Instantiate(getController().GetComponent<MizukiSatoController>().effects);
                    obj.transform.localScale = Vector3.one * Random.Range(0.3f, 0.6f);
                    obj.transform.position = action.getEntity().transform.position - action.getEntity().transform.forward * Random.Range(0f, 2f) + Vector3.up * Random.Range(0, 3f);
                    obj.transform.rotation = Quaternion.identity;
                    if (!getController().getDirection()) {
                        obj.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                    }
                    obj.GetComponent<CSSEffectScript>().chosenSprite = 48;
                    obj.GetComponent<SpriteRenderer>().color = new Color(0, 0, 1, 0.5f);
                    effects.Add(obj);
                    effectTimes.Add(0);
                }
            }
            else {
                action.getEntity().GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            // Written every frame in both branches, after any velocity change, so vertical motion
            // never takes effect during Wind Rush.
            action.getEntity().transform.position = new Vector3(action.getEntity().transform.position.x, yPos, action.getEntity().transform.position.z);
            // Streaks widen 20% in x each frame and are destroyed once their age passes 0.1 s.
            // After RemoveAt the index steps back so the element that shifted into slot i is not
            // skipped. The two lists stay index-aligned because entries are always added and
            // removed from both together.
            for (int i = 0; i < effects.Count; i++) {
                Vector3 scale = effects[i].transform.localScale;
                effects[i].transform.localScale = new Vector3(scale.x * 1.2f, scale.y, scale.z);
                effectTimes[i] += Time.deltaTime;
                if (effectTimes[i] > 0.1f) {
                    Destroy(effects[i]);
                    effects.RemoveAt(i);
                    effectTimes.RemoveAt(i);
                    i--;
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        /// <summary>
        /// Destroys every streak still alive and leaves both lists empty.
        /// </summary>
        public override void cleanUp() {
            foreach (GameObject obj in effects) {
                Destroy(obj);
            }
            effects = new List<GameObject>();
            effectTimes = new List<float>();
        }
    }

    /// <summary>
    /// Spawns the shadowPillar prefab at the entity's position, widens it while the move is held
    /// and sprinkles dark particles around the fighter.
    /// </summary>
    public class ActionShadowPillar : ActionModifier {
        List<GameObject> effects;
        List<float> effectTimes;
        string key1, key2;
        GameObject pillar;
        float timer;

        public ActionShadowPillar(string key1, string key2) {
            this.key1 = key1;
            this.key2 = key2;
        }

        public override void onInit() {
            // The pillar is handed this controller as toDrainFrom; ShadowScript decides what that
            // means. It starts with zero width and a height of 50.
            pillar = GameObject.Instantiate(getController().GetComponent<MizukiSatoController>().shadowPillar);
            pillar.transform.position = action.getEntity().transform.position;
            pillar.transform.localScale = new Vector3(0, 50, 0);
            pillar.GetComponent<ShadowScript>().toDrainFrom = getController();
            effects = new List<GameObject>();
            effectTimes = new List<float>();
            timer = 0;
        }

        public override bool onUpdate() {
            if (UnityEngine.Random.Range(0, 60f) < 60f) {
                GameObject obj = GameObject.Instantiate(getController().GetComponent<MizukiSatoController>().effects);
                obj.transform.localScale = Vector3.one * 0.2f;
                obj.transform.position = action.getEntity().transform.position + action.getEntity().transform.forward * Random.Range(-2f, 2f) + action.getEntity().transform.right * Random.Range(-2f, 2f) + Vector3.up * Random.Range(0, 3f);
                obj.transform.rotation = Quaternion.identity;
                obj.GetComponent<CSSEffectScript>().chosenSprite = 10;
                obj.GetComponent<SpriteRenderer>().color = new Color(.12f, 0, .33f);
                effects.Add(obj);
                effectTimes.Add(0);
            }
            // timer grows three times as fast as real time, and the width is (timer*3+9)/4. That
            // gives just over 2.25 on the first frame, 4.5 after one second when timer is 3, and
            // 6.75 after two seconds. Height stays 50, and the null check skips the resize once
            // the pillar has been destroyed.
            timer += Time.deltaTime * 3;
            if (pillar != null) {
                pillar.transform.localScale = new Vector3((timer * 3 + 9)/4, 50, (timer * 3 + 9)/4);
            }
            for (int i = 0; i < effects.Count; i++) {
                effectTimes[i] += Time.deltaTime;
                if (effectTimes[i] > 0.1f) {
                    Destroy(effects[i]);
                    effects.RemoveAt(i);
                    effectTimes.RemoveAt(i);
                    i--;
                }
            }
            // The input axes are looked up by key plus the controller's suffix, here MedPunch and
            // HeavyPunch. Releasing both makes onUpdate return true; holding either keeps it
            // returning false.
            if (getAxis(key1 + getController().getSuffix()) == 0 && getAxis(key2 + getController().getSuffix()) == 0) {
                return true;
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        public override void cleanUp() {
            foreach (GameObject obj in effects) {
                Destroy(obj);
            }
            effects = new List<GameObject>();
            effectTimes = new List<float>();
        }
    }

    /// <summary>
    /// Plays the casting sparkles and, at 24.88f/30, stores the decoy snapshot on the controller.
    /// After activation it only ages out the remaining sparkles.
    /// </summary>
    public class ActionHoloDecoy : ActionModifier {
        List<GameObject> effects;
        List<float> effectTimes;
        bool activated;

        public ActionHoloDecoy() {
        }

        public override void onInit() {
            effects = new List<GameObject>();
            effectTimes = new List<float>();
            activated = false;
        }

        public override bool onUpdate() {
            // Refuses to stack: if a decoy is already up when the action runs, onUpdate returns
            // true before activating, and the existing snapshot is kept.
            if (getController().GetComponent<MizukiSatoController>().thisIsHoloClone() && activated == false) {
                return true;
            }

            if (!activated) {
                // Sparkles are teal or, half the time, orange, placed within 1 unit sideways and 2
                // units up.
                if (UnityEngine.Random.Range(0, 60f) < 60f) {
                    GameObject obj = GameObject.Instantiate(getController().GetComponent<MizukiSatoController>().effects);
                    obj.transform.localScale = Vector3.one * 0.2f;
                    obj.transform.position = action.getEntity().transform.position + action.getEntity().transform.forward * Random.Range(-1f, 1f) + action.getEntity().transform.right * Random.Range(-1f, 1f) + Vector3.up * Random.Range(0, 2f);
                    obj.transform.rotation = Quaternion.identity;
                    obj.GetComponent<CSSEffectScript>().chosenSprite = 22;
                    obj.GetComponent<SpriteRenderer>().color = new Color(0.2f, 1, 0.73f);
                    if (UnityEngine.Random.Range(0f, 100f) < 50f) {
                        obj.GetComponent<SpriteRenderer>().color = new Color(1f, 0.55f, 0.1f);
                    }
                    effects.Add(obj);
                    effectTimes.Add(0);
                }
                // activated makes setHoloDecoy run once per action even though isPastPercent stays
                // true on every later frame. It also makes the early-return check above ignore the
                // decoy that this same action created.
                if (action.isPastPercent(24.88f / 30)) {
                    activated = true;
                    getController().GetComponent<MizukiSatoController>().setHoloDecoy();
                }
            }

            for (int i = 0; i < effects.Count; i++) {
                effectTimes[i] += Time.deltaTime;
                if (effectTimes[i] > 0.1f) {
                    Destroy(effects[i]);
                    effects.RemoveAt(i);
                    effectTimes.RemoveAt(i);
                    i--;
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        public override void cleanUp() {
            foreach (GameObject obj in effects) {
                Destroy(obj);
            }
            effects = new List<GameObject>();
            effectTimes = new List<float>();
        }
    }

    /// <summary>
    /// Sprays flame sprites around the right hand every frame of the action; the damage and the
    /// fall come from the hitbox and ActionMovement set in getMPHKAir.
    /// </summary>
    public class ActionFlameLanding : ActionModifier {
        List<GameObject> effects;
        List<float> effectTimes;
        GameObject myBone;

        public ActionFlameLanding() {
        }

        /// <summary>
        /// Uses the same right-hand search as the plasma ball; if nothing matches, myBone is the
        /// last object visited rather than null.
        /// </summary>
        public override void onInit() {
            effects = new List<GameObject>();
            effectTimes = new List<float>();
            Queue<GameObject> queue = new Queue<GameObject>();
            queue.Enqueue(action.getEntity());
            while (queue.Count > 0) {
                myBone = queue.Dequeue();
                if (myBone.name.ToLower().Contains("righthand")) {
                    break;
                }
                foreach (Transform t in myBone.transform) {
                    queue.Enqueue(t.gameObject);
                }
            }
        }

        public override bool onUpdate() {
            if (UnityEngine.Random.Range(0, 60f) < 60f && myBone != null) {
                GameObject obj = GameObject.Instantiate(getController().GetComponent<MizukiSatoController>().effects);
                obj.transform.localScale = Vector3.one * 0.2f;
                obj.transform.position = myBone.transform.position + myBone.transform.forward * Random.Range(-1f, 1f) + myBone.transform.right * Random.Range(-1f, 1f) + myBone.transform.up * Random.Range(-1f, 1f);
                obj.transform.rotation = Quaternion.identity;
                obj.GetComponent<CSSEffectScript>().chosenSprite = 16;
                // Red stays at 1 and green is random, so each sprite lands somewhere between red
                // and yellow.
                obj.GetComponent<SpriteRenderer>().color = new Color(1f, Random.Range(0f, 1f), 0f);
                effects.Add(obj);
                effectTimes.Add(0);
            }

            for (int i = 0; i < effects.Count; i++) {
                effectTimes[i] += Time.deltaTime;
                if (effectTimes[i] > 0.1f) {
                    Destroy(effects[i]);
                    effects.RemoveAt(i);
                    effectTimes.RemoveAt(i);
                    i--;
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        public override void cleanUp() {
            foreach (GameObject obj in effects) {
                Destroy(obj);
            }
            effects = new List<GameObject>();
            effectTimes = new List<float>();
        }
    }

    /// <summary>
    /// Spawns the fireball prefab once at percentToThrow. threw is reset in onInit, and the later
    /// frames where isPastPercent stays true are skipped by the flag.
    /// </summary>
    class ActionFireball : ActionModifier {

        float percentToThrow;
        bool threw;

        public ActionFireball(float percentToThrow) {
            this.percentToThrow = percentToThrow;
        }

        public override void onInit() {
            threw = false;
        }

        public override bool onUpdate() {
            if (!threw && action.isPastPercent(percentToThrow)) {
                threw = true;
                GameObject obj = Instantiate(getController().GetComponent<MizukiSatoController>().fireball);
                // The fireball flies at 24 along x, mirrored when facing left, and spawns 2.5
                // units ahead and 2.5 up at a third of the prefab's size. Damage is the prefab's
                // own hitbox damage times getMult(special), truncated: 100 with a multiplier of
                // 1.25 becomes 125.
                Vector3 toSet = new Vector3(1, 0, 0).normalized * 24;
                if (!getController().getDirection()) {
                    toSet.x *= -1;
                }
                obj.GetComponent<Rigidbody>().velocity = toSet;
                obj.transform.localScale = Vector3.one * .33f;
                obj.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2.5f : -2.5f, 2.5f, 0);
                obj.GetComponentInChildren<HitboxScript>().damage = (int)(obj.GetComponentInChildren<HitboxScript>().damage * getMult(getController().special));
                obj.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
                obj.GetComponentInChildren<HitboxScript>().action = action;
                List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
                hitboxMods.Add(new HitboxSounds("hit7", "block1", false, 1.0f));
                obj.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        /// <summary>
        /// Nothing is tracked after the throw, so there is nothing to undo.
        /// </summary>
        public override void cleanUp() {
            
        }
    }

    /// <summary>
    /// General thrower used by Heart Slash. It reveals a child object named sword and surrounds it
    /// with orange and red sparks until shootTime. Then it hides the sword and fires the given
    /// prefab with the given velocity and offset, both mirrored when facing left.
    /// </summary>
    class ActionGenerateProjectile : ActionModifier {
        List<GameObject> effects;
        List<float> effectTimes;
        GameObject sword, projectile;
        float shootTime;
        bool shot;
        Vector2 velocity, offset;
        string hitSound;

        public ActionGenerateProjectile(GameObject projectile, float shootTime, Vector2 velocity, Vector2 offset, string hitSound) {
            this.projectile = projectile;
            this.shootTime = shootTime;
            this.velocity = velocity;
            this.offset = offset;
            this.hitSound = hitSound;
        }

        /// <summary>
        /// Breadth-first search for an object whose lowercased name equals sword exactly, turning
        /// its MeshRenderer on when found. If none matches, no renderer is switched on here and
        /// sword is left as the last object visited.
        /// </summary>
        public override void onInit() {
            Queue<GameObject> queue = new Queue<GameObject>();
            queue.Enqueue(action.getEntity());
            while (queue.Count > 0) {
                sword = queue.Dequeue();
                if (sword.name.ToLower().Equals("sword")) {
                    sword.GetComponent<MeshRenderer>().enabled = true;
                    break;
                }
                foreach (Transform t in sword.transform) {
                    queue.Enqueue(t.gameObject);
                }
            }
            shot = false;
            effects = new List<GameObject>();
            effectTimes = new List<float>();
        }

        public override bool onUpdate() {
            if (!shot) {
                if (UnityEngine.Random.Range(0, 60f) < 60f) {
                    GameObject obj = GameObject.Instantiate(getController().GetComponent<MizukiSatoController>().effects);
                    obj.transform.localScale = Vector3.one * 0.2f;
                    // Sparks sit within 1 unit of the sword along its own forward, right and up
                    // axes, on the positive side of each axis only.
                    obj.transform.position = sword.transform.position + sword.transform.forward * Random.Range(0, 1f) + sword.transform.right * Random.Range(0, 1f) + sword.transform.up * Random.Range(0, 1f);
                    obj.transform.rotation = Quaternion.identity;
                    obj.GetComponent<CSSEffectScript>().chosenSprite = 11;
                    obj.GetComponent<SpriteRenderer>().color = new Color(1, 0.58f, 0f);
                    if (UnityEngine.Random.Range(0f, 100f) < 50f) {
                        obj.GetComponent<CSSEffectScript>().chosenSprite = 34;
                        obj.GetComponent<SpriteRenderer>().color = new Color(0.8f, 0f, 0f);
                    }
                    effects.Add(obj);
                    effectTimes.Add(0);
                }
                if (action.isPastPercent(shootTime)) {
                    sword.GetComponent<MeshRenderer>().enabled = false;
                    shot = true;
                    GameObject obj = GameObject.Instantiate(projectile);
                    Vector3 toSet = velocity;
                    if (!getController().getDirection()) {
                        toSet.x *= -1;
                    }
                    // The Rigidbody check allows a projectile prefab without physics; in that case
                    // only the facing rotation and the position are set.
                    if (obj.GetComponent<Rigidbody>() != null) {
                        obj.GetComponent<Rigidbody>().velocity = toSet;
                        obj.transform.localScale = Vector3.one;
                    }
                    if (!getController().getDirection()) {
                        obj.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                    }
                    // The offset's x is mirrored with facing while its y is not, so (2,2.5) spawns
                    // the projectile 2 units ahead and 2.5 up on either side.
                    obj.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? offset.x : -offset.x, offset.y, 0);
                    obj.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
                    // Damage is scaled the same way as the fireball: the prefab's damage times
                    // getMult(special), truncated to int.
                    obj.GetComponentInChildren<HitboxScript>().damage = (int)(getMult(getController().special) * obj.GetComponentInChildren<HitboxScript>().damage);
                    obj.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
                    obj.GetComponentInChildren<HitboxScript>().action = action;
                    List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
                    hitboxMods.Add(new HitboxSounds(hitSound, "block1", false, 1.0f));
                    obj.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
                }
            }
            for (int i = 0; i < effects.Count; i++) {
                effectTimes[i] += Time.deltaTime;
                if (effectTimes[i] > 0.1f) {
                    Destroy(effects[i]);
                    effects.RemoveAt(i);
                    effectTimes.RemoveAt(i);
                    i--;
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        /// <summary>
        /// Hides the sword even when the action ends before shootTime.
        /// </summary>
        public override void cleanUp() {
            foreach (GameObject obj in effects) {
                Destroy(obj);
            }
            effects = new List<GameObject>();
            effectTimes = new List<float>();
            if (sword != null) {
                sword.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Steps through four bow meshes as the draw progresses and fires a freezing arrow at
    /// percentToThrow.
    /// </summary>
    class ActionIceArrow : ActionModifier {

        float percentToThrow;
        bool threw;
        GameObject[] bows;

        public ActionIceArrow(float percentToThrow) {
            this.percentToThrow = percentToThrow;
        }

        /// <summary>
        /// Every object whose lowercased name contains bow is sorted by suffix: .001, .002 and .003
        /// go to slots 1 to 3, and a name with none of them goes to slot 0. The search never stops
        /// early, so a later match overwrites an earlier one in the same slot, and a slot with no
        /// match stays null.
        /// </summary>
        public override void onInit() {
            bows = new GameObject[4];
            Queue<GameObject> queue = new Queue<GameObject>();
            queue.Enqueue(action.getEntity());
            while (queue.Count > 0) {
                GameObject current = queue.Dequeue();
                if (current.name.ToLower().Contains("bow")) {
                    if (current.name.Contains(".001")) {
                        bows[1] = current;
                    }
                    else if (current.name.Contains(".002")) {
                        bows[2] = current;
                    }
                    else if (current.name.Contains(".003")) {
                        bows[3] = current;
                    }
                    else {
                        bows[0] = current;
                    }
                }
                foreach (Transform t in current.transform) {
                    queue.Enqueue(t.gameObject);
                }
            }
            threw = false;
        }

        public override bool onUpdate() {
            // With percentToThrow at 0.5, bow 0 shows before 1/6 ≈ 0.167, bow 1 until 1/3 ≈ 0.333
            // and bow 2 until 0.5. At 0.5 bow 3 shows and the arrow fires. Exactly one of the four
            // renderers is enabled at each stage.
            if (!threw) {
                if (action.isPastPercent(percentToThrow)) {
                    bows[0].GetComponent<MeshRenderer>().enabled = false;
                    bows[1].GetComponent<MeshRenderer>().enabled = false;
                    bows[2].GetComponent<MeshRenderer>().enabled = false;
                    bows[3].GetComponent<MeshRenderer>().enabled = true;

                    threw = true;
                    GameObject obj = Instantiate(getController().GetComponent<MizukiSatoController>().iceArrow);
                    // The arrow flies at 20 along x. Facing left both mirrors the velocity and
                    // turns the arrow 180° about y so that it points the way it flies. The
                    // freezing sound is used for both hit and block, and HitboxFreeze sits beside
                    // it in the new modifier list.
                    Vector3 toSet = new Vector3(1, 0, 0).normalized * 20;
                    obj.transform.rotation = Quaternion.identity;
                    if (!getController().getDirection()) {
                        toSet.x *= -1;
                        obj.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                    }
                    obj.GetComponent<Rigidbody>().velocity = toSet;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2.5f : -2.5f, 2.5f, 0);
                    obj.GetComponentInChildren<HitboxScript>().damage = (int)(obj.GetComponentInChildren<HitboxScript>().damage * getMult(getController().special));
                    obj.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
                    obj.GetComponentInChildren<HitboxScript>().action = action;
                    List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
                    hitboxMods.Add(new HitboxSounds("MizukiSato/freezing", "MizukiSato/freezing", false, 1.0f));
                    hitboxMods.Add(new HitboxFreeze());
                    obj.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
                }
                else {
                    if (action.isPastPercent(percentToThrow * 2f / 3f)) {
                        bows[0].GetComponent<MeshRenderer>().enabled = false;
                        bows[1].GetComponent<MeshRenderer>().enabled = false;
                        bows[2].GetComponent<MeshRenderer>().enabled = true;
                        bows[3].GetComponent<MeshRenderer>().enabled = false;
                    }
                    else {
                        if (action.isPastPercent(percentToThrow / 3f)) {
                            bows[0].GetComponent<MeshRenderer>().enabled = false;
                            bows[1].GetComponent<MeshRenderer>().enabled = true;
                            bows[2].GetComponent<MeshRenderer>().enabled = false;
                            bows[3].GetComponent<MeshRenderer>().enabled = false;
                        }
                        else {
                            bows[0].GetComponent<MeshRenderer>().enabled = true;
                            bows[1].GetComponent<MeshRenderer>().enabled = false;
                            bows[2].GetComponent<MeshRenderer>().enabled = false;
                            bows[3].GetComponent<MeshRenderer>().enabled = false;
                        }
                    }
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        /// <summary>
        /// Hides all four bows on the way out, including bow 3, which stays shown after the throw.
        /// </summary>
        public override void cleanUp() {
            bows[0].GetComponent<MeshRenderer>().enabled = false;
            bows[1].GetComponent<MeshRenderer>().enabled = false;
            bows[2].GetComponent<MeshRenderer>().enabled = false;
            bows[3].GetComponent<MeshRenderer>().enabled = false;
            bows = new GameObject[0];
        }
    }

    /// <summary>
    /// Surrounds the fighter with yellow sparks and drops electric bolts in front of it between two
    /// percents; releasing the hold keys cuts the bolt phase short.
    /// </summary>
    public class ActionElectricShock : ActionModifier {
        List<GameObject> effects;
        List<float> effectTimes;
        string key1, key2;
        float start, end;

        public ActionElectricShock(string key1, string key2, float attackStart, float attackEnd) {
            this.key1 = key1;
            this.key2 = key2;
            this.start = attackStart;
            this.end = attackEnd;
        }

        public override void onInit() {
            effects = new List<GameObject>();
            effectTimes = new List<float>();
        }

        public override bool onUpdate() {
            // Sparks appear until the end percent, whether or not bolts are spawning.
            if (UnityEngine.Random.Range(0, 60f) < 60f && !action.isPastPercent(end)) {
                GameObject obj = GameObject.Instantiate(getController().GetComponent<MizukiSatoController>().effects);
                obj.transform.localScale = Vector3.one * 0.2f;
                obj.transform.position = action.getEntity().transform.position + action.getEntity().transform.forward * Random.Range(-2f, 2f) + action.getEntity().transform.right * Random.Range(-2f, 2f) + Vector3.up * Random.Range(0, 3f);
                obj.transform.rotation = Quaternion.identity;
                obj.GetComponent<CSSEffectScript>().chosenSprite = 20;
                obj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 0);
                effects.Add(obj);
                effectTimes.Add(0);
            }

            // Between start and end, each frame has about a 50% chance (below 30 out of 60) to
            // drop an electric prefab 2 to 12 units in front at height 2.5, with damage scaled by
            // getMult(special). The release check runs only on frames that spawned a bolt. When
            // MedKick and HeavyPunch both read zero, the action jumps to end+0.01, so
            // !isPastPercent(end) fails and both spawners stop.
            if (action.isPastPercent(start) && !action.isPastPercent(end) && UnityEngine.Random.Range(0, 60f) < 30f) {
                GameObject obj = Instantiate(getController().GetComponent<MizukiSatoController>().electric);
                obj.transform.position = action.getEntity().transform.position + new Vector3((getController().getDirection() ? 1f : -1f) * Random.Range(2f, 12f), 2.5f, 0);
                obj.GetComponentInChildren<HitboxScript>().damage = (int)(obj.GetComponentInChildren<HitboxScript>().damage * getMult(getController().special));
                obj.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
                obj.GetComponentInChildren<HitboxScript>().action = action;
                List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
                hitboxMods.Add(new HitboxSounds("hit4", "block1", false, 1.0f));
                obj.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);

                if (getAxis(key1 + getController().getSuffix()) == 0 && getAxis(key2 + getController().getSuffix()) == 0) {
                    action.forceSetPercent(end + 0.01f);
                }
            }

            for (int i = 0; i < effects.Count; i++) {
                effectTimes[i] += Time.deltaTime;
                if (effectTimes[i] > 0.1f) {
                    Destroy(effects[i]);
                    effects.RemoveAt(i);
                    effectTimes.RemoveAt(i);
                    i--;
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        public override void cleanUp() {
            foreach (GameObject obj in effects) {
                Destroy(obj);
            }
            effects = new List<GameObject>();
            effectTimes = new List<float>();
        }
    }

    /// <summary>
    /// Creates the watermelon in onInit, holds it between the hands, then drops it at
    /// percentToThrow.
    /// </summary>
    class ActionThrowWatermelon : ActionModifier {

        float percentToThrow;
        bool threw;
        GameObject leftHand, rightHand;
        GameObject myMelon;

        public ActionThrowWatermelon(float percentToThrow) {
            this.percentToThrow = percentToThrow;
        }

        /// <summary>
        /// Visits the whole hierarchy without stopping, so leftHand and rightHand are the last
        /// matches found; a name containing both strings counts only as lefthand.
        /// </summary>
        public override void onInit() {
            Queue<GameObject> queue = new Queue<GameObject>();
            queue.Enqueue(action.getEntity());
            while (queue.Count > 0) {
                GameObject current = queue.Dequeue();
                if (current.name.ToLower().Contains("lefthand")) {
                    leftHand = current;
                }
                else if (current.name.ToLower().Contains("righthand")) {
                    rightHand = current;
                }
                foreach (Transform t in current.transform) {
                    queue.Enqueue(t.gameObject);
                }
            }
            threw = false;

            // The melon exists from the start of the action, and its hitbox damage, owner and
            // action are set now rather than at the throw.
            myMelon = Instantiate(getController().GetComponent<MizukiSatoController>().watermelon);
            myMelon.transform.rotation = Quaternion.identity;
            myMelon.transform.position = (leftHand.transform.position + rightHand.transform.position) / 2;
            myMelon.GetComponentInChildren<HitboxScript>().damage = (int)(myMelon.GetComponentInChildren<HitboxScript>().damage * getMult(getController().special));
            myMelon.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
            myMelon.GetComponentInChildren<HitboxScript>().action = action;
            List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
            hitboxMods.Add(new HitboxSounds("hit13", "block1", false, 1.0f));
            myMelon.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
        }

        public override bool onUpdate() {
            if (!threw) {
                // Until the throw, the melon is moved to the midpoint of the two hands each frame.
                // At percentToThrow it gets a straight-down velocity of 20 and gravity, so where
                // it is at that moment decides where it lands.
                myMelon.transform.position = (leftHand.transform.position + rightHand.transform.position) / 2;
                if (action.isPastPercent(percentToThrow)) {
                    threw = true;
                    myMelon.GetComponent<Rigidbody>().velocity = new Vector3(0, -20, 0);
                    myMelon.GetComponent<Rigidbody>().useGravity = true;
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        /// <summary>
        /// If the action ends before the throw, the melon is dropped the same way instead of being
        /// left at its last hand position.
        /// </summary>
        public override void cleanUp() {
            if (!threw) {
                myMelon.GetComponent<Rigidbody>().velocity = new Vector3(0, -20, 0);
                myMelon.GetComponent<Rigidbody>().useGravity = true;
            }
        }
    }

    /// <summary>
    /// For the whole action the fighter is intangible and every visible renderer in its hierarchy
    /// is hidden behind a cloud of white and grey puffs; cleanUp undoes both.
    /// </summary>
    public class ActionCloudDodge : ActionModifier {
        List<GameObject> effects;
        List<float> effectTimes;
        List<GameObject> disappeared;

        public ActionCloudDodge() {
        }

        public override void onInit() {
            effects = new List<GameObject>();
            effectTimes = new List<float>();
            getController().setIntangible(true);
            disappeared = new List<GameObject>();
            Queue<GameObject> queue = new Queue<GameObject>();
            queue.Enqueue(action.getEntity());
            while (queue.Count > 0) {
                GameObject current = queue.Dequeue();
                // Only renderers that were enabled are switched off and recorded. cleanUp turns
                // back on exactly those, leaving already-hidden parts such as the sword or bows
                // toggled by other modifiers hidden.
                if (current.GetComponent<MeshRenderer>() != null && current.GetComponent<MeshRenderer>().enabled) {
                    current.GetComponent<MeshRenderer>().enabled = false;
                    disappeared.Add(current);
                }
                else if (current.GetComponent<SkinnedMeshRenderer>() != null && current.GetComponent<SkinnedMeshRenderer>().enabled) {
                    current.GetComponent<SkinnedMeshRenderer>().enabled = false;
                    disappeared.Add(current);
                }
                foreach (Transform t in current.transform) {
                    queue.Enqueue(t.gameObject);
                }
            }
        }

        public override bool onUpdate() {
            // Random.Range with int bounds excludes 10, so j starts anywhere from 0 to 9 and the
            // loop makes 1 to 10 puff attempts a frame.
            for (int j = UnityEngine.Random.Range(0, 10); j < 10; j++) {
                if (UnityEngine.Random.Range(0, 60f) < 60f) {
                    GameObject obj = GameObject.Instantiate(getController().GetComponent<MizukiSatoController>().effects);
                    obj.transform.localScale = Vector3.one * 0.2f;
                    obj.transform.position = action.getEntity().transform.position + action.getEntity().transform.forward * Random.Range(-2f, 2f) + action.getEntity().transform.right * Random.Range(-2f, 2f) + Vector3.up * Random.Range(0, 3f);
                    obj.transform.rotation = Quaternion.identity;
                    obj.GetComponent<CSSEffectScript>().chosenSprite = 20;
                    if (UnityEngine.Random.Range(0f, 100f) < 50f) {
                        obj.GetComponent<CSSEffectScript>().chosenSprite = 19;
                    }
                    // Puffs use sprite 20 or, half the time, 19, with a grey level between 0.5 and
                    // 1.
                    float brightness = Random.Range(0.5f, 1f);
                    obj.GetComponent<SpriteRenderer>().color = new Color(brightness, brightness, brightness);
                    effects.Add(obj);
                    effectTimes.Add(0);
                }
            }

            for (int i = 0; i < effects.Count; i++) {
                effectTimes[i] += Time.deltaTime;
                if (effectTimes[i] > 0.1f) {
                    Destroy(effects[i]);
                    effects.RemoveAt(i);
                    effectTimes.RemoveAt(i);
                    i--;
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        public override void cleanUp() {
            foreach (GameObject obj in effects) {
                Destroy(obj);
            }
            effects = new List<GameObject>();
            effectTimes = new List<float>();
            getController().setIntangible(false);
            // Each recorded object gets back whichever renderer type it has. An object holding
            // both types gets only its MeshRenderer back, which matches onInit switching off only
            // the first enabled one.
            foreach (GameObject g in disappeared) {
                if (g.GetComponent<MeshRenderer>() != null) {
                    g.GetComponent<MeshRenderer>().enabled = true;
                }
                else if (g.GetComponent<SkinnedMeshRenderer>() != null) {
                    g.GetComponent<SkinnedMeshRenderer>().enabled = true;
                }
            }
            disappeared = new List<GameObject>();
        }
    }

    /// <summary>
    /// Runs Max Power Rush. It stops the dash on contact, decides once whether the opening hitbox
    /// connected, and if it did, holds both fighters together while the rest of the hits play.
    /// </summary>
    class ActionMaxPowerRush : ActionModifier {

        float percentToThrow;
        bool threw;

        public ActionMaxPowerRush(float percentToThrow) {
            this.percentToThrow = percentToThrow;
        }

        /// <summary>
        /// Clears any rush flag left from an earlier use before this use's opening hitbox can set
        /// it, then calls drainUlt(1).
        /// </summary>
        public override void onInit() {
            getController().GetComponent<MizukiSatoController>().endRush();
            getController().drainUlt(1);
            threw = false;
        }

        public override bool onUpdate() {
            // Before 0.13, coming within 3 units of the chosen player jumps the action to 4.1f/30
            // ≈ 0.137 and stops the dash; that percent is past 0.13, so the check does not fire
            // again. The chosen player is player1, or player2 when playerNum is true.
            if (!action.isPastPercent(0.13f)) {
                GameObject other = CameraController.currentCam.player1;
                if (getController().playerNum) {
                    other = CameraController.currentCam.player2;
                }
                if (Vector3.Distance(action.getEntity().transform.position, other.transform.position) < 3) {
                    action.forceSetPercent(4.1f / 30);
                    action.getEntity().GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
            }
            // The rush is decided once: either the opening hitbox has set the flag, or 0.3165
            // passes without it. On a miss onUpdate returns true at once instead of reaching the
            // lock below. On a connect, threw stays true and the lock runs on every later frame.
            if (!threw) {
                if (action.isPastPercent(percentToThrow) || getController().GetComponent<MizukiSatoController>().getRushing()) {
                    threw = true;
                    action.getEntity().GetComponent<Rigidbody>().velocity = Vector3.zero;
                    if (!getController().GetComponent<MizukiSatoController>().getRushing()) {
                        return true;
                    }
                }
            }
            // While the rush runs, the fighter is held still and camera 3 is requested each frame.
            // If the opponent moves slower than 1 unit per second, both are snapped 1 unit either
            // side of their midpoint, keeping the fighter on the side it faces from. Example:
            // fighter at x=0 facing right and opponent at x=4 give a center of 2, so the fighter
            // goes to 1 and the opponent to 3.
            if (threw) {
                action.getEntity().GetComponent<Rigidbody>().velocity = Vector3.zero;
                CameraController.swapCameras(3, 0.1f);
                GameObject other = CameraController.currentCam.getPlayer(!getController().playerNum);
                if (other.GetComponent<Rigidbody>().velocity.magnitude < 1) {
                    Vector3 center = (action.getEntity().transform.position + other.transform.position) / 2;
                    Vector3 left = center + new Vector3(-1, 0, 0);
                    Vector3 right = center + new Vector3(1, 0, 0);
                    if (getController().getDirection()) {
                        action.getEntity().transform.position = left;
                        other.transform.position = right;
                    }
                    else {
                        action.getEntity().transform.position = right;
                        other.transform.position = left;
                    }
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        public override void cleanUp() {
        }
    }

    /// <summary>
    /// A clean hit and a blocked hit both start the rush and stop the attacker's dash; projectile
    /// contact does nothing.
    /// </summary>
    class HitboxMaxPowerStart : HitboxModifier {
        public HitboxMaxPowerStart() {
        }

        public override void onInit() {
        }

        public override void onUpdate() {
        }

        public override void onHit(GameObject other) {
            hitbox.action.getEntity().GetComponent<MizukiSatoController>().startRush();
            hitbox.action.getEntity().GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        public override void onHitBlock(GameObject other) {
            hitbox.action.getEntity().GetComponent<MizukiSatoController>().startRush();
            hitbox.action.getEntity().GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        public override void onHitProjectile(GameObject other) {
        }

        public override void cleanUp() {
        }
    }

    /// <summary>
    /// On a hit, the struck fighter is put into its own Ultimate1 or Ultimate1Air action, chosen by
    /// getIsOnGround, with moveName set by hand. The attacker then opens the counter window against
    /// it. A blocked hit does nothing. other must carry a BattleController, since controller is
    /// used without a null check.
    /// </summary>
    class HitboxImRubberStart : HitboxModifier {
        public HitboxImRubberStart() {
        }

        public override void onInit() {
        }

        public override void onUpdate() {
        }

        public override void onHit(GameObject other) {
            BattleController controller = other.GetComponent<BattleController>();
            if (controller.getIsOnGround()) {
                controller.setCurrentAction(controller.getActionMap()["Ultimate1"]);
                controller.getCurrentAction().moveName = "Ultimate1";
            }
            else {
                controller.setCurrentAction(controller.getActionMap()["Ultimate1Air"]);
                controller.getCurrentAction().moveName = "Ultimate1Air";
            }
            hitbox.action.getEntity().GetComponent<MizukiSatoController>().startImRubber(controller);
        }

        public override void onHitBlock(GameObject other) {
        }

        public override void onHitProjectile(GameObject other) {
        }

        public override void cleanUp() {
        }
    }

    /// <summary>
    /// Keeps the fighter invincible for the whole counter action, until cleanUp. Before 0.25 the
    /// camera index is 1 when playerNum is true and 2 otherwise, and after 0.25 the two are
    /// swapped; the request is repeated every frame with 0.1.
    /// </summary>
    class ActionImRubberEnd : ActionModifier {
        public ActionImRubberEnd() {
        }

        public override void onInit() {
            getController().setInvincible(true);
        }

        public override bool onUpdate() {
            if (!action.isPastPercent(0.25f)) {
                CameraController.swapCameras(getController().playerNum ? 1 : 2, 0.1f);
            }
            else {
                CameraController.swapCameras(getController().playerNum ? 2 : 1, 0.1f);
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        public override void cleanUp() {
            getController().setInvincible(false);
        }
    }

    /// <summary>
    /// Unparents the hitbox at init so it stops following the left hand. Each frame it is placed on
    /// the other player's position, so the counter lands wherever the opponent is.
    /// </summary>
    class HitboxImRubberEnd : HitboxModifier {
        public HitboxImRubberEnd() {
        }

        public override void onInit() {
            hitbox.transform.parent = null;
        }

        public override void onUpdate() {
            GameObject other = CameraController.currentCam.getPlayer(!hitbox.action.getEntity().GetComponent<BattleController>().playerNum);
            hitbox.transform.position = other.transform.position;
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

    /// <summary>
    /// Charges a spinning two-layer burst on the right hand, then at 0.625 fires the knockoffCannon
    /// laser in the held direction. The burst stays at the muzzle until the laser is gone.
    /// </summary>
    class ActionKnockoffCannon : ActionModifier {
        GameObject effectBurstOuter, effectBurstInner, myBone, laser;
        bool spawned;
        Vector3 direction;
        float total;
        List<GameObject> effects;
        List<float> effectTimes;

        public ActionKnockoffCannon() {
        }

        /// <summary>
        /// drainUlt(3) and a camera request with 0.5 happen at the start, before any charging.
        /// </summary>
        public override void onInit() {
            getController().drainUlt(3);
            CameraController.swapCameras(getController().playerNum ? 1 : 2, 0.5f);
            effects = new List<GameObject>();
            effectTimes = new List<float>();
            GameObject prefab = getController().GetComponent<MizukiSatoController>().effects;
            effectBurstOuter = Instantiate(prefab);
            effectBurstInner = Instantiate(prefab);
            Queue<GameObject> queue = new Queue<GameObject>();
            queue.Enqueue(action.getEntity());
            // Same right-hand search as ActionThrowPlasmaBall, with the same fall-back to the last
            // object visited.
            while (queue.Count > 0) {
                myBone = queue.Dequeue();
                if (myBone.name.ToLower().Contains("righthand")) {
                    break;
                }
                foreach (Transform t in myBone.transform) {
                    queue.Enqueue(t.gameObject);
                }
            }
            if (myBone != null) {
                effectBurstOuter.transform.parent = myBone.transform;
                effectBurstInner.transform.parent = myBone.transform;
            }

            effectBurstOuter.transform.localPosition = new Vector3(0, 0.005f, -0.005f);
            effectBurstInner.transform.localPosition = new Vector3(0, 0.005f, -0.005f);
            effectBurstOuter.transform.localScale = Vector3.one * 0.0001f;
            effectBurstInner.transform.localScale = Vector3.one * 0.6f * 0.0001f;
            effectBurstOuter.transform.rotation = Quaternion.identity;
            effectBurstInner.transform.rotation = Quaternion.identity;

            effectBurstOuter.GetComponent<CSSEffectScript>().chosenSprite = 1;
            effectBurstInner.GetComponent<CSSEffectScript>().chosenSprite = 0;
            effectBurstOuter.GetComponent<SpriteRenderer>().color = new Color(.5f, 0, .6f);
            effectBurstInner.GetComponent<SpriteRenderer>().color = Color.white;
            spawned = false;
            direction = new Vector3(1, 0, 0);
            if (!getController().getDirection()) {
                direction = new Vector3(-1, 0, 0);
            }
            total = 0;
            laser = null;
        }
        
        public override bool onUpdate() {
            if (effectBurstOuter != null) {
                // total is in degrees and grows by 6 per frame only during the charge. The burst
                // turns 180° over 30 frames and keeps its last angle once the laser spawns.
                effectBurstOuter.transform.rotation = Quaternion.Euler(0f, 0f, total);
                effectBurstInner.transform.rotation = Quaternion.Euler(0f, 0f, total);
            }
            
            if (!spawned) {
                // Scale grows 20% a frame from 0.0001 per axis. The cap compares the vector's
                // length, √3 times the per-axis value, against 0.015; that is first passed after
                // about 25 frames, and then each axis is set to 0.015. The new length, about
                // 0.026, is still above 0.015, so the cap reapplies every frame after and holds
                // the size.
                effectBurstOuter.transform.localScale *= 1.2f;
                effectBurstInner.transform.localScale *= 1.2f;

                if (effectBurstOuter.transform.localScale.magnitude > 0.015f) {
                    effectBurstOuter.transform.localScale = Vector3.one * 0.015f;
                    effectBurstInner.transform.localScale = Vector3.one * 0.015f * 0.6f;
                }

                // From 25f/75f ≈ 0.333 the burst sinks 0.02 world units per frame until the laser
                // spawns.
                if (action.isPastPercent(25f/75f)) {
                    effectBurstOuter.transform.position = effectBurstOuter.transform.position + Vector3.down * 0.02f;
                    effectBurstInner.transform.position = effectBurstInner.transform.position + Vector3.down * 0.02f;
                }

                float rotateSpeed = 6f;
                total += rotateSpeed;

                if (action.isPastPercent(0.625f)) {
                    spawned = true;
                    effectBurstOuter.transform.parent = null;
                    effectBurstInner.transform.parent = null;
                    // Aim is read from the stick at this moment. A horizontal input pointing
                    // behind the fighter is zeroed, and with no input at all the facing direction
                    // set in onInit is kept. The angle is measured from +x and negated for a
                    // downward aim: (1,1) gives 45°, (0,-1) gives -90°, and facing left with no
                    // input gives 180°.
                    float horiz = getController().getHorizontal();
                    float vert = getController().getVertical();
                    if (getController().getDirection() && horiz < 0) {
                        horiz = 0;
                    }
                    if (!getController().getDirection() && horiz > 0) {
                        horiz = 0;
                    }
                    if (horiz != 0 || vert != 0) {
                        direction = new Vector3(horiz, vert, 0);
                    }
                    // The burst is unparented and moved to the muzzle, 2.5 ahead, 2.5 up and 0.5
                    // toward negative z.
                    effectBurstOuter.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2.5f : -2.5f, 2.5f, -0.5f);
                    effectBurstInner.transform.position = effectBurstOuter.transform.position;

                    GameObject prefab = getController().GetComponent<MizukiSatoController>().knockoffCannon;
                    laser = Instantiate(prefab);
                    float angle = Vector3.Angle(new Vector3(1, 0, 0), direction);
                    if (direction.y < 0) {
                        angle *= -1;
                    }
                    laser.transform.rotation = Quaternion.Euler(0f, 0f, angle);
                    laser.transform.position = action.getEntity().transform.position + new Vector3(getController().getDirection() ? 2.5f : -2.5f, 2.5f, 0);
                    // With no parent, localPosition is the world position, so this moves the laser
                    // 1 unit along its rotated x axis, the aim direction.
                    laser.transform.localPosition = laser.transform.localPosition + laser.transform.right;
                    laser.GetComponent<ProjectileScript>().playerNum = getController().playerNum;
                    // Unlike the specials, the laser's damage is scaled by getMult(ultDamage).
                    laser.GetComponentInChildren<HitboxScript>().damage = (int)(getMult(getController().ultDamage) * laser.GetComponentInChildren<HitboxScript>().damage);
                    laser.GetComponentInChildren<HitboxScript>().playerNum = getController().playerNum;
                    laser.GetComponentInChildren<HitboxScript>().action = action;
                    List<HitboxModifier> hitboxMods = new List<HitboxModifier>();
                    hitboxMods.Add(new HitboxSounds("hit14", "block1", false, 1.0f));
                    laser.GetComponentInChildren<HitboxScript>().setModifiers(hitboxMods);
                }

                else if (UnityEngine.Random.Range(0, 60f) < 60f) {
                    GameObject obj = GameObject.Instantiate(getController().GetComponent<MizukiSatoController>().effects);
                    obj.transform.localScale = Vector3.one * 0.2f;
                    obj.transform.position = action.getEntity().transform.position + action.getEntity().transform.forward * Random.Range(-2f, 2f) + action.getEntity().transform.right * Random.Range(-2f, 2f) + Vector3.up * Random.Range(0, 3f);
                    obj.transform.rotation = Quaternion.identity;
                    obj.GetComponent<CSSEffectScript>().chosenSprite = 20;
                    obj.GetComponent<SpriteRenderer>().color = new Color(1, 1, 0);
                    effects.Add(obj);
                    effectTimes.Add(0);
                }
            }
            // laser compares equal to null once the laser object has been destroyed, and only then
            // are the bursts removed. Before the spawn, laser is also null but spawned is still
            // false.
            if (spawned && laser == null) {
                Destroy(effectBurstOuter);
                Destroy(effectBurstInner);
            }
            // Sparks expire after 0.1 s with the same back-stepping removal used by the other
            // modifiers.
            for (int i = 0; i < effects.Count; i++) {
                effectTimes[i] += Time.deltaTime;
                if (effectTimes[i] > 0.1f) {
                    Destroy(effects[i]);
                    effects.RemoveAt(i);
                    effectTimes.RemoveAt(i);
                    i--;
                }
            }
            return false;
        }

        public override bool shouldFinish() {
            return true;
        }

        /// <summary>
        /// Destroys the bursts and any live sparks whether or not the laser fired.
        /// </summary>
        public override void cleanUp() {
            Destroy(effectBurstOuter);
            Destroy(effectBurstInner);
            myBone = null;
            foreach (GameObject obj in effects) {
                Destroy(obj);
            }
            effects = new List<GameObject>();
            effectTimes = new List<float>();
        }
    }
}
