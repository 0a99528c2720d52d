// Stand-in for the ZebuguDiningRoom scene file: its objects, built in code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    static partial class Scenes
    {
        internal static void Battle()
        {
            StageControl stage = Build.Go("Stage").AddComponent<StageControl>();
            stage.minX = -10;
            stage.maxX = 10;
            stage.ground = 0;
            Solid("Floor", "StageLayer", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 20));
            Solid("LeftWall", "BoundaryWalls", new Vector3(-25, 10, 0), new Vector3(2, 40, 20));
            Solid("RightWall", "BoundaryWalls", new Vector3(25, 10, 0), new Vector3(2, 40, 20));

            Camera main = Build.Camera("Main Camera", true, new Vector3(0, 6.5f, -18.97f));
            main.gameObject.AddComponent<CameraController>();
            main.gameObject.AddComponent<CameraScale>();
            Build.Camera("P1FocusCamera", false, Vector3.zero).gameObject.AddComponent<CameraFollow>().GetComponent<Camera>().enabled = false;
            Build.Camera("P2FocusCamera", false, Vector3.zero).gameObject.AddComponent<CameraFollow>().GetComponent<Camera>().enabled = false;
            Build.Camera("CloseUpCamera", false, Vector3.zero).gameObject.AddComponent<CloseUpCameraScript>().GetComponent<Camera>().enabled = false;
            Build.Go("BattleStartCameras").AddComponent<BattleStartCameras>();

            GameObject box = Build.Go("Jukebox");
            box.AddComponent<AudioSource>();
            box.AddComponent<Jukebox>().sfxPlayer = Assets.sfxPlayer;

            Canvas canvas = Build.Canvas();
            Hud("HUD1", canvas.transform, true);
            Hud("HUD2", canvas.transform, false);
            Pause(canvas.transform);
        }

        static void Solid(string name, string layer, Vector3 position, Vector3 size)
        {
            GameObject go = Build.Go(name);
            go.layer = LayerMask.NameToLayer(layer);
            go.transform.position = position;
            Build.Box(go, Vector3.zero, size);
        }

        // One team's HUD; HUDController meets each group in order (Icon, Icon1, ...) as siblings.
        static void Hud(string name, Transform canvas, bool team)
        {
            Transform hud = Build.Ui(name, canvas).transform;
            hud.gameObject.AddComponent<HUDController>().team = team;
            for (int i = 0; i < 5; i++) Build.Image("Icon" + (i == 0 ? "" : "" + i), hud);
            for (int i = 0; i < 5; i++) Bar("Health" + (i == 0 ? "" : "" + i), hud);
            for (int i = 0; i < 5; i++) Bar("Energy" + (i == 0 ? "" : "" + i), hud);
            for (int i = 1; i <= 3; i++) Build.Image("UltStar" + i + "_Front", hud);
            for (int i = 1; i <= 4; i++)
                for (int j = 1; j <= 3; j++) Build.Image("UltStar" + i + "_" + j, hud);
            Build.Text("Name", hud);
            Build.Text("HealthText", hud);
            Build.Text("EnergyText", hud);
            Build.Text("ComboCounter", hud);
            Build.Text("WinText", hud, team ? "PLAYER 1 WINS!" : "PLAYER 2 WINS!");
            Build.Text("ClashText", hud, "CLASH!");
        }

        // A slider in Unity's default layout: Background, Fill Area/Fill.
        static void Bar(string name, Transform parent)
        {
            GameObject bar = Build.Ui(name, parent);
            bar.AddComponent<Slider>().value = 1;
            Build.Image("Background", bar.transform);
            Build.Image("Fill", Build.Ui("Fill Area", bar.transform).transform);
        }

        static void Pause(Transform canvas)
        {
            GameObject pause = Build.Image("PauseMenu", canvas).gameObject;
            pause.AddComponent<PauseScript>();
            Build.Text("PauseHeader", pause.transform, "PAUSED");
            Build.Text("Text", pause.transform, "RESUME");
            Build.Text("Text (1)", pause.transform, "COMMAND LIST");
            Build.Text("Text (2)", pause.transform, "QUIT");
            GameObject list = Build.Image("CommandListBack", pause.transform).gameObject;
            list.AddComponent<CommandListScript>().icons = System.Array.ConvertAll(new[] { "Forward", "LP", "LK", "MP", "MK", "HP", "HK" }, Art.Sprite);
            for (int row = 1; row <= 6; row++)
            {
                Transform r = Build.Ui("MoveUI" + row, list.transform).transform;
                Build.Text("moveNameLeft", r);
                Build.Text("moveNameRight", r);
                Build.Text("OrText", r, "OR").enabled = false;
                Build.Text("GroundAirText", r);
                for (int i = 1; i <= 9; i++) Build.Image("MoveIcon" + i, r);
                for (int i = 1; i <= 3; i++) Build.Image("StarIcon" + i, r);
            }
            list.transform.localPosition = new Vector3(0, -1000, 0);
        }

        // Starts the battle directly, as the select screen would leave it: a kept TeamController
        // (and the input manager the human sides read), then the scene load.
        internal static void StartBattle(string[] team1, string[] team2, bool human1, bool human2)
        {
            if (Object.FindObjectOfType<TeamUtility.IO.InputManager>() == null)
                Build.Go("InputManager").AddComponent<TeamUtility.IO.InputManager>();
            TeamController team = Build.Go("TeamController").AddComponent<TeamController>();
            team.team1 = new List<string>(team1);
            team.team2 = new List<string>(team2);
            team.costumes1 = new List<int>();
            team.costumes2 = new List<int>();
            foreach (string s in team1) team.costumes1.Add(-1);
            foreach (string s in team2) team.costumes2.Add(-1);
            team.random1 = Randoms(team1);
            team.random2 = Randoms(team2);
            team.isHuman1 = human1;
            team.isHuman2 = human2;
            Engine.LoadSceneNow("ZebuguDiningRoom");
        }

        static List<string> Randoms(string[] team)
        {
            string[] names = { "MizukiSato", "CaheWuwa", "PejibaVa" };
            List<string> r = new List<string>();
            foreach (string s in team) if (s.Length == 0) r.Add(names[Random.Range(0, names.Length)]);
            return r;
        }
    }
}
