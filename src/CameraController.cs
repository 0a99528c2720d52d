/*
 * Keeps a main camera centred between the two players, held within the stage's horizontal limits.
 * Other code can hand the view to one of two player-follow cameras or to a close-up camera for a
 * set time. Start finds those cameras by the components on them, stores this instance in the
 * static reference and reads the stage bounds. Each frame, Update points the follow cameras at
 * their players, moves the main camera and counts the time since the last swap. Start must run
 * before swapCameras or getCenter is called, since both read the static reference.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public static CameraController currentCam;
    public GameObject player1;
    public GameObject player2;
    public Camera p1focus;
    public Camera p2focus;
    public Camera zoomIn;
    public float focusTime;
    public float targetFocusTime;
    private float minX;
    private float maxX;
    static Canvas canvas;
    // Start is called before the first frame update

    // Use this for initialization
    void Start()
    {
        Camera[] cams = Object.FindObjectsOfType<Camera>();
        foreach (Camera i in cams)
        {
            // The first camera with a CameraFollow becomes p1focus and the next becomes p2focus,
            // in whatever order the search returns them; the null checks keep any cameras already
            // assigned.
            if (i.GetComponent<CameraFollow>() != null && p1focus == null)
            {
                p1focus = i;
            }
            else if (i.GetComponent<CameraFollow>() != null && p2focus == null)
            {
                p2focus = i;
            }
            else if (i.GetComponent<CloseUpCameraScript>() != null)
            {
                zoomIn = i;
            }
        }

        currentCam = this;
        // Because focusTime (1) starts above targetFocusTime (0), Update takes its else branch at
        // once, so the main camera is the active view from the first frame.
        this.focusTime = 1;
        this.targetFocusTime = 0;
        var stage = Object.FindObjectOfType<StageControl>();
        this.minX = stage.minX;
        this.maxX = stage.maxX;
        // Camera height is set relative to the stage ground, while depth is fixed.
        this.transform.position = new Vector3(transform.position.x, stage.ground + 6.5f, -18.97f);

        if (canvas == null)
        {
            canvas = Object.FindObjectOfType<Canvas>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        this.p1focus.GetComponent<CameraFollow>().followObj = this.player1;
        this.p2focus.GetComponent<CameraFollow>().followObj = this.player2;
        
        if (this.player1 != null && this.player2 != null)
        {
            // Centres on the players' midpoint; for example, players at x = -4 and x = 6 put the
            // camera at x = 1.
            this.transform.position = new Vector3((this.player1.transform.position.x + this.player2.transform.position.x)/2, this.transform.position.y, this.transform.position.z);
        } 
        else if (this.player1 != null)
        {
            this.transform.position = new Vector3(this.player1.transform.position.x, this.transform.position.y, this.transform.position.z);
        }
        else if (this.player2 != null)
        {
            this.transform.position = new Vector3(this.player2.transform.position.x, this.transform.position.y, this.transform.position.z);
        }

        // Clamps x to the stage; with minX = -10, a midpoint of -12 becomes -10.
        if(this.transform.position.x < this.minX)
        {
            this.transform.position = new Vector3(this.minX, this.transform.position.y, this.transform.position.z);
        }

        if(this.transform.position.x > this.maxX)
        {
            this.transform.position = new Vector3(this.maxX, this.transform.position.y, this.transform.position.z);
        }

        // For example, after swapCameras(1, 2), player 1's camera stays on for about two seconds.
        // After that, every frame turns the special cameras off and the main camera back on.
        if (this.focusTime < this.targetFocusTime)
        {
            this.focusTime += Time.deltaTime;
        }
        else
        {
            this.p1focus.enabled = false;
            this.p2focus.enabled = false;
            this.zoomIn.enabled = false;
            this.GetComponent<Camera>().enabled = true;
        }
    }

    /// <summary>
    /// true gives player1 and false gives player2.
    /// </summary>
    public GameObject getPlayer(bool team)
    {
        if (team)
        {
            return player1;
        }
        else
        {
            return player2;
        }
    }

    public static void swapCameras(int cam, float time)
    {
        if (canvas == null)
        {
            canvas = Object.FindObjectOfType<Canvas>();
        }

       
            // Every special camera is reset first, so only the one chosen below ends up enabled.
            currentCam.p1focus.enabled = false;
            currentCam.p2focus.enabled = false;
            currentCam.zoomIn.enabled = false;
            currentCam.GetComponent<Camera>().enabled = true;
        


        // Any cam value other than 1, 2 or 3 leaves the main camera on, though the timer is still
        // reset.
        if (cam == 1)
        {
            currentCam.p1focus.enabled = true;
            currentCam.GetComponent<Camera>().enabled = false;
        }
        else if (cam == 2)
        {
            currentCam.p2focus.enabled = true;
            currentCam.GetComponent<Camera>().enabled = false;
        }
        else if (cam == 3)
        {
            currentCam.zoomIn.enabled = true;
            currentCam.GetComponent<Camera>().enabled = false;
        }
        currentCam.focusTime = 0;
        currentCam.targetFocusTime = time;
    }

    public static Vector3 getCenter()
    {
        // Only x carries the stage centre; y and z are zero.
        return new Vector3((currentCam.minX + currentCam.maxX) / 2, 0, 0);
    }
}
