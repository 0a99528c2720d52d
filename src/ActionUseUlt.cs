/*
 * Modifier that drains its star count from the controller once, when the Action starts, and
 * neither ends the move early nor holds it open.
 */
using UnityEngine;

/// <summary>
/// Uses ult stars and does nothing else.
/// </summary>
public class ActionUseUlt : ActionModifier {
    private int stars;
    

    public ActionUseUlt(int stars) {
        this.stars = stars;
    }

    public override void onInit() {
        getController().drainUlt(stars);

    }

    public override bool onUpdate() {
        return false;
    }

    public override bool shouldFinish() {
        return true;
    }

    public override void cleanUp() {

    }


}
