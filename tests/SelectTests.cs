/*
 * Reaches the character select screen through the input editor's Play button. The tests then check
 * several things: the TeamController's teams, costumes and human flags; nameplate and ready texts
 * on screen; model colours read from materials; and favourites that persist through the data
 * folder. A wait follows each key so the screen updates before it is read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Tests.Play;

namespace Tests
{
    // The character select screen, driven with the default keys: player 1 WASD, U=LP, J=LK, I=MP,
    // K=MK, O=HP, Return=Start; player 2 arrows, Keypad4=LP, Keypad1=LK, KeypadEnter=Start.
    // The portrait row is Favorites, Random, MizukiSato, CaheWuwa, PejibaVa.
    public class SelectTests
    {
        /// <summary>
        /// Passing an earlier run's data folder starts a new run with that run's saved bindings and
        /// favourites.
        /// </summary>
        static Play ToSelect(string data = null) { return Play.ToInputEditor(1, data).Do("click Play", "wait"); }

        /// <summary>
        /// Picks the colour-swap component whose parent is the spawned clone of the named fighter;
        /// null when that model is not on screen.
        /// </summary>
        static ColorSwapScript Model(string name)
        {
            foreach (ColorSwapScript s in Object.FindObjectsOfType<ColorSwapScript>())
                if (s.transform.parent.name == name + "(Clone)") return s;
            return null;
        }

        /// <summary>
        /// One colour per material of the skinned mesh, in material order, so each index is one
        /// recolourable slot.
        /// </summary>
        static Color[] Colors(ColorSwapScript s)
        {
            List<Color> c = new List<Color>();
            foreach (Material m in s.GetComponent<SkinnedMeshRenderer>().materials) c.Add(m.color);
            return c.ToArray();
        }

        [Fact]
        public void BothTeamsReadyOpenTheBattleWithTheTeams()
        {
            // Side 1 picks MizukiSato, then Random, then readies. A following S sets Mizuki's
            // costume to index 0, Spear Into The Unknown, while the random slot keeps -1. Side 2
            // picks PejibaVa with LeftArrow and Keypad4 and readies with KeypadEnter.
            Play p = ToSelect().Do("D", "wait", "D", "wait", "U", "wait", "A", "wait", "U", "wait", "Return", "wait",
                "S", "wait", "Return", "wait", "LeftArrow", "wait", "Keypad4", "wait", "KeypadEnter", "wait");
            string screen = p.Screen();
            Assert.Contains("NameplateText: #1: Mizuki Sato /  / [Spear Into The Unknown]", screen);
            Assert.Contains("NameplateText: #2: ?????", screen);
            Assert.Contains("NameplateText: #1: Pejiba Va /  / [DEFAULT]", screen);
            Assert.Contains("PressStart1Text: READY!", screen);

            // With both sides ready, one more start loads the stage. The random slot stays "" in
            // team1, and the fighter drawn for it is kept in random1 and is one of the known
            // fighters.
            p.Do("KeypadEnter");
            Assert.Equal("ZebuguDiningRoom", p.Scene());
            TeamController t = Team();
            Assert.Equal(new[] { "MizukiSato", "" }, t.team1);
            Assert.Equal(new[] { 0, -1 }, t.costumes1);
            Assert.Single(t.random1);
            Assert.Contains(t.random1[0], Player.Assets.Fighters);
            Assert.Equal(new[] { "PejibaVa" }, t.team2);
            Assert.True(t.isHuman1 && t.isHuman2);
        }

        [Fact]
        public void ComputerSideUnreadyAndSlotRemoval()
        {
            Play p = ToSelect().Do("D", "wait", "D", "wait", "U", "wait", "D", "wait", "U", "wait", "Return", "wait", "I", "wait");
            Assert.Equal(new[] { "CaheWuwa" }, Team().team1);
            // O hands side 2 to the computer, which fills a team of one to five and is ready at
            // once. Keypad1 then unreadies side 2 and J unreadies side 1, and readying again still
            // starts with side 2 under computer control.
            p.Do("O", "wait");
            Assert.False(Team().isHuman2);
            Assert.InRange(Team().team2.Count, 1, 5);
            Assert.Contains("PressStart2Text: READY!", p.Screen());
            p.Do("Keypad1", "wait", "Return", "wait", "J", "wait");
            Assert.Contains("PressStart1Text: Press [START]", p.Screen());
            Assert.Contains("PressStart2Text: Press [START]", p.Screen());
            p.Do("Return", "wait", "KeypadEnter");
            Assert.Equal("ZebuguDiningRoom", p.Scene());
            Assert.False(Team().isHuman2);
        }

        [Fact]
        public void CostumesRecolourTheModelAndWrapAround()
        {
            Play p = ToSelect().Do("D", "wait", "D", "wait", "U", "wait", "Return", "wait");
            ColorSwapScript mizuki = Model("MizukiSato");
            Color[] defaults = Colors(mizuki);
            Assert.Equal(13, defaults.Length);

            // From the default, W wraps back to Photonegative. Two S steps then pass the default
            // and land on Spear Into The Unknown, and W returns exactly to the saved defaults.
            p.Do("W", "wait");
            Assert.Contains("[Photonegative]", p.Screen());
            p.Do("S", "wait", "S", "wait");
            Assert.Contains("[Spear Into The Unknown]", p.Screen());
            Assert.Equal(new Color(1f, 0.83f, 0f), Colors(mizuki)[0]);
            Assert.Equal(new Color(0.99f, 0.78f, 0.54f), Colors(mizuki)[12]);
            p.Do("W", "wait");
            Assert.Equal(defaults, Colors(mizuki));

            // A random slot knows no costumes: cycling keeps it at the default.
            p.Do("J", "wait", "A", "wait", "U", "wait", "Return", "wait", "A", "wait", "W", "wait");
            Assert.Equal(new[] { -1, -1 }, Team().costumes1);
            Assert.Contains("NameplateText: #2: ?????", p.Screen());

            // An 11-colour costume on the 13-colour model leaves the last two at their defaults,
            // whether it follows a 13-colour costume or the default look.
            ColorSwapScript mixed = Player.Assets.ColorSwapChild("MizukiSato", new GameObject().transform).GetComponent<ColorSwapScript>();
            // Index 0 names the 11-colour Super costume. Moving to it from the 13-colour index 1
            // and from the default -1 both must reset slots 11 and 12, so no colour is left over
            // from the previous look.
            mixed.replacementNames = new List<string> { "Super", "Spear Into The Unknown" };
            mixed.setAltCostume(1);
            mixed.setAltCostume(0);
            Assert.Equal(new Color(1f, 0.91f, 0.54f), Colors(mixed)[0]);
            Assert.Equal(defaults[12], Colors(mixed)[12]);
            mixed.setAltCostume(-1);
            mixed.setAltCostume(0);
            Assert.Equal(new Color(1f, 0.91f, 0.54f), Colors(mixed)[0]);
            Assert.Equal(defaults[11], Colors(mixed)[11]);
        }

        [Fact]
        public void FavouritesSurviveARestartBrowseAndRemove()
        {
            // After readying, K stores the current lineup with its costume as a favourite, twice
            // here; the data folder carries them into the new run q.
            Play p = ToSelect().Do("D", "wait", "D", "wait", "U", "wait", "Return", "wait", "S", "wait", "S", "wait", "K", "wait",
                "J", "wait", "D", "wait", "U", "wait", "Return", "wait", "K", "wait");

            // U on the Favorites portrait loads the first saved lineup, S steps to the second with
            // Mizuki in costume 1, and W steps back.
            Play q = ToSelect(p.data).Do("U", "wait");
            Assert.Equal(new[] { "MizukiSato" }, Team().team1);
            q.Do("S", "wait");
            Assert.Equal(new[] { "MizukiSato", "CaheWuwa" }, Team().team1);
            Assert.Equal(new[] { 1, -1 }, Team().costumes1);
            Assert.Contains("[Roy]", q.Screen());
            q.Do("W", "wait");
            Assert.Equal(new[] { "MizukiSato" }, Team().team1);
            q.Do("Return", "wait", "S", "wait");
            Assert.Contains("[G.]", q.Screen());
            q.Do("J", "wait", "U", "wait");

            q.Do("I", "wait");
            Assert.Equal(new[] { "MizukiSato", "CaheWuwa" }, Team().team1);
            q.Do("I", "wait 3");
            Assert.Empty(Team().team1);
            Assert.DoesNotContain("Nameplate", q.Screen());
            Assert.Equal("NULL", PlayerPrefs.GetString("FavoriteNames0_0"));

            // With no favourites saved, the Favorites portrait does nothing.
            q.Do("U", "wait", "Return", "wait");
            Assert.Empty(Team().team1);
            Assert.DoesNotContain("PressCPUText", q.Screen());
        }

        [Fact]
        public void ComingBackKeepsTheRosterInLineupEditing()
        {
            // The wait of 60 frames lets the select screen's effects appear before the scene is
            // reloaded.
            Play p = ToSelect().Do("D", "wait", "D", "wait", "U", "wait", "RightArrow", "wait", "Keypad4", "wait", "wait 60");
            Assert.NotEmpty(Object.FindObjectsOfType<CSSEffectScript>());

            // Reloading the select scene must not add a second TeamController, and side 1's
            // fighter, costume and the second nameplate come back as they were.
            SceneManager.LoadScene("CharacterSelectScreen");
            p.Do("wait 2", "S", "wait");
            Assert.Single(Object.FindObjectsOfType<TeamController>());
            Assert.Equal(new[] { "MizukiSato" }, Team().team1);
            Assert.Contains("[Spear Into The Unknown]", p.Screen());
            Assert.Contains("NameplateText: #1: ?????", p.Screen());
        }
    }
}
