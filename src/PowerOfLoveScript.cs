/*
 * Points a short-lived effect along the owning fighter's current stick direction when it spawns,
 * then destroys it after a quarter second. The owner is reached through the child HitboxScript's
 * action entity and that entity's BattleController.
 */
using UnityEngine;

public class PowerOfLoveScript : MonoBehaviour {
    private float timer;
	// Use this for initialization
	void Start () {
        Vector3 target = new Vector3(1, 0, 0);
        float h = GetComponentInChildren<HitboxScript>().action.getEntity().GetComponent<BattleController>().getHorizontal();
        float v = GetComponentInChildren<HitboxScript>().action.getEntity().GetComponent<BattleController>().getVertical();
        if (h != 0 || v != 0)
        {
            target = new Vector3(h, v, 0);
        }
        // Vector3.Angle only gives 0 to 180 degrees, so a downward input is negated to cover the
        // full circle; for example h=1, v=-1 gives 45, which becomes -45 degrees about z.
        float angle = Vector3.Angle(new Vector3(1, 0, 0), target);
        if (target.y < 0)
        {
            angle *= -1;
        }
        this.transform.rotation = Quaternion.Euler(0, 0, angle);
        timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if (timer > 0.25f)
        {
            Destroy(gameObject);
        }
	}
}
