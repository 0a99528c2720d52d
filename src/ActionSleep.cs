/*
 * Refills the entity's energy by one hundredth of its maximum each update. It finishes once energy
 * reaches the maximum, clamping any overshoot.
 */
using UnityEngine;


public class ActionSleep : ActionModifier{

	public ActionSleep() {
	}

	public override void onInit(){ }

	public override bool onUpdate(){ 
        // With maxEnergy 500, this adds 5 per update, so a refill from empty takes 100 updates.
        action.getEntity().GetComponent<BattleController>().energy += action.getEntity().GetComponent<BattleController>().maxEnergy / 100;
        if (action.getEntity().GetComponent<BattleController>().energy >= action.getEntity().GetComponent<BattleController>().maxEnergy)
        {
            action.getEntity().GetComponent<BattleController>().energy = action.getEntity().GetComponent<BattleController>().maxEnergy;
            return true;
        }
        return false;
	}

	public override bool shouldFinish(){ 
        // This check repeats the clamp, so shouldFinish reports a full bar and caps it even on its
        // own.
        if (action.getEntity().GetComponent<BattleController>().energy >= action.getEntity().GetComponent<BattleController>().maxEnergy)
        {
            action.getEntity().GetComponent<BattleController>().energy = action.getEntity().GetComponent<BattleController>().maxEnergy;
            return true;
        }
        return false;
    }

	public override void cleanUp(){ }

}
