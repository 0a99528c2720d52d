/*
 * Applies a set velocity to the entity during a window of the action's progress, from start to end
 * as fractions (0 to 1 by default). onInit resolves the direction and speed once per run. onUpdate
 * then sets that velocity on each frame inside the window, or only on the first such frame when
 * impulse is set. It can also zero the velocity once the window ends, or at cleanup if the action
 * stops early.
 */
using UnityEngine;

public class ActionMovement : ActionModifier{

	private Vector2 speed;
    private Vector2 defaultSpeed;
	private float start;
	private float end;
	private bool impulse;
    private bool stopAfter;
    private bool affectedByFacing;
    private bool started;
    private bool ended;

    public ActionMovement(Vector2 speed, bool impulse, bool stopAfter, bool affectedByFacing, float start, float end)
    {
		this.speed = speed;
        defaultSpeed = speed;
		this.impulse = impulse;
        this.stopAfter = stopAfter;
        this.affectedByFacing = affectedByFacing;
		this.start = start;
		this.end = end;
    }

    public ActionMovement(Vector2 speed, bool impulse, bool stopAfter, bool affectedByFacing) : this(speed, impulse, stopAfter, affectedByFacing, 0f, 1f) { }

    public override void onInit()
    {
        // When affectedByFacing is set and getDirection is false, x is mirrored, so (5, 2) becomes
        // (-5, 2).
        if (affectedByFacing && !action.getEntity().GetComponent<BattleController>().getDirection())
        {
            speed = new Vector2(-defaultSpeed.x, defaultSpeed.y);
        }
        else
        {
            speed = new Vector2(defaultSpeed.x, defaultSpeed.y);
        }

        // A zero x keeps the rigidbody's current horizontal velocity, so only the vertical speed
        // is imposed.
        if (speed.x == 0)
            speed.x = action.getEntity().GetComponent<Rigidbody>().velocity.x;

        // The flags are reset here so a reused action impulses and stops again on its next run.
        started = false;
        ended = false;
    }

	public override bool onUpdate(){
		if (action.isPastPercent (start) && !action.isPastPercent (end)) {
            if (!impulse || !started)
            {
                started = true;
                action.getEntity().GetComponent<BattleController>().setVelocity(speed);
			}
		}
        if(stopAfter && action.isPastPercent(end) && !ended)
        {
            ended = true;
            action.getEntity().GetComponent<BattleController>().setVelocity(Vector2.zero);
        }
        return false;
	}

	public override bool shouldFinish(){ return true; }

    public override void cleanUp()
    {
        // Zeroes the velocity if the action ends before onUpdate reached the stop point, so
        // stopAfter still takes effect.
        if(stopAfter && !ended)
            action.getEntity().GetComponent<BattleController>().setVelocity(Vector2.zero);
    }
}
