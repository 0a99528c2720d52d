/*
 * Modifier for a grab move. Once the opposing player's current action is named "Grabbed", it
 * parents that player's transform to a named bone of the grabbing entity and holds it at
 * grabOffset on every update. If no grab has landed by normalized clip time grabEnd, onUpdate asks
 * the Action to end early. cleanUp detaches the opponent and, if it is still grabbed, switches it
 * back to its "Idle" action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActionGrab : ActionModifier {
    private string grabBone;
    private Vector3 grabOffset;
    private bool success;
    private float grabEnd;

    public ActionGrab(float grabEnd, string grabBone, Vector3 grabOffset) {
        this.grabEnd = grabEnd;
        this.grabBone = grabBone;
        this.grabOffset = grabOffset;
    }

    public override void onInit() {
        success = false;
    }

    public override bool onUpdate() {
        // The opponent is found by negating this controller's playerNum.
        BattleController otherController = CameraController.currentCam.getPlayer(!getController().playerNum).GetComponent<BattleController>();
        if (success || otherController.getCurrentAction().getActionName().Equals("Grabbed")) {
            
            // Parenting happens once, on the first update that sees the grab; the breadth-first
            // bone search leaves b null when no name contains grabBone.
            if (otherController.transform.parent == null && !success) {
                //Initialize
                Queue q = new Queue();
                q.Enqueue(action.getEntity());
                GameObject b = null;
                while (q.Count > 0) {
                    b = (GameObject)q.Dequeue();
                    if (b.name.ToLower().Contains(grabBone.ToLower())) {
                        break;
                    } else {
                        foreach (Transform t in b.transform) {
                            q.Enqueue(t.gameObject);
                        }
                        b = null;
                    }
                }

                //Set the parent to this bone.
                if (b != null) {
                    otherController.transform.parent = b.transform;
                    otherController.transform.localPosition = grabOffset;
                }
            }
            if (otherController.transform.parent != null) {
                otherController.transform.localPosition = grabOffset;
            }
            // success stays true for the rest of the run, so the opponent keeps being held even
            // after its action changes.
            success = true;
        } else {
            if (action.isPastPercent(grabEnd)) {
                return true;
            }
        }
        return false;
    }

    public override bool shouldFinish() {
        return true;
    }

    public override void cleanUp() {
        BattleController otherController = CameraController.currentCam.getPlayer(!getController().playerNum).GetComponent<BattleController>();
        otherController.transform.parent = null;
        if (otherController.getCurrentAction().getActionName().Equals("Grabbed")) {
            otherController.setCurrentAction(otherController.getActionMap()["Idle"]);
        }
    }

}
