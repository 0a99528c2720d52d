/*
 * Drives one character move through its Animator clip in three sections (start lag, main and end
 * lag), split at startLagPercent and endLagPercent of normalized clip time, and sets the animator
 * speed so that each section lasts its configured time. The owner calls onInit when the move
 * starts, onUpdate and onLateUpdate each frame, and cleanUp when it stops. onLateUpdate advances
 * the section, while onUpdate spawns and removes hitbox cubes and decides when to call
 * BattleController.endAction. Attached ActionModifier objects run at each of these stages and can
 * end the move early or hold it open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Action {
    

    private GameObject entity;
    private Animator anim;
    private string actionName;
    /// <summary>
    /// Normalized clip time where the start lag ends and the main section begins; endLagPercent
    /// marks where the main section ends and the end lag begins.
    /// </summary>
    private float startLagPercent;
    private float endLagPercent;
    /// <summary>
    /// Target durations in seconds of the three sections, after the constructor has scaled them.
    /// </summary>
    private float timeStart;
    private float timeMain;
    private float timeEnd;
    private List<ActionModifier> modifiers;
    private List<Hitbox> hitboxes;
    /// <summary>
    /// Live hitbox components spawned by onUpdate; each is destroyed once the clip passes its
    /// mapped endPercent.
    /// </summary>
    private List<HitboxScript> realHitboxes;
    private List<GameObject> hitObjs;
    /// <summary>
    /// Current section: 0 start lag, 1 main, 2 end lag. onLateUpdate advances it, and onInit,
    /// forceSetPercent or a held-open end resets it.
    /// </summary>
    private int section;
    /// <summary>
    /// Static, so it applies to every Action; when false, spawned hitbox cubes lose their
    /// MeshRenderer and stay invisible.
    /// </summary>
    private static bool renderHitboxes = false;
    public string moveName;

    /// <summary>
    /// Length in seconds of the clip whose name matches actionName; setSpeed needs it to turn a
    /// section's share of the clip into a speed.
    /// </summary>
    private float clipLength;

    public bool canPhysicalClash;

    public Action(GameObject entity, string actionName, float startLagPercent, float endLagPercent, float timeStart, float timeMain, float timeEnd)
    {
        this.entity = entity;
        this.anim = this.entity.GetComponent<BattleController>().getAnim();
        this.actionName = actionName;
        this.startLagPercent = startLagPercent;
        this.endLagPercent = endLagPercent;
        // The given durations are scaled here: start and end times are halved and main time is cut
        // to three quarters, so a timeStart of 2 becomes 1 second.
        this.timeStart = timeStart * 0.5f;
        this.timeMain = timeMain * 0.75f;
        this.timeEnd = timeEnd * 0.5f;
        this.modifiers = new List<ActionModifier>();
        this.hitboxes = new List<Hitbox>();
        this.realHitboxes = new List<HitboxScript>();
        this.moveName = string.Empty;

        RuntimeAnimatorController ac = anim.runtimeAnimatorController;
        // Case-insensitive search for the clip; the message is logged only after the last clip
        // also fails to match, and clipLength then stays 0.
        for (int i = 0; i < ac.animationClips.Length; i++) {
            if (ac.animationClips[i].name.ToLower().Equals(actionName.ToLower())) {
                clipLength = ac.animationClips[i].length;
                break;
            } else {
                if (i == ac.animationClips.Length - 1) {
                    Debug.Log("Couldn't Find Clip: " + actionName);
                }
            }
        }
    }

    /// <summary>
    /// Treats the whole clip as the main section: start lag 0, end lag 1, and only a main duration,
    /// which the main constructor scales by 0.75.
    /// </summary>
    public Action(GameObject entity, string actionName, float timeScale) :
        this(entity, actionName, 0, 1, 0, timeScale, 0) {

    }

    public string getActionName() {
        return actionName;
    }

    public int getSection() {
        return section;
    }

    public GameObject getEntity()
    {
        return entity;
    }

    public List<Hitbox> getHitboxes() {
        return hitboxes;
    }

    /// <summary>
    /// Matches the exact runtime type only, so a subclass of m does not count.
    /// </summary>
    public bool containsModifier(System.Type m) {
        foreach (ActionModifier am in modifiers) {
            if (am.GetType().Equals(m)) {
                return true;
            }
        }
        return false;
    }

    public bool isPastPercent(float percent) {
        // During a crossfade the incoming state is read, so timing follows this move's clip rather
        // than the clip being faded out. normalizedTime can exceed 1, so a percent of 1 means one
        // full play of the clip.
        if (anim.IsInTransition(0)) {
            return anim.GetNextAnimatorStateInfo(0).normalizedTime > percent;
        } else {
            return anim.GetCurrentAnimatorStateInfo(0).normalizedTime > percent;
        }
    }

    public bool isCorrectAnim() {
        // True while this clip is either the current state or the state being faded into.
        return anim.GetCurrentAnimatorStateInfo(0).IsName(actionName) || anim.GetNextAnimatorStateInfo(0).IsName(actionName);
    }

    public float getTotalTime() {
        return timeStart + timeMain + timeEnd;
    }

    /// <summary>
    /// Returns normalized clip time, not seconds, and uses the incoming state during a transition,
    /// as isPastPercent does.
    /// </summary>
    public float getCurrentTime() {
        if (anim.IsInTransition(0)) {
            return anim.GetNextAnimatorStateInfo(0).normalizedTime;
        } else {
            return anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
        }
    }

    /// <summary>
    /// Sets the speed so the given share of the clip plays in sectionTime seconds: a 2 second clip
    /// with a 0.25 share gives 0.5 seconds of clip, and with sectionTime 1 the speed is 0.5. A zero
    /// share or zero time falls back to speed 1 instead of dividing.
    /// </summary>
    private void setSpeed(float sectionPercent, float sectionTime) {
        if (sectionPercent == 0 || sectionTime == 0) {
            anim.speed = 1;
        } else {
            float sectionClipTime = clipLength * sectionPercent;
            anim.speed = sectionClipTime / sectionTime;
        }
    }

    public bool canOverride() {
        // True only in the end section, once past the point a third of the way from endLagPercent
        // to the clip's end: an endLagPercent of 0.7 gives (0.7 + 0.7 + 1) / 3 = 0.8.
        return section == 2 && isPastPercent((endLagPercent + endLagPercent + 1) / 3.0f);
    }

    /// <summary>
    /// Stores the back-reference the modifier uses to reach this Action, and returns this so calls
    /// can be chained.
    /// </summary>
    public Action addModifier(ActionModifier m) {
        modifiers.Add(m);
        m.setCharacterAction(this);
        return this;
    }

    public Action addHitbox(Hitbox m) {
        hitboxes.Add(m);
        m.setCharacterAction(this);
        return this;
    }

    /// <summary>
    /// Jumps to a clip position and picks the section that holds it; a percent exactly on a
    /// boundary counts as the earlier section, so 0.6 with endLagPercent 0.6 lands in the main
    /// section.
    /// </summary>
    public void forceSetPercent(float percent) {
        float p = percent;
        anim.Play(actionName,-1, p);
        if (p > endLagPercent) {
            setSpeed(1 - endLagPercent, timeEnd);
            section = 2;
        } else if (p > startLagPercent) {
            setSpeed(endLagPercent - startLagPercent, timeMain);
            section = 1;
        } else {
            setSpeed(startLagPercent, timeStart);
            section = 0;
        }
    }

    public void onInit() {
      
        // Starts the clip with a 0.1 second crossfade; because isPastPercent reads the incoming
        // state, section checks still work during the fade.
        anim.CrossFade(this.actionName, 0.1f);
        
        foreach (ActionModifier m in modifiers) {
            m.onInit();
        }
        setSpeed(startLagPercent, timeStart);
        section = 0;
        // Clearing wasActivated lets each hitbox spawn once more in this run.
        foreach (Hitbox h in hitboxes) {
            h.wasActivated = false;
        }
    }

    public float getSpeed() {
        return anim.speed;
    }

    public void onUpdate() {
        //Re-initialize the animator if it's at the wrong point
        if (!isCorrectAnim()) {
            // If another state has taken over, the clip is restarted and section timing returns to
            // the start lag; hitboxes already marked as activated are not spawned again.
            this.anim.CrossFade(this.actionName, 0.1f);
            
            setSpeed(startLagPercent, timeStart);
            section = 0;
        }

        //See if any modifiers want to end the move early.
        bool shouldSkipEnd = false;
        // Every modifier's onUpdate runs each frame with no early exit, so a modifier after one
        // that asks to end still gets its update.
        foreach (ActionModifier m in modifiers) {
            if (m.onUpdate()) {
                shouldSkipEnd = true;
            }
        }

        //See if real hitboxes need to be destroyed.
        List<HitboxScript> destoryList = new List<HitboxScript>();
        // Hitbox percents are relative to the main section and are mapped onto clip time as
        // startLagPercent + p * (endLagPercent - startLagPercent); with lags of 0.2 and 0.6, an
        // endPercent of 0.5 becomes clip time 0.4.
        foreach (HitboxScript hs in realHitboxes) {
            if (isPastPercent(hs.endPercent * (endLagPercent - startLagPercent) + startLagPercent)) {
                destoryList.Add(hs);
            }
        }
        // Removal happens in a second loop because changing realHitboxes inside its own foreach
        // would throw. The null check uses Unity's comparison, which also treats an already
        // destroyed hitbox as null.
        foreach (HitboxScript hs in destoryList) {
            realHitboxes.Remove(hs);
            if (hs != null) {
                Object.Destroy(hs.gameObject);
            }
            
        }

        //See if any hitboxes need to be initialized.
        foreach (Hitbox hb in hitboxes) {
            if (!hb.wasActivated) {
                // Each hitbox spawns once per run, on the first update after the clip passes its
                // mapped start percent.
                if (isPastPercent(hb.startPercent * (endLagPercent - startLagPercent) + startLagPercent)) {
                    hb.wasActivated = true;
                    //Initialize
                    GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);

                    g.layer = LayerMask.NameToLayer("Hitboxes");

                    //First find the proper bone
                    Queue q = new Queue();
                    // Breadth-first search from the entity for the first object whose name
                    // contains boneName, ignoring case; the search stops at the first match, so a
                    // shallower partial match wins over a deeper exact one.
                    q.Enqueue(entity);
                    GameObject b = null;
                    while (q.Count > 0) {
                        b = (GameObject)q.Dequeue();
                        if (b.name.ToLower().Contains(hb.boneName.ToLower())) {
                            break;
                        } else {
                            foreach (Transform t in b.transform) {
                                q.Enqueue(t.gameObject);
                            }
                        }
                    }

                    //Now set the parent to this bone.
                    g.transform.parent = b.transform;
                    g.transform.localRotation = Quaternion.identity;
                    // Displacement and size are local to the bone, so the box moves and scales
                    // with it.
                    g.transform.localPosition = hb.hitboxDisplacement;
                    g.transform.localScale = hb.hitboxSize;

                    HitboxScript hitboxScript = g.AddComponent<HitboxScript>();
                    hitboxScript.damage = hb.damage;
                    hitboxScript.knockbackX = hb.knockbackX;
                    hitboxScript.knockbackY = hb.knockbackY;
                    // Stun time is multiplied by the factor BattleController.getMult returns for
                    // the entity's combo value at the moment the box spawns.
                    hitboxScript.stunTime = hb.stunTime * BattleController.getMult(entity.GetComponent<BattleController>().combo);
                    hitboxScript.endPercent = hb.endPercent;
                    hitboxScript.ignoresBlock = hb.ignoresBlock;
                    hitboxScript.meltsIce = hb.meltsIce;
                    hitboxScript.setModifiers(hb.getModifiers());
                    hitboxScript.playerNum = entity.GetComponent<BattleController>().playerNum;
                    hitboxScript.action = this;
                    realHitboxes.Add(hitboxScript);
                    // A trigger collider reports overlaps without pushing anything, and the
                    // kinematic Rigidbody lets trigger events fire while the box moves only with
                    // its bone.
                    g.AddComponent<BoxCollider>().isTrigger = true;
                    g.AddComponent<Rigidbody>().isKinematic = true;
                    //Remove the renderer
                    if (!renderHitboxes) {
                        Object.Destroy(g.GetComponent<MeshRenderer>());
                    }

                }
            }
        }

        //See if it needs to end
        if (shouldSkipEnd || (section == 2 && isPastPercent(1))) {
            // The move ends when a modifier asked to end early or the end section has played the
            // whole clip, and only if every modifier's shouldFinish agrees.
            bool canEnd = true;
            foreach (ActionModifier m in modifiers) {
                if (!m.shouldFinish()) {
                    canEnd = false;
                }
            }
            if (canEnd) {
                entity.GetComponent<BattleController>().endAction();
            } else {
                // If any modifier holds the move open, section timing restarts from the start lag
                // while the clip keeps its position; once the clip is past startLagPercent, the
                // next onLateUpdate replays from that point into the main section.
                setSpeed(startLagPercent, timeStart);
                section = 0;

                //See if real hitboxes need to be destroyed.
                destoryList = new List<HitboxScript>();
                foreach (HitboxScript hs in realHitboxes) {
                    if (isPastPercent(hs.endPercent * (endLagPercent - startLagPercent) + startLagPercent)) {
                        destoryList.Add(hs);
                    }
                }
                foreach (HitboxScript hs in destoryList) {
                    realHitboxes.Remove(hs);
                    if (hs != null) {
                        Object.Destroy(hs.gameObject);
                    }   
                }
            }

        }
    }

    /// <summary>
    /// Section 1 is checked before section 0, so each call advances at most one section. Each
    /// advance snaps the clip to the boundary with Play and sets the next section's speed, which
    /// drops any overshoot from the previous frame.
    /// </summary>
    public void onLateUpdate() {
        
        if (section == 1) {
            if (isPastPercent(endLagPercent)) {
                anim.Play(actionName,-1, endLagPercent);
                setSpeed(1 - endLagPercent, timeEnd);
                section = 2;
            }
        }

        if (section == 0) {
            if (isPastPercent(startLagPercent)) {
                anim.Play(actionName,-1, startLagPercent);
                setSpeed(endLagPercent - startLagPercent, timeMain);
                section = 1;
            }
        }
        
    }

    /// <summary>
    /// Clears per-run state so the Action can run again: modifiers clean up, and every hitbox may
    /// spawn once more.
    /// </summary>
    public void cleanUp() {
        foreach (ActionModifier m in modifiers) {
            m.cleanUp();
        }
        foreach (Hitbox h in hitboxes) {
            h.wasActivated = false;
        }

        //See if real hitboxes need to be destroyed.
        List<HitboxScript> destoryList = new List<HitboxScript>();
        foreach (HitboxScript hs in realHitboxes) {
            if (isPastPercent(hs.endPercent * (endLagPercent - startLagPercent) + startLagPercent)) {
                destoryList.Add(hs);
            }
        }
        foreach (HitboxScript hs in destoryList) {
            realHitboxes.Remove(hs);
            if (hs != null) {
                Object.Destroy(hs.gameObject);
            }

        }

        //ALSO destroy any inconsistent hitboxes if needed
        HitboxScript[] childHitboxes = getEntity().GetComponentsInChildren<HitboxScript>();
        // This pass destroys every HitboxScript anywhere under the entity, including boxes that
        // are not yet past their end point.
        foreach (HitboxScript hs in childHitboxes) {
            Object.Destroy(hs.gameObject);
        }
    }

}
