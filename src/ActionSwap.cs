/*
 * Does nothing while running. On cleanup, if the controlling player's team has more than one
 * fighter, it moves the front fighter to the back and summons the new front fighter.
 */
using UnityEngine;


public class ActionSwap : ActionModifier{

	public ActionSwap() {}

	public override void onInit(){ }

	public override bool onUpdate(){ return false; }

	public override bool shouldFinish(){ return true; }

	public override void cleanUp(){
        // With a single fighter, the team is left unchanged.
        if ((getController().playerNum && GameObject.FindObjectOfType<TeamController>().numFighters(true) > 1) ||
            (!getController().playerNum && GameObject.FindObjectOfType<TeamController>().numFighters(false) > 1))
        {
            TeamController teamControl = GameObject.FindObjectOfType<TeamController>();
            teamControl.shiftFrontToBack(getController().playerNum);
            teamControl.summonFirstFighter(getController().playerNum, false, false);
        }
	}

}
