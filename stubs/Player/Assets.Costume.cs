// Stand-in for the fighters' model files: the mesh child that carries ColorSwapScript, with
// plain materials in the character's default colours.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    static partial class Assets
    {
        // The costumes each fighter knows, in setAltCostume order. The catalogue in ColorSwapScript
        // holds three groups by palette length (11, 10 and 13 colours); one group a fighter.
        static readonly Dictionary<string, string[]> Costumes = new Dictionary<string, string[]>
        {
            { "PejibaVa", new[] { "Super", "Regal", "Outburst", "Pejiba Va With Blue Hair Dye", "Rose Gold", "Scholar", "Future", "Punk", "Photosynthesis" } },
            { "CaheWuwa", new[] { "Legendary", "Mirror World", "Condensation", "Strawberry", "Feudal", "Monk", "Beast Hunter", "Ares", "Dark Swordsman" } },
            { "MizukiSato", new[] { "Spear Into The Unknown", "Roy", "G.", "Biv", "Opal", "Twilight", "Midas", "CMYK", "Photonegative" } },
        };

        static readonly Dictionary<string, int> PaletteSize = new Dictionary<string, int> { { "PejibaVa", 11 }, { "CaheWuwa", 10 }, { "MizukiSato", 13 } };

        // The direct child of a character root with ColorSwapScript, and a skinned mesh wearing one
        // material per default colour. Unknown names (the "?" model) get no costumes and no colours.
        internal static GameObject ColorSwapChild(string charName, Transform parent)
        {
            GameObject body = Build.Go("Body", parent);
            int n = PaletteSize.ContainsKey(charName) ? PaletteSize[charName] : 0;
            Material[] colors = new Material[n];
            for (int i = 0; i < n; i++)
                colors[i] = Art.Material(charName + "Color" + (char)('A' + i), Color.HSVToRGB((float)i / n, 0.4f, 0.6f + 0.03f * i));
            ColorSwapScript swap = body.AddComponent<ColorSwapScript>();
            swap.defaultColors = colors;
            swap.replacementNames = new List<string>(Costumes.ContainsKey(charName) ? Costumes[charName] : new string[0]);
            body.AddComponent<SkinnedMeshRenderer>().materials = colors;
            return body;
        }
    }
}
