/*
 * On each unpaused frame, turns the object about the z axis to face its Rigidbody velocity and
 * grows its scale by 1 percent.
 */
using UnityEngine;

public class ArcingHeartSlashScript : MonoBehaviour {

    public ArcingHeartSlashScript() {
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (Time.timeScale == 0) {
            return;
        }

        Vector3 projectileDirection = GetComponent<Rigidbody>().velocity;
        float angle = Vector3.Angle(new Vector3(1, 0, 0), projectileDirection);
        // Vector3.Angle is unsigned, from 0 to 180, so the angle is negated when the velocity
        // points downward.
        if (projectileDirection.y < 0) {
            //Switch angle
            angle = angle * -1;
        }
        transform.rotation = Quaternion.Euler(0, 0, angle);
        transform.localScale = transform.localScale * 1.01f;
    }
}
