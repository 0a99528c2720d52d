// Stand-in for the title and input editor scene files: their objects, built in code.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    static partial class Scenes
    {
        static readonly string[] Buttons = { "LightPunch", "LightKick", "MedPunch", "MedKick", "HeavyPunch", "HeavyKick", "Start", "RotateParty", "Swap" };

        static void MainCamera()
        {
            Camera cam = Build.Camera("Main Camera", true, new Vector3(0, 1, -10));
            cam.gameObject.AddComponent<CameraScale>();
        }

        internal static void Title()
        {
            MainCamera();
            Canvas canvas = Build.Canvas();
            Build.Text("TitleText", canvas.transform, "PRESS ANY BUTTON");
            Build.Go("Title").AddComponent<TitlePressAnyButton>();
        }

        internal static void InputEditor()
        {
            Build.Go("InputManager").AddComponent<TeamUtility.IO.InputManager>();
            MainCamera();
            Canvas canvas = Build.Canvas();
            Build.Image("Background", canvas.transform).gameObject.AddComponent<RandomColorScript>();
            GameObject panel = Build.Ui("Panel", canvas.transform);
            GameObject select = Build.Ui("SelectPanel", panel.transform);
            Build.Text("SelectPanelText", select.transform, "PRESS A KEY (BACKSPACE CANCELS, ESCAPE UNBINDS)");
            MyInput input = Build.Go("MyInput").AddComponent<MyInput>();

            foreach (string player in new[] { "_1", "_2" })
            {
                foreach (string dir in new[] { "Horizontal", "Vertical" })
                {
                    Rebind(canvas, dir + player, "+", true, true);
                    Rebind(canvas, dir + player, "-", true, false);
                    if (player == "_1") Rebind(canvas, dir + player, "Joy", false, true);
                    Toggle invert = Build.Ui(dir + player + " Invert", canvas.transform).AddComponent<Toggle>();
                    ShowToggledInvert show = invert.gameObject.AddComponent<ShowToggledInvert>();
                    show.myAxis = dir + player;
                    Build.clicks[invert.gameObject] = show.SetInvertToggle;
                }
                foreach (string b in Buttons)
                {
                    Rebind(canvas, b + player, "Key", true, true);
                    if (player == "_1") Rebind(canvas, b + player, "Joy", false, true);
                    Build.Image(b + player + " Light", canvas.transform).gameObject.AddComponent<LightUpButton>().buttonName = b + player;
                }
            }

            PlayButton play = Build.Button("Play", canvas.transform, "PLAY", null).AddComponent<PlayButton>();
            Build.clicks[play.gameObject] = play.Play;
            BackButton back = Build.Button("Back", canvas.transform, "BACK", null).AddComponent<BackButton>();
            back.sceneToGoTo = Game.TitleScene;
            Build.clicks[back.gameObject] = back.goBack;
            Build.Button("Reset", canvas.transform, "RESET", input.ResetInputs);
        }

        static void Rebind(Canvas canvas, string axis, string which, bool keyOrJoy, bool direction)
        {
            GameObject button = Build.Button(axis + " " + which, canvas.transform, "", null);
            InputButtonScript script = button.AddComponent<InputButtonScript>();
            script.axis = axis;
            script.keyOrJoy = keyOrJoy;
            script.direction = direction;
            Build.clicks[button] = script.startChecking;
        }
    }
}
