/*
 * Plays the battle-start camera sequence. Once player one's current fighter exists, it switches to
 * camera 1, and 2.5 seconds later to camera 2, then destroys itself.
 */
using UnityEngine;

public class BattleStartCameras : MonoBehaviour {

    float timer;
    TeamController teamControl;
    bool waitingForFighter;
	// Use this for initialization
	void Start () {
        teamControl = FindObjectOfType<TeamController>();
        waitingForFighter = true;	
	}
	
	// Update is called once per frame
	void Update () {
        if ((teamControl.getCurrentFighter(true) != null))
        {
            if (waitingForFighter)
            {
                CameraController.swapCameras(1, 2.5f);
                timer = 2.5f;
                waitingForFighter = false;
            }
            else if (timer < 0)
            {
                CameraController.swapCameras(2, 2.5f);
                Destroy(gameObject);
            }
        }
        // The timer counts down on every frame, but it only matters after it is set to 2.5 when
        // the fighter first appears.
        timer -= Time.deltaTime;
    }
}
