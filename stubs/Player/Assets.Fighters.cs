// Stand-in for the fighter prefabs (Resources/Prefabs/Playable): model, bones, animator and stats.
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
            SharedProjectiles();
            Resources.Register("Prefabs/Playable/MizukiSato", Fighter<MizukiSatoController>("MizukiSato", MizukiStates, (go, c) =>
            {
                c.groundSpeed = 0.5f;
                c.airSpeed = 0.5f;
                c.special = 1;
                c.defense = -0.5f;
                MizukiProjectiles(c);
                Sword(go.transform, false);
                foreach (string bow in new[] { "bow", "bow.001", "bow.002", "bow.003" })
                    Model(bow, go.transform, new Vector3(0.3f, 1.8f, 0.8f), new Vector3(0.1f, 1.5f, 0.1f), false);
            }));
            Resources.Register("Prefabs/Playable/CaheWuwa", Fighter<CaheWuwaController>("CaheWuwa", CaheStates, (go, c) =>
            {
                c.normal = 1;
                c.defense = 0.5f;
                c.clash = 1;
                c.ultDamage = 0.5f;
                // The blade hitboxes lie along -x of the arm bones: turned, -x points forward.
                Turn(go, new Vector3(0, 90, 0), "RightArm", "RightForeArm", "RightHand", "LeftHand", "RightLeg", "LeftLeg");
                CaheProjectiles(c);
                Sword(go.transform, true);
            }));
            Resources.Register("Prefabs/Playable/PejibaVa", Fighter<PejibaVaController>("PejibaVa", PejibaStates, (go, c) =>
            {
                c.special = 0.5f;
                c.energySaver = 0.5f;
                c.airSpeed = 0.5f;
                c.resist = 0.5f;
                // The air grab holds the opponent along +z of the right hand: turned, it points down.
                Turn(go, new Vector3(90, 0, 0), "RightHand");
                PejibaProjectiles(c);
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
                // Forward is +z. Each fighter turns the bones whose offsets need it.
                Bone("Hips", go.transform, new Vector3(0, 1.6f, 0));
                Bone("Head", go.transform, new Vector3(0, 3.1f, 0));
                Bone("RightArm", go.transform, new Vector3(-0.4f, 2.3f, 0.2f));
                Bone("RightForeArm", go.transform, new Vector3(-0.35f, 2f, 0.4f));
                Bone("RightHand", go.transform, new Vector3(-0.3f, 1.8f, 0.6f));
                Bone("LeftHand", go.transform, new Vector3(0.3f, 1.8f, 0.6f));
                Bone("RightLeg", go.transform, new Vector3(-0.2f, 1.2f, 0.4f));
                Bone("LeftLeg", go.transform, new Vector3(0.2f, 1.2f, 0.4f));
                Bone("RightFoot", go.transform, new Vector3(-0.2f, 0.3f, 0.6f));
                fill(go, c);
            });
        }

        static void Bone(string name, Transform root, Vector3 at)
        {
            Build.Go(name, root, at, Vector3.one * BoneScale);
        }

        static void Turn(GameObject root, Vector3 euler, params string[] bones)
        {
            foreach (Transform t in root.transform)
                if (System.Array.IndexOf(bones, t.gameObject.name) >= 0) t.localRotation = Quaternion.Euler(euler);
        }

        static void Model(string name, Transform parent, Vector3 at, Vector3 size, bool shown)
        {
            // Unity draws nothing for a MeshRenderer that has no MeshFilter and mesh. So, unlike a
            // real model part, this object carries only its transform and the enabled flag.
            Build.Go(name, parent, at, size).AddComponent<MeshRenderer>().enabled = shown;
        }

        // The blade in the right hand (Mizuki's shows only while a move summons it).
        static void Sword(Transform root, bool shown)
        {
            Model("sword", root, new Vector3(-0.3f, 1.8f, 1.4f), new Vector3(0.1f, 0.2f, 1.6f), shown);
        }
    }
}
