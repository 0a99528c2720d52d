/*
 * Base for hooks attached to an Action: onInit runs at the start, onUpdate runs each frame and
 * returns true to end early, shouldFinish can hold the end, and cleanUp runs when the move stops.
 */
using UnityEngine;

public abstract class ActionModifier {

    protected Action action;

    public abstract void onInit();
    public abstract bool onUpdate();
    public abstract bool shouldFinish();
    public abstract void cleanUp();

    public ActionModifier() {
        
    }

    public void setCharacterAction(Action a) {
        action = a;
    }

    public bool equals(Object other) {
        return other.GetType().ToString().Equals(this.GetType().ToString());
    }

    public BattleController getController() {
        return action.getEntity().GetComponent<BattleController>();
    }


}
