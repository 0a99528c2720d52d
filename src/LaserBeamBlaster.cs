using System.Collections.Generic;
using UnityEngine;

public class LaserBeamBlaster : MonoBehaviour {

    float maxTimer = 0.5f;
    float timer;
    bool spawned;
    /// <summary>
    /// One eightieth of a 60 fps frame, so the copy spawns on the first Update.
    /// </summary>
    float spawnTimer = 1f / 60 / 80;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        // Stops at ProjectileScript's 40-unit bound; past it the chain would never end.
        if(!spawned && timer > spawnTimer && Mathf.Abs(transform.position.x) < 40) {
            spawned = true;
            // The copy runs this same script and spawns its own copy one unit to the right,
            // chaining the beam until each piece dies after maxTimer.
            GameObject newBeam = Instantiate<GameObject>(gameObject);
            newBeam.transform.position = transform.position + transform.right;
            newBeam.GetComponentInChildren<HitboxScript>().action = GetComponentInChildren<HitboxScript>().action;
            List<HitboxModifier> hbModifiers = new List<HitboxModifier>();
            hbModifiers.Add(new HitboxSounds("hit14", "block1", false, 1));
            newBeam.GetComponentInChildren<HitboxScript>().setModifiers(hbModifiers);
        }
        if (timer > maxTimer) {
            Destroy(gameObject);
        }
	}
}
