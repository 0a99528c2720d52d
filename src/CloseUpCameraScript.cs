/*
 * Each frame, moves this object to frame both players of the current CameraController from halfway
 * between that camera and them, copying its rotation.
 */
using UnityEngine;

public class CloseUpCameraScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        CameraController cam = CameraController.currentCam;
        // Until the camera and both players exist, the object keeps its last pose.
        if(cam != null  && cam.player1 != null && cam.player2 != null){
            float newXpos = (cam.player1.transform.position.x + cam.player2.transform.position.x)/2;
            float newYpos = (cam.player1.transform.position.y + cam.player2.transform.position.y)/2 + 3;
            // For example, camera z of -10 and player z values of 0 and 4 give a midpoint of 2 and
            // a result of -4.
            float newZpos = (cam.transform.position.z*1 + (cam.player1.transform.position.z + cam.player2.transform.position.z) * 1/2)/2;  

            transform.position = new Vector3(newXpos, newYpos, newZpos);
            transform.rotation = cam.transform.rotation;

        }
    }
}
