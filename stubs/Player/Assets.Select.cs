// Stand-in for the select screen's prefabs and Resources/Prefabs/CharacterSelect models.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    static partial class Assets
    {
        internal static readonly string[] Fighters = { "MizukiSato", "CaheWuwa", "PejibaVa" };
        internal static GameObject portrait, nameplate, questionMark, cssEffect;
        internal static List<GameObject> selectChars;

        static void RegisterSelect()
        {
            selectChars = new List<GameObject>();
            foreach (string name in Fighters)
            {
                string n = name;
                Resources.Register("Prefabs/CharacterSelect/" + n, Build.Prefab(n, go => ColorSwapChild(n, go.transform)));
                selectChars.Add(Build.Prefab(n + "Data", go =>
                {
                    SelectCharData data = go.AddComponent<SelectCharData>();
                    data.charName = n;
                    data.portrait = Art.Sprite(n + "Portrait");
                }));
            }
            // The Image gets no sprite here, so Unity draws it as a plain rectangle in its colour
            // rather than as portrait art.
            portrait = Build.Prefab("Portrait", go => go.AddComponent<Image>(), true);
            nameplate = Build.Prefab("Nameplate", go =>
            {
                go.AddComponent<Image>();
                go.AddComponent<Button>();
                Build.Text("NameplateText", go.transform);
            }, true);
            questionMark = Build.Prefab("QuestionMark", go =>
            {
                go.AddComponent<SpriteRenderer>().sprite = Art.Sprite("QuestionMark");
                go.AddComponent<RandomCharacterSelection>();
                ColorSwapChild("?", go.transform);
            });
            cssEffect = Build.Prefab("CSSEffect", go =>
            {
                go.AddComponent<SpriteRenderer>();
                go.AddComponent<CSSEffectScript>().sprites = Art.Sprites("Effect", 56);
                go.AddComponent<EffectMoveScript>();
            });
        }
    }
}
