// Stand-in for the projectile and effect prefabs the fighters spawn (their prefab fields).
using UnityEngine;

namespace Player
{
    static partial class Assets
    {
        static GameObject effect, plasmaBall, heartSlash;

        // Used by more than one fighter: the effect sprite, the plasma ball and the heart slash.
        static void SharedProjectiles()
        {
            effect = Build.Prefab("Effect", go =>
            {
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<CSSEffectScript>().sprites = Art.Sprites("Effect", 56);
            });
            // The code sets its size, weight, damage, knockback and speed.
            plasmaBall = Shot("PlasmaBall", true, Vector3.one * 1.5f, 340, 20, 0, 0.75f, go =>
            {
                Body(go, false);
                go.GetComponent<ProjectileScript>().isPlasmaBall = true;
            });
            heartSlash = Shot("HeartSlash", true, new Vector3(0.8f, 2.5f, 1), 350, 12, 5, 0.6f, go => Body(go, false));
        }

        static void MizukiProjectiles(MizukiSatoController c)
        {
            c.effects = effect;
            c.plasmaBall = plasmaBall;
            c.heartSlash = heartSlash;
            c.shadowPillar = Build.Prefab("ShadowPillar", go =>
            {
                go.AddComponent<ShadowScript>().scalar = 1;
                Look(go);
            });
            // The code sets only the hitbox's side on these three; their ProjectileScript only
            // removes them, so they have no collider of their own to clash with.
            c.fireball = Shot("Fireball", false, Vector3.one * 4, 300, 15, 5, 0.6f, go => Body(go, false));
            c.iceArrow = Shot("IceArrow", false, new Vector3(1.5f, 0.6f, 0.6f), 250, 5, 0, 1, go =>
            {
                Body(go, false);
                go.AddComponent<IceArrowScript>().effectPrefab = effect;
            });
            // Held between the hands until thrown, so it must outlive a hit.
            c.watermelon = Shot("Watermelon", false, Vector3.one * 1.5f, 500, 5, 15, 0.8f, go =>
            {
                Body(go, false);
                Weigh(go, 50, false);
            });
            c.electric = Build.Prefab("Electric", go =>
            {
                go.AddComponent<ElectricShockScript>();
                Look(go);
                Hitbox(go, Vector3.one * 1.5f, 60, 5, 2, 0.3f);
            });
            c.knockoffCannon = Shot("MizukiKnockoffCannon", true, new Vector3(30, 2.5f, 2.5f), 3000, 30, 15, 1.5f, go =>
            {
                Beam(go, 30);
                Weigh(go, 1000, true);
                go.GetComponentInChildren<HitboxScript>().ignoresBlock = true;
            });
        }

        static void CaheProjectiles(CaheWuwaController c)
        {
            c.effects = effect;
            c.heartSlash = heartSlash;
            c.heartBeam = Shot("HeartBeam", true, new Vector3(3, 1.2f, 1), 500, 15, 5, 0.7f, go =>
            {
                Body(go, false);
                Weigh(go, 100, false);
            });
            c.arcingHeartSlash = Shot("ArcingHeartSlash", true, new Vector3(1, 2, 1), 450, 10, 15, 0.7f, go =>
            {
                Body(go, true);
                go.AddComponent<ArcingHeartSlashScript>();
            });
            c.landingBeam = Shot("LandingBeam", true, new Vector3(3, 1, 1), 400, 15, 5, 0.6f, go =>
            {
                Body(go, false);
                Weigh(go, 80, false);
            });
            c.powerOfLove = Shot("PowerOfLove", true, new Vector3(30, 3, 3), 4000, 30, 20, 1.5f, go =>
            {
                Body(go, false);
                Beam(go, 30);
                go.AddComponent<PowerOfLoveScript>();
                Weigh(go, 1000, false);
                go.GetComponentInChildren<HitboxScript>().ignoresBlock = true;
            });
        }

        static void PejibaProjectiles(PejibaVaController c)
        {
            c.effects = effect;
            c.plasmaBall = plasmaBall;
            c.loversDisk = Shot("LoversDisk", true, Vector3.one * 1.5f, 300, 15, 5, 0.6f, go =>
            {
                Body(go, false);
                go.AddComponent<LoversDiskScript>();
                Weigh(go, 60, true);
                go.GetComponent<ProjectileScript>().slices = true;
            });
            // Each piece copies itself one unit further on.
            c.laserBeamBlaster = Shot("LaserBeamBlaster", true, Vector3.one * 1.2f, 120, 8, 2, 0.4f, go =>
            {
                go.AddComponent<LaserBeamBlaster>();
                Weigh(go, 40, false);
            });
            c.knockoffCannon = Shot("PejibaKnockoffCannon", true, new Vector3(30, 2, 2), 1200, 25, 10, 1, go =>
            {
                Beam(go, 30);
                Weigh(go, 200, true);
            });
            // Rises, and divides into falling pieces once it turns down; it does no damage itself
            // (its script gives no hitbox an action).
            c.dividingWave = Build.Prefab("DividingWave", go =>
            {
                Projectile(go, true, Vector3.one * 1.5f);
                Body(go, true);
                go.AddComponent<DividingWaveScript>().baby = Shot("DividingWavePiece", false, Vector3.one, 150, 5, 5, 0.4f, b => Body(b, true));
            });
            c.superBall = Shot("SuperBall", true, Vector3.one * 3, 800, 20, 20, 1, go =>
            {
                Body(go, true);
                Weigh(go, 200, true);
            });
            c.controlBall = Shot("ControlBall", true, Vector3.one * 1.5f, 40, 0, 10, 0.3f, go =>
            {
                Body(go, false);
                go.AddComponent<ControlBallScript>();
                Weigh(go, 50, false);
            });
            c.rectangleWave = Shot("RectangleWave", true, new Vector3(1.5f, 3, 1.5f), 900, 20, -10, 1, go =>
            {
                Body(go, false);
                Weigh(go, 100, true);
                go.GetComponent<ProjectileScript>().slices = true;
            });
            c.homingBall = Shot("HomingBall", true, Vector3.one * 1.5f, 250, 10, 5, 0.5f, go => Body(go, false));
            c.ultraBlast = Shot("UltraBlast", true, new Vector3(40, 4, 4), 3500, 35, 20, 1.5f, go =>
            {
                Beam(go, 40);
                Weigh(go, 1000, true);
                go.GetComponentInChildren<HitboxScript>().ignoresBlock = true;
            });
        }

        // A projectile: ProjectileScript on the root (with a trigger on the Projectiles layer when
        // it clashes with others), the damage hitbox on a direct child.
        static GameObject Shot(string name, bool clashes, Vector3 size, int damage, float knockbackX, float knockbackY, float stun, System.Action<GameObject> more)
        {
            return Build.Prefab(name, go =>
            {
                Projectile(go, clashes, size);
                Hitbox(go, size, damage, knockbackX, knockbackY, stun);
                more(go);
            });
        }

        static void Projectile(GameObject go, bool clashes, Vector3 size)
        {
            go.layer = LayerMask.NameToLayer("Projectiles");
            go.AddComponent<ProjectileScript>();
            Look(go);
            Weigh(go, 50, true);
            if (clashes) Build.Box(go, Vector3.zero, size, true);
        }

        // Blank placeholder art: a plain white material named after the prefab.
        static void Look(GameObject go)
        {
            go.AddComponent<MeshRenderer>().material = Art.Material(go.name, Color.white);
        }

        static void Weigh(GameObject go, int weight, bool destroyOnContact)
        {
            ProjectileScript p = go.GetComponent<ProjectileScript>();
            p.weight = weight;
            p.destroyOnContact = destroyOnContact;
        }

        // The damage hitbox: a direct child with a trigger on the Hitboxes layer.
        static void Hitbox(GameObject go, Vector3 size, int damage, float knockbackX, float knockbackY, float stun)
        {
            GameObject child = Build.Go("Hitbox", go.transform);
            child.layer = LayerMask.NameToLayer("Hitboxes");
            Build.Box(child, Vector3.zero, size, true);
            HitboxScript h = child.AddComponent<HitboxScript>();
            h.damage = damage;
            h.knockbackX = knockbackX;
            h.knockbackY = knockbackY;
            h.stunTime = stun;
        }

        static void Body(GameObject go, bool gravity)
        {
            go.AddComponent<Rigidbody>().useGravity = gravity;
        }

        // A beam starts at the root and runs along its +x, the way the code aims it.
        static void Beam(GameObject go, float length)
        {
            Vector3 center = new Vector3(length / 2, 0, 0);
            go.GetComponent<BoxCollider>().center = center;
            foreach (Transform t in go.transform) t.GetComponent<BoxCollider>().center = center;
        }
    }
}
