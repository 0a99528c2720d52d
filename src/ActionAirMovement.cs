/*
 * Each update sets the entity's horizontal velocity from the controller's horizontal axis: left or
 * right gives a fixed speed of 8 scaled by the air-speed multiplier, in that direction.
 */
using UnityEngine;


public class ActionAirMovement : ActionModifier{

	public ActionAirMovement() {
        
    }

	public override void onInit(){ }

	public override bool onUpdate(){ 
		if (getController ().getHorizontal () < 0 && action.getEntity().GetComponent<BattleController>().controlsEnabled()) {
            action.getEntity().GetComponent<BattleController>().setXVelocity(-8 * BattleController.getMult(action.getEntity().GetComponent<BattleController>().airSpeed));
		} else if (getController ().getHorizontal () > 0 && action.getEntity().GetComponent<BattleController>().controlsEnabled()) {
            action.getEntity().GetComponent<BattleController>().setXVelocity(8 * BattleController.getMult(action.getEntity().GetComponent<BattleController>().airSpeed));
		}
		else{
			// This branch also runs when controls are disabled, so a fighter in the air loses its
			// horizontal drift.
			action.getEntity().GetComponent<BattleController>().setXVelocity (0);
		}
		return false;
	}

	public override bool shouldFinish(){ return true; }

	public override void cleanUp(){ }

}
