// Stand-in for the game's Resources folder and prefab assets: what the scripts load by name,
// registered once when the player starts.
using UnityEngine;

namespace Player
{
    static partial class Assets
    {
        internal static GameObject sfxPlayer;

        internal static void Register()
        {
            sfxPlayer = Build.Prefab("SfxPlayer", go =>
            {
                go.AddComponent<AudioSource>();
                go.AddComponent<SoundEffectPlayerScript>();
            });
            Resources.Register("Music/plasmaBlaster", Art.Clip("plasmaBlaster", 141.5f));
            Resources.Register("IceMat", Art.Material("IceMat", new Color(0.6f, 0.85f, 1f)));
            foreach (string s in Sounds) Resources.Register("Sounds/" + s, Art.Clip(s, 0.5f));
            RegisterSelect();
            RegisterFighters();
        }

        static readonly string[] MizukiSounds =
        {
            "MizukiSato/chargeFruit",
            "MizukiSato/chargeHeart",
            "MizukiSato/chargePlasma",
            "MizukiSato/chargePlasma2",
            "MizukiSato/chargeShadow1",
            "MizukiSato/chargeShadow2",
            "MizukiSato/chargeShadow3",
            "MizukiSato/chargeShadow4",
            "MizukiSato/cloudDodge",
            "MizukiSato/fireLanding",
            "MizukiSato/fireShoot",
            "MizukiSato/freezing",
            "MizukiSato/imRubberYoureGlue",
            "MizukiSato/shootBow",
            "MizukiSato/shootElectric",
            "MizukiSato/shootHeart",
            "MizukiSato/shootPlasma",
            "MizukiSato/shootPlasma2",
            "MizukiSato/summonBow",
            "MizukiSato/summonSword",
            "MizukiSato/swordExists1",
            "MizukiSato/swordExists2",
            "MizukiSato/windPunch1",
            "MizukiSato/windPunch2",
            "MizukiSato/windRushStart",
            "MizukiSato/holoDisappear"
        };

        static string[] Sounds
        {
            get
            {
                System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
                for (int i = 0; i <= 15; i++) names.Add("hit" + i);
                names.Add("block1");
                names.AddRange(new[] { "CaheWuwa/charge1", "CaheWuwa/shoot1", "CaheWuwa/shoot2" });
                for (int i = 1; i <= 4; i++) names.Add("PejibaVa/charge" + i);
                for (int i = 1; i <= 5; i++) names.Add("PejibaVa/shoot" + i);
                names.AddRange(MizukiSounds);
                return names.ToArray();
            }
        }
    }
}
