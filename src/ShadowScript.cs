/*
 * Drains energy from a linked fighter at a rate scaled by this object's x scale and the fighter's
 * energy-saver multiplier. It destroys itself when that fighter's energy or health reaches zero,
 * or after ten seconds either way.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour {
    public float scalar;
    public BattleController toDrainFrom;
    private float timer;
    private float energyBacklog;

	// Use this for initialization
	void Start () {
        timer = 0;
        energyBacklog = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (toDrainFrom != null)
        {
            // Fractional drain builds up here, so whole points come off only once the backlog
            // passes 1; at 0.4 per frame, the third frame reaches 1.2, removes 1 and keeps 0.2.
            energyBacklog += scalar * 10 * transform.localScale.x * BattleController.getMult(toDrainFrom.energySaver) * Time.deltaTime;
            while (energyBacklog > 1)
            {
                toDrainFrom.energy--;
                energyBacklog--;
            }
            if (toDrainFrom.energy <= 0)
            {
                toDrainFrom.energy = 0;
                Destroy(gameObject);
            }
            if (toDrainFrom.health <= 0)
            {
                Destroy(gameObject);
            }
            
        }
        timer += Time.deltaTime;
        if (timer > 10)
        {
            Destroy(gameObject);
        }
	}
}
