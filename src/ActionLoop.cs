/*
 * Does nothing each update, and shouldFinish never reports it finished.
 */
using UnityEngine;

public class ActionLoop : ActionModifier{
	
    public ActionLoop() {}

    public override void onInit() { }


    public override bool onUpdate() { return false; }
	

	public override bool shouldFinish() { return false; }

    public override void cleanUp() { }

}
