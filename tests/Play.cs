using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

// The engine stand-in holds statics, so the tests that drive it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Starts the player on a fresh data folder and drives it step by step, as a user would.
    class Play
    {
        internal readonly Game game;
        internal readonly StringWriter output = new StringWriter();
        internal readonly string data;

        internal Play(int seed = 1, string dataFolder = null)
        {
            data = dataFolder ?? Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
            game = new Game(output, seed, data);
        }

        internal Play Do(params string[] steps)
        {
            foreach (string s in steps) game.Step(s);
            // A script's exception is logged and the game goes on, as in Unity; a test fails on it.
            Assert.DoesNotContain("[exception]", output.ToString());
            return this;
        }

        internal string Screen() { return game.Screen(); }
        internal string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }

        // The fighter on side 1 (true) or side 2, and the battle's or select screen's team controller.
        internal static BattleController F(bool p1) { return CameraController.currentCam.getPlayer(p1).GetComponent<BattleController>(); }
        internal static TeamController Team() { return UnityEngine.Object.FindObjectOfType<TeamController>(); }

        // Title, then the input editor.
        internal static Play ToInputEditor(int seed = 1, string dataFolder = null)
        {
            return new Play(seed, dataFolder).Do("Space", "wait 2");
        }

        // A battle started directly, as the select screen leaves it ("" is a random slot);
        // human2 false gives side 2 to the computer.
        internal static Play ToBattle(string[] team1, string[] team2, bool human2 = true, int seed = 1)
        {
            Play p = new Play(seed);
            Scenes.StartBattle(team1, team2, true, human2);
            return p;
        }
    }
}
