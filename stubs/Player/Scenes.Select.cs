// Stand-in for the CharacterSelectScreen scene file: its objects, built in code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    static partial class Scenes
    {
        internal static void CharacterSelect()
        {
            MainCamera();
            GameObject background = Build.Go("CSSBackground", null, new Vector3(0, 0, 20), new Vector3(40, 25, 1));
            background.AddComponent<MeshRenderer>().material = Art.Material("CSSBackground", Color.white);
            CSSBackgroundScript effects = background.AddComponent<CSSBackgroundScript>();
            effects.effectPrefab = Assets.cssEffect;
            effects.shiftSpeed = 10;
            effects.numChoices = 5;

            Canvas canvas = Build.Canvas();
            Build.Image("Background", canvas.transform).gameObject.AddComponent<RandomColorScript>();
            StartButton("PressStart1", canvas.transform);
            StartButton("PressStart2", canvas.transform);
            Build.Image("PressCPUImage", canvas.transform);
            Build.Text("PressCPUText", canvas.transform, "PLAYER 1: PRESS [HEAVY PUNCH] FOR A CPU OPPONENT");
            foreach (string ui in new[] { "FavoritesUI", "LineupUI", "SelectUI" })
            {
                Build.Ui(ui + "1", canvas.transform);
                Build.Ui(ui + "2", canvas.transform);
            }
            BackButton back = Build.Button("Back", canvas.transform, "BACK", null).AddComponent<BackButton>();
            back.sceneToGoTo = "InputEditorScene";
            Build.clicks[back.gameObject] = back.goBack;

            TeamController team = Build.Go("TeamController").AddComponent<TeamController>();
            team.team1 = new List<string>();
            team.team2 = new List<string>();
            team.costumes1 = new List<int>();
            team.costumes2 = new List<int>();
            team.random1 = new List<string>();
            team.random2 = new List<string>();

            CharacterSelectScript select = Build.Go("CharacterSelect").AddComponent<CharacterSelectScript>();
            select.portraitPrefab = Assets.portrait;
            select.nameplatePrefab = Assets.nameplate;
            select.questionMarkPrefab = Assets.questionMark;
            select.favoritesPortrait = Art.Sprite("FavoritesPortrait");
            select.randomPortrait = Art.Sprite("RandomPortrait");
            select.select1 = Art.Sprite("Select1");
            select.select2 = Art.Sprite("Select2");
            select.characters = new List<GameObject>(Assets.selectChars);
        }

        // A greyed button whose colours the select script tints, with its label on a child.
        static void StartButton(string name, Transform parent)
        {
            GameObject go = Build.Ui(name, parent);
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            Build.Text(name + "Text", go.transform, "Press [START]");
        }
    }
}
