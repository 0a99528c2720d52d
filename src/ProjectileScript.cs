/*
 * Destroys a projectile after ten seconds or once it leaves a 40-unit box around the origin on any
 * axis. When it touches another projectile, an electric shot grows a plasma ball, and a heavier or
 * equal enemy shot that doesn't slice destroys this one.
 */
using UnityEngine;

public class ProjectileScript : MonoBehaviour {
    public int weight;
    public bool destroyOnContact;
    public bool playerNum; //True = player 1 (aka team 1, friend)
    public bool slices;
    public float electricScalar;
    public bool isPlasmaBall;
    private float timer;
    
	// Use this for initialization
	void Start () {
        timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if (timer > 10 || Mathf.Abs(transform.position.x) > 40 || Mathf.Abs(transform.position.y) > 40 || Mathf.Abs(transform.position.z) > 40)
        {
            Destroy(gameObject);
        }
	}

    private float chargeUpPlasma(float scalar)
    {
        // Size and damage grow and speed shrinks by 1.2^scalar; for example scalar 2 gives 1.44,
        // so damage 10 becomes 14 after the int cast truncates 14.4.
        float mult = Mathf.Pow(1.2f, scalar);
        transform.localScale *= mult;
        GetComponent<Rigidbody>().velocity /= mult;
        GetComponentInChildren<HitboxScript>().damage = (int)(GetComponentInChildren<HitboxScript>().damage * mult);
        return mult;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Projectiles"))
        {
            ProjectileScript otherProj = other.GetComponent<ProjectileScript>();
            if (electricScalar > 0 && otherProj.isPlasmaBall)
            {
                otherProj.chargeUpPlasma(electricScalar);
            }
            // Only an opposing projectile at least as heavy destroys this one, and a slicing one
            // never does; the other projectile runs the same check from its own side.
            if (playerNum != otherProj.playerNum && otherProj.weight >= weight && !otherProj.slices)
            {
                Destroy(gameObject);
            }
        }
    }
}
