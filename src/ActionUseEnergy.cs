/*
 * Modifier that takes energy from the entity's BattleController once per run, on the first update
 * whose normalized clip time reaches percentToUse.
 */
using UnityEngine;

/// <summary>
/// Uses energy and does nothing else.
/// </summary>
public class ActionUseEnergy : ActionModifier {
    private float baseEnergyToUse;
    private float energyToUse;
    private float percentToUse;
    private bool startActivating;

    public ActionUseEnergy(int energyToUse, float percentToUse) {
        baseEnergyToUse = energyToUse;
        this.percentToUse = percentToUse;
    }

    public override void onInit() {
        // The cost is divided by the multiplier for the controller's energySaver value at each
        // start, and truncated when subtracted: 10 divided by 1.5 is 6.67, so 6 energy is taken.
        energyToUse = baseEnergyToUse / BattleController.getMult(action.getEntity().GetComponent<BattleController>().energySaver);
        startActivating = true;
        
    }

    public override bool onUpdate() {
        if (startActivating && action.getCurrentTime() >= percentToUse) {
            startActivating = false;
            action.getEntity().GetComponent<BattleController>().energy -= (int)energyToUse;
        }
        return false;
    }

    public override bool shouldFinish() {
        return true;
    }

    public override void cleanUp() {
        
    }


}
