// Stand-in for the fighter prefabs (Resources/Prefabs/Playable) and their projectiles and effects.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    static partial class Assets
    {
        // A fighter stands 3.5 units tall, so the projectiles the moves launch 2.5 to 3 units up
        // cross its hurtbox.
        const float Height = 3.5f;

        // The bones are scaled like a model kept in centimetres: the moves give hitbox sizes and
        // offsets in bone space (a hand hitbox of 12 thousandths is 1.2 units across).
        const float BoneScale = 100;

        static readonly string[] BaseStates =
        {
            "Idle", "Walk", "Run", "WalkBack", "Jump", "GoUp", "Fall", "Land", "Crouch", "Block", "KO", "Sleep", "Swap",
            "PhysicalClash", "Grabbed", "HitSmall", "HitBig", "HitWall", "HitLand"
        };

        static readonly string[] MizukiStates =
        {
            "LP", "LPAir", "ForwardLP", "ForwardLPAir", "DownLP", "DownLPAir", "MP", "MPAir", "ForwardMP", "ForwardMPAir",
            "DownMP", "DownMPAir", "HP", "HPAir", "ForwardHP", "ForwardHPAir", "DownHP", "DownHPAir", "LK", "ForwardLK", "DownLK",
            "PlasmaBallToss", "WindRush", "ShadowPillar", "HoloDecoy", "FlameLanding", "Fireball", "HeartSlash", "IceArrow",
            "ElectricShock", "WatermelonToss", "CloudDodge", "MaxPowerRush", "ImRubberGrab", "ImRubberPoint", "KnockoffCannon"
        };

        static readonly string[] CaheStates =
        {
            "LP", "LPAir", "ForwardLP", "ForwardLPAir", "DownLP", "DownLPAir", "MP", "MPAir", "ForwardMP", "ForwardMPAir",
            "DownMP", "DownMPAir", "HP", "HPAir", "ForwardHP", "ForwardHPAir", "DownHP", "DownHPAir", "LK", "LKAir", "ForwardLK",
            "ForwardLKAir", "DownLK", "DownLKAir", "MK", "MKAir", "ForwardMK", "ForwardMKAir", "DownMK", "DownMKAir", "HK", "HKAir",
            "ForwardHK", "ForwardHKAir", "DownHK", "DownHKAir", "HeartSlash", "HeartSlash2", "HeartBeam", "ArcingHeartSlash",
            "ChargedRushSlash", "DeadlyCombination", "LeapingSlash1", "LeapingSlash2", "HeavySlam", "Deflect", "CriticalStab",
            "UltimateCombination", "PowerOfLove"
        };

        static readonly string[] PejibaStates =
        {
            "LP", "LPAir", "ForwardLP", "ForwardLPAir", "DownLP", "DownLPAir", "MP", "MPAir", "ForwardMP", "ForwardMPAir",
            "DownMP", "DownMPAir", "HP", "HPAir", "ForwardHP", "ForwardHPAir", "DownHP", "DownHPAir", "LK", "LKAir", "ForwardLK",
            "ForwardLKAir", "DownLK", "DownLKAir", "MK", "MKAir", "ForwardMK", "DownMK", "HK", "DownHKAir",
            "PlasmaBallThrow", "LoversDiskThrow", "PlasmaFlash", "ContinuousEnergyBulletForward", "ContinuousEnergyBulletDiagonal",
            "LaserBeamBlaster", "KnockoffCannon", "DividingPlasma", "SuperBall", "ControlBall", "RectangleWave", "HomingAttack",
            "Supercharger", "UltraBlast"
        };

        static void RegisterFighters()
        {
            GameObject effect = Build.Prefab("Effect", go =>
            {
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<CSSEffectScript>().sprites = Art.Sprites("Effect", 56);
            });
            GameObject plasmaBall = PlasmaBall();
            GameObject heartSlash = Shot("HeartSlash", true, new Vector3(0.8f, 2.5f, 1), 350, 12, 5, 0.6f, go => Body(go, false));

            Resources.Register("Prefabs/Playable/MizukiSato", Fighter<MizukiSatoController>("MizukiSato", MizukiStates, (go, c) =>
            {
                c.groundSpeed = 0.5f;
                c.airSpeed = 0.5f;
                c.special = 1;
                c.defense = -0.5f;
                c.effects = effect;
                c.plasmaBall = plasmaBall;
                c.heartSlash = heartSlash;
                c.shadowPillar = Build.Prefab("ShadowPillar", p => p.AddComponent<ShadowScript>().scalar = 1);
                c.fireball = Shot("Fireball", false, Vector3.one * 4, 300, 15, 5, 0.6f, p => Body(p, false));
                c.iceArrow = Shot("IceArrow", false, new Vector3(1.5f, 0.6f, 0.6f), 250, 5, 0, 1, p =>
                {
                    Body(p, false);
                    p.AddComponent<IceArrowScript>().effectPrefab = effect;
                });
                c.electric = Build.Prefab("Electric", p =>
                {
                    p.AddComponent<ElectricShockScript>();
                    Hitbox(p, Vector3.zero, Vector3.one * 1.5f, 60, 5, 2, 0.3f);
                });
                c.watermelon = Shot("Watermelon", false, Vector3.one * 1.5f, 500, 5, 15, 0.8f, p =>
                {
                    Body(p, false);
                    p.GetComponent<ProjectileScript>().destroyOnContact = false;
                });
                c.knockoffCannon = Shot("MizukiKnockoffCannon", true, new Vector3(30, 2.5f, 2.5f), 3000, 30, 15, 1.5f, p =>
                {
                    Beam(p, 30);
                    p.GetComponent<ProjectileScript>().weight = 1000;
                    p.GetComponentInChildren<HitboxScript>().ignoresBlock = true;
                });
                Sword(go.transform, false);
                foreach (string bow in new[] { "bow", "bow.001", "bow.002", "bow.003" })
                    Model(bow, go.transform, new Vector3(0.3f, 2.2f, 0.8f), new Vector3(0.1f, 1.5f, 0.1f), false);
            }));

            Resources.Register("Prefabs/Playable/CaheWuwa", Fighter<CaheWuwaController>("CaheWuwa", CaheStates, (go, c) =>
            {
                c.normal = 1;
                c.defense = 0.5f;
                c.clash = 1;
                c.ultDamage = 0.5f;
                c.effects = effect;
                c.heartSlash = heartSlash;
                c.heartBeam = Shot("HeartBeam", true, new Vector3(3, 1.2f, 1), 500, 15, 5, 0.7f, p =>
                {
                    Body(p, false);
                    p.GetComponent<ProjectileScript>().weight = 100;
                    p.GetComponent<ProjectileScript>().destroyOnContact = false;
                });
                c.arcingHeartSlash = Shot("ArcingHeartSlash", true, new Vector3(1, 2, 1), 450, 10, 15, 0.7f, p =>
                {
                    Body(p, true);
                    p.AddComponent<ArcingHeartSlashScript>();
                });
                c.landingBeam = Shot("LandingBeam", true, new Vector3(3, 1, 1), 400, 15, 5, 0.6f, p =>
                {
                    Body(p, false);
                    p.GetComponent<ProjectileScript>().weight = 80;
                    p.GetComponent<ProjectileScript>().destroyOnContact = false;
                });
                c.powerOfLove = Shot("PowerOfLove", true, new Vector3(30, 3, 3), 4000, 30, 20, 1.5f, p =>
                {
                    Body(p, false);
                    Beam(p, 30);
                    p.AddComponent<PowerOfLoveScript>();
                    p.GetComponent<ProjectileScript>().weight = 1000;
                    p.GetComponent<ProjectileScript>().destroyOnContact = false;
                    p.GetComponentInChildren<HitboxScript>().ignoresBlock = true;
                });
                Sword(go.transform, true);
            }));

            Resources.Register("Prefabs/Playable/PejibaVa", Fighter<PejibaVaController>("PejibaVa", PejibaStates, (go, c) =>
            {
                c.special = 0.5f;
                c.energySaver = 0.5f;
                c.airSpeed = 0.5f;
                c.resist = 0.5f;
                c.effects = effect;
                c.plasmaBall = plasmaBall;
                c.loversDisk = Shot("LoversDisk", true, Vector3.one * 1.5f, 300, 15, 5, 0.6f, p =>
                {
                    Body(p, false);
                    p.AddComponent<LoversDiskScript>();
                    p.GetComponent<ProjectileScript>().weight = 60;
                    p.GetComponent<ProjectileScript>().slices = true;
                });
                c.laserBeamBlaster = Shot("LaserBeamBlaster", true, new Vector3(1.2f, 1.2f, 1.2f), 120, 8, 2, 0.4f, p =>
                {
                    p.AddComponent<LaserBeamBlaster>();
                    p.GetComponent<ProjectileScript>().weight = 40;
                    p.GetComponent<ProjectileScript>().destroyOnContact = false;
                });
                c.knockoffCannon = Shot("PejibaKnockoffCannon", true, new Vector3(30, 2, 2), 1200, 25, 10, 1, p =>
                {
                    Beam(p, 30);
                    p.GetComponent<ProjectileScript>().weight = 200;
                });
                c.dividingWave = Build.Prefab("DividingWave", p =>
                {
                    Projectile(p, true, Vector3.one * 1.5f, 50);
                    Body(p, true);
                    p.AddComponent<DividingWaveScript>().baby = Shot("DividingWaveBaby", false, Vector3.one, 150, 5, 5, 0.4f, b => Body(b, true));
                });
                c.superBall = Shot("SuperBall", true, Vector3.one * 3, 800, 20, 20, 1, p =>
                {
                    Body(p, true);
                    p.GetComponent<ProjectileScript>().weight = 200;
                });
                c.controlBall = Shot("ControlBall", true, Vector3.one * 1.5f, 40, 0, 10, 0.3f, p =>
                {
                    Body(p, false);
                    p.AddComponent<ControlBallScript>();
                    p.GetComponent<ProjectileScript>().destroyOnContact = false;
                });
                c.rectangleWave = Shot("RectangleWave", true, new Vector3(1.5f, 3, 1.5f), 900, 20, -10, 1, p =>
                {
                    Body(p, false);
                    p.GetComponent<ProjectileScript>().weight = 100;
                    p.GetComponent<ProjectileScript>().slices = true;
                });
                c.homingBall = Shot("HomingBall", true, Vector3.one * 1.5f, 250, 10, 5, 0.5f, p => Body(p, false));
                c.ultraBlast = Shot("UltraBlast", true, new Vector3(40, 4, 4), 3500, 35, 20, 1.5f, p =>
                {
                    Beam(p, 40);
                    p.GetComponent<ProjectileScript>().weight = 1000;
                    p.GetComponentInChildren<HitboxScript>().ignoresBlock = true;
                });
                Model("hairNormal", go.transform, new Vector3(0, Height, 0), new Vector3(1, 0.4f, 1), true);
                Model("hairMessy", go.transform, new Vector3(0, Height, 0), new Vector3(1.2f, 0.5f, 1.2f), false);
                Model("hairSupercharger", go.transform, new Vector3(0, Height + 0.2f, 0), new Vector3(1.2f, 0.8f, 1.2f), false);
            }));
        }

        // The fighter root: controller, body, collider, animator with a clip for every state the
        // code plays, the costume model, the hurtbox and the bones the moves search by name.
        static GameObject Fighter<T>(string name, string[] states, System.Action<GameObject, T> fill) where T : BattleController
        {
            return Build.Prefab(name, go =>
            {
                T c = go.AddComponent<T>();
                c.charName = name;
                c.icon = Art.Sprite(name + "Icon");
                c.nameFont = Art.Font;
                c.fontSize = 30;
                c.maxHealth = c.health = c.maxEnergy = c.energy = BattleController.maxTeamHealth / 3;
                go.AddComponent<Rigidbody>();
                Build.Box(go, new Vector3(0, Height / 2, 0), new Vector3(1, Height, 1));
                List<string> all = new List<string>(BaseStates);
                all.AddRange(states);
                go.AddComponent<Animator>().runtimeAnimatorController = Art.Controller(all);
                ColorSwapChild(name, go.transform);
                GameObject hurtbox = Build.Go("Hurtbox", go.transform);
                hurtbox.layer = LayerMask.NameToLayer("Hurtboxes");
                hurtbox.AddComponent<HurtboxScript>();
                Build.Box(hurtbox, new Vector3(0, Height / 2, 0), new Vector3(1.2f, Height, 1.2f), true);
                // Forward is +z; the limbs are turned so their -x points forward, as the sword
                // hitboxes expect (an offset of -11 thousandths lies ahead of the hand).
                Bone("Hips", go.transform, new Vector3(0, 1.7f, 0), false);
                Bone("Head", go.transform, new Vector3(0, 3.1f, 0), false);
                Bone("RightArm", go.transform, new Vector3(-0.4f, 2.6f, 0.2f), true);
                Bone("RightForeArm", go.transform, new Vector3(-0.35f, 2.3f, 0.4f), true);
                Bone("RightHand", go.transform, new Vector3(-0.3f, 2.2f, 0.6f), true);
                Bone("LeftHand", go.transform, new Vector3(0.3f, 2.2f, 0.6f), true);
                Bone("RightLeg", go.transform, new Vector3(-0.2f, 0.9f, 0.4f), true);
                Bone("LeftLeg", go.transform, new Vector3(0.2f, 0.9f, 0.4f), true);
                Bone("RightFoot", go.transform, new Vector3(-0.2f, 0.3f, 0.6f), true);
                fill(go, c);
            });
        }

        static void Bone(string name, Transform root, Vector3 at, bool turned)
        {
            GameObject bone = Build.Go(name, root, at, Vector3.one * BoneScale);
            if (turned) bone.transform.localRotation = Quaternion.Euler(0, 90, 0);
        }

        static void Model(string name, Transform parent, Vector3 at, Vector3 size, bool shown)
        {
            Build.Go(name, parent, at, size).AddComponent<MeshRenderer>().enabled = shown;
        }

        // The blade in the right hand (Mizuki's shows only while a move summons it).
        static void Sword(Transform root, bool shown)
        {
            Model("sword", root, new Vector3(-0.3f, 2.2f, 1.4f), new Vector3(0.1f, 0.2f, 1.6f), shown);
        }

        static void Body(GameObject go, bool gravity)
        {
            go.AddComponent<Rigidbody>().useGravity = gravity;
        }

        // ProjectileScript on the root, with a trigger on the Projectiles layer when it takes part
        // in projectile clashes.
        static void Projectile(GameObject go, bool clashes, Vector3 size, int weight)
        {
            go.layer = LayerMask.NameToLayer("Projectiles");
            ProjectileScript p = go.AddComponent<ProjectileScript>();
            p.weight = weight;
            p.destroyOnContact = true;
            if (clashes) Build.Box(go, Vector3.zero, size, true);
        }

        // The damage hitbox: a direct child with a trigger on the Hitboxes layer.
        static HitboxScript Hitbox(GameObject go, Vector3 center, Vector3 size, int damage, float knockbackX, float knockbackY, float stun)
        {
            GameObject child = Build.Go("Hitbox", go.transform);
            child.layer = LayerMask.NameToLayer("Hitboxes");
            Build.Box(child, center, size, true);
            HitboxScript h = child.AddComponent<HitboxScript>();
            h.damage = damage;
            h.knockbackX = knockbackX;
            h.knockbackY = knockbackY;
            h.stunTime = stun;
            h.endPercent = 1;
            return h;
        }

        static GameObject Shot(string name, bool clashes, Vector3 size, int damage, float knockbackX, float knockbackY, float stun, System.Action<GameObject> more)
        {
            return Build.Prefab(name, go =>
            {
                Projectile(go, clashes, size, 50);
                Hitbox(go, Vector3.zero, size, damage, knockbackX, knockbackY, stun);
                more(go);
            });
        }

        // A beam starts at the root and runs along its +x.
        static void Beam(GameObject go, float length)
        {
            Vector3 center = new Vector3(length / 2, 0, 0);
            go.GetComponent<BoxCollider>().center = center;
            foreach (Transform t in go.transform) t.GetComponent<BoxCollider>().center = center;
        }

        // Thrown by Mizuki and Pejiba; the code sets its size, weight, damage and speed.
        static GameObject PlasmaBall()
        {
            return Shot("PlasmaBall", true, Vector3.one * 1.5f, 340, 20, 0, 0.75f, go =>
            {
                Body(go, false);
                go.GetComponent<ProjectileScript>().isPlasmaBall = true;
            });
        }
    }
}
