using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject followObj;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (this.followObj != null)
        {
            // Sits 8 units behind and 2.5 units above the target along the camera's current axes,
            // which come from the previous frame's rotation.
            this.transform.position = this.followObj.transform.position + this.transform.forward * -8 + this.transform.up * 2.5f;
            if (this.followObj.GetComponent<BattleController>().getDirection())
            {
                // Turns to look along the fighter's facing direction, tilted down 20 degrees.
                this.transform.rotation = Quaternion.Euler(20, -90, 0);
            } else
            {
                this.transform.rotation = Quaternion.Euler(20, 90, 0);
            }
        }
    }
}
