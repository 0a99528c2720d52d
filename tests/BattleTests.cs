using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Play;

namespace Tests
{
    // The battle scene, driven with the default keys: player 1 WASD (W up), U=LP J=LK I=MP K=MK
    // O=HP L=HK Return=Start Q=RotateParty E=Swap; player 2 arrows, Keypad4=LP ... Keypad9=Swap.
    // The intro cameras hold the controls for the first 5 seconds (300 frames).
    public class BattleTests
    {
        static readonly string[] Mizuki = { "MizukiSato" }, Cahe = { "CaheWuwa" }, Pejiba = { "PejibaVa" };

        /// <summary>
        /// Returns the first screen line with this prefix, trailing whitespace trimmed, or null if
        /// none matches.
        /// </summary>
        static string Line(Play p, string start)
        {
            foreach (string l in p.Screen().Split('\n')) if (l.StartsWith(start)) return l.TrimEnd();
            return null;
        }

        // A HUD part by its side (HUD1 or HUD2) and name.
        static GameObject Hud(string side, string name)
        {
            // Both HUDs use the same child names, so the parent's name is what picks the side.
            foreach (GameObject go in Engine.SceneObjects())
                if (go.name == name && go.transform.parent != null && go.transform.parent.name == side) return go;
            return null;
        }

        // After the intro, player 1 walks (stick at 0.4) at player 2 until the gap is left, then
        // slides to a stop.
        static Play Close(Play p, float gap)
        {
            // Waiting 310 frames clears the 300-frame intro. The walk stops after 600 frames even
            // if the gap never closes, and the last 70 frames let the slide end.
            p.Do("wait 310");
            for (int i = 0; i < 600 && F(false).transform.position.x - F(true).transform.position.x > gap; i++) p.Do("joy_0_axis_0=0.4");
            return p.Do("wait 70");
        }

        [Fact]
        public void BattleStartsWithLeadsFacingEachOtherAndTheHud()
        {
            // An empty name is a random slot.
            Play p = Play.ToBattle(new[] { "MizukiSato", "" }, Pejiba).Do("wait 2");
            Assert.Matches(@"P1 at \(-10.00, 0.00\) facing right action Idle health 30000/30000 energy 30000/30000", Line(p, "fighter"));
            Assert.Matches(@"PejibaVa P2 at \(10.00, 0.00\) facing left action Idle health 60000/60000", Line(p, "fighter PejibaVa"));
            string s = p.Screen();
            Assert.Contains("HealthText: 30000/30000", s);
            Assert.Contains("Health1 [slider] 1.00", s);
            Assert.Contains("Name: PejibaVa", s);
            Assert.True(Hud("HUD1", "Icon1").GetComponent<Image>().enabled);
            Assert.False(Hud("HUD1", "Icon2").GetComponent<Image>().enabled);
            Assert.False(Hud("HUD2", "Icon1").GetComponent<Image>().enabled);
            Assert.Equal(F(false).icon, Hud("HUD2", "Icon").GetComponent<Image>().sprite);
            Assert.Equal(Color.black, Hud("HUD1", "UltStar1_1").GetComponent<Image>().color);

            CameraController cam = CameraController.currentCam;
            Assert.True(cam.p1focus.enabled);
            // From frame 2, the two 160-frame waits end at frames 162 and 322. The intro cameras
            // go player 1 close-up, then player 2, then the main camera once the intro is over.
            p.Do("wait 160");
            Assert.True(cam.p2focus.enabled && !cam.p1focus.enabled);
            p.Do("wait 160");
            Assert.True(cam.GetComponent<Camera>().enabled && !cam.p2focus.enabled);

            // The leads start on the stage's ground level.
            Play q = Play.ToBattle(Mizuki, Pejiba);
            // The ground is set before the first frame so the leads spawn on it. The y checks
            // allow one decimal place.
            Object.FindObjectOfType<StageControl>().ground = 3;
            q.Do("wait");
            Assert.Equal(3, F(true).transform.position.y, 1);
            Assert.Equal(3, F(false).transform.position.y, 1);
        }

        // Through the select screen: Mizuki Sato and a random slot against Pejiba Va.
        [Fact]
        public void TheSelectScreenStartsTheBattleWithItsRandomSlotFilled()
        {
            // The keys pick MizukiSato and Random for player 1 and PejibaVa for player 2. The
            // first KeypadEnter readies player 2 and the second starts the battle.
            Play p = Play.ToInputEditor().Do("click Play", "wait", "D", "wait", "D", "wait", "U", "wait", "A", "wait", "U", "wait",
                "Return", "wait", "S", "wait", "Return", "wait", "LeftArrow", "wait", "Keypad4", "wait", "KeypadEnter", "wait", "KeypadEnter", "wait 2");
            Assert.Contains("fighter MizukiSato P1 at (-10.00, 0.00) facing right action Idle health 30000/30000", p.Screen());
            Assert.Contains("fighter PejibaVa P2 at (10.00, 0.00) facing left action Idle health 60000/60000", p.Screen());
            Assert.Equal(2, Team().getTeam(true).Count);
            Assert.NotNull(Team().getTeam(true)[1]);
        }

        [Fact]
        public void RandomSlotsGetCostumesNoOtherCopyOfTheFighterWears()
        {
            string[] five = { "", "", "", "", "" };
            // Five random slots a side with a fixed seed, so the draw repeats. Every name plus
            // costume pair must be unique across both teams.
            Play.ToBattle(five, five, seed: 7).Do("wait 2");
            TeamController t = Team();
            HashSet<string> worn = new HashSet<string>();
            for (int i = 0; i < 5; i++)
            {
                Assert.True(worn.Add(t.getTeam(true)[i].name + t.costumes1[i]));
                Assert.True(worn.Add(t.getTeam(false)[i].name + t.costumes2[i]));
            }
        }

        [Fact]
        public void FightersRunWalkBackJumpCrouchAndLand()
        {
            // Holding D for 20 frames runs rather than walks. Holding A afterwards backs away
            // while still facing right.
            Play p = Play.ToBattle(Mizuki, Cahe).Do("wait 310", "D 20");
            Assert.Contains("action Run", Line(p, "fighter MizukiSato"));
            float x = F(true).transform.position.x;
            Assert.True(x > -6, "ran to " + x);
            p.Do("A 20");
            Assert.Contains("facing right action WalkBack", Line(p, "fighter MizukiSato"));
            Assert.True(F(true).transform.position.x < x);
            p.Do("S 10");
            Assert.Contains("action Crouch", Line(p, "fighter MizukiSato"));
            p.Do("W 3", "wait 30");
            Assert.Contains("action GoUp", Line(p, "fighter MizukiSato"));
            Assert.True(F(true).transform.position.y > 3);
            // Both waits give up after 600 frames, so a fighter that never falls or lands fails
            // the assertion instead of hanging.
            for (int i = 0; i < 600 && F(true).getCurrentAction().getActionName() != "Fall"; i++) p.Do("wait");
            Assert.Equal("Fall", F(true).getCurrentAction().getActionName());
            for (int i = 0; i < 600 && !F(true).getIsOnGround(); i++) p.Do("wait");
            p.Do("wait 20");
            Assert.Matches(@"at \(-?\d+.\d\d, 0.00\) facing right action Idle", Line(p, "fighter MizukiSato"));
        }

        [Fact]
        public void SongKeyFollowsTimeAndLoops()
        {
            // At 60 frames per second the last check is at frame 8520, about 142 s, yet the track
            // time is near 40 s and the key is back to its frame-60 value, so the song has looped.
            Play p = Play.ToBattle(Mizuki, Cahe).Do("wait 60");
            Assert.Equal(-2, Jukebox.getKey());
            p.Do("wait 120");
            Assert.Equal(-6, Jukebox.getKey());
            p.Do("wait 90");
            Assert.Equal(-4, Jukebox.getKey());
            p.Do("wait 8250");
            AudioSource music = Jukebox.myBox.GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            Assert.InRange(music.time, 39.5f, 41f);
            Assert.Equal(-2, Jukebox.getKey());
        }

        [Fact]
        public void AHitDamagesButHoldingBackBlocks()
        {
            // A 1.5 gap is in light punch range. 60000 - 59657 gives 343 damage from one hit.
            Play p = Close(Play.ToBattle(Mizuki, Cahe), 1.5f).Do("U 8", "wait 5");
            Assert.Contains("action HitSmall health 59657/60000", Line(p, "fighter CaheWuwa"));
            Assert.Contains("HealthText: 59657/60000", p.Screen());
            Assert.Matches(@"\[sound\] hit\d+ volume 0.50", p.output.ToString());

            // Player 2 faces left, so RightArrow is holding back. The block costs 300 energy and
            // no health.
            p = Close(Play.ToBattle(Mizuki, Cahe), 1.5f).Do("U RightArrow 8");
            Assert.Contains("action Block health 60000/60000 energy 59700/60000", Line(p, "fighter CaheWuwa"));
            Assert.Contains("[sound] block1", p.output.ToString());
        }

        [Fact]
        public void AMultiHitSpecialCountsACombo()
        {
            // LP with HK at a 3.5 gap starts WindRush. All four of its hits count in player 1's
            // combo counter.
            Play p = Close(Play.ToBattle(Mizuki, Cahe), 3.5f).Do("U L 8", "wait 20");
            Assert.Equal("WindRush", F(true).getCurrentAction().getActionName());
            Assert.Equal(4, BattleController.comboCount[0]);
            Assert.Contains("ComboCounter: 4 HITS!", p.Screen());
            Assert.True(F(true).energy < F(true).maxEnergy && F(true).getUltCharge() > 20);
            Assert.Contains("[sound] MizukiSato/windRushStart volume 0.15 pitch 0.71", p.output.ToString());
            // After 240 frames the combo text is gone and no sound player object is left.
            p.Do("wait 240");
            Assert.DoesNotContain("HITS!", p.Screen());
            Assert.Empty(Object.FindObjectsOfType<SoundEffectPlayerScript>());
        }

        [Fact]
        public void NoEnergySleepsAndStarsBuyUltimates()
        {
            Play p = Play.ToBattle(Mizuki, Pejiba).Do("wait 310");
            // Zero energy sends the fighter to Sleep and turns the energy fill red. It gets back
            // about 3000 energy over the next 60 frames.
            F(false).energy = 0;
            p.Do("wait 2");
            Assert.Equal("Sleep", F(false).getCurrentAction().getActionName());
            Assert.Equal(new Color(0.8f, 0.01f, 0), FillOf("HUD2"));
            p.Do("wait 60");
            Assert.InRange(F(false).energy, 2800, 3100);

            // With no ult charge the same keys leave player 1 Idle. After the charge is set, the
            // stars recolour and the ultimate spends them down to zero.
            p.Do("U O L 8");
            Assert.Equal("Idle", F(true).getCurrentAction().getActionName());
            F(true).setUltCharge(1);
            p.Do("wait 2");
            Assert.Equal(new Color(1, .1f, .7f, 1), Hud("HUD1", "UltStar1_Front").GetComponent<Image>().color);
            Assert.Equal(new Color(0.18f, 0.42f, 1, 1), Hud("HUD1", "UltStar2_Front").GetComponent<Image>().color);
            Assert.InRange(Hud("HUD1", "UltStar2_Front").transform.localScale.x, 0, 0.05f);
            p.Do("U O L 8");
            Assert.Equal("MaxPowerRush", F(true).getCurrentAction().getActionName());
            Assert.Equal(0, F(true).getNumUltStars());
        }

        /// <summary>
        /// Returns black when no Fill child exists.
        /// </summary>
        static Color FillOf(string side)
        {
            foreach (Image i in Hud(side, "Energy").GetComponentsInChildren<Image>()) if (i.name == "Fill") return i.color;
            return Color.black;
        }

        // Both Cahe Wuwas dash in with ForwardHP, which can clash; the side that mashes more wins,
        // and a button held through the clash counts once.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PhysicalClashHitsTheSideThatMashedLess(bool p1Mashes)
        {
            // Close stops at a gap of 10 here, where both ForwardHP dashes meet.
            Play p = Close(Play.ToBattle(Cahe, Cahe), 10).Do("D O LeftArrow Keypad6 8", "wait 12");
            Assert.Equal("PhysicalClash", F(true).getCurrentAction().getActionName());
            Assert.Equal("PhysicalClash", F(false).getCurrentAction().getActionName());
            Assert.Contains("ClashText: CLASH!", p.Screen());
            int before = p1Mashes ? F(false).health : F(true).health;
            string held = p1Mashes ? "Keypad4" : "U";
            // The held button stays down through all 30 rounds while the masher's button goes down
            // and up 30 times, so the masher counts far more presses.
            for (int i = 0; i < 30; i++) p.Do((p1Mashes ? "U " : "Keypad4 ") + held + " 2", held + " 2");
            p.Do("wait 20");
            BattleController loser = F(!p1Mashes), winner = F(p1Mashes);
            // The side that mashed less takes 5000 to 9000 damage.
            Assert.InRange(before - loser.health, 5000, 9000);
            Assert.StartsWith("Hit", loser.getCurrentAction().getActionName());
            Assert.Equal("Idle", winner.getCurrentAction().getActionName());
            Assert.DoesNotContain("CLASH!", p.Screen());
        }

        [Fact]
        public void GrabsThrowAndIceArrowsFreeze()
        {
            // Crouch with LP at close range is a grab. 60 frames later player 2 is damaged and
            // still above y = 2.
            Play p = Close(Play.ToBattle(Mizuki, Cahe), 1.5f).Do("S U 8", "wait 10");
            Assert.Equal("Grabbed", F(false).getCurrentAction().getActionName());
            p.Do("wait 60");
            Assert.Equal("Idle", F(true).getCurrentAction().getActionName());
            Assert.True(F(false).health < 60000 && F(false).transform.position.y > 2);

            // MK with HK fires from the starting distance. The loop waits up to 150 frames for the
            // first damage, and one more frame shows the freeze: animator speed 0 and an ice
            // material.
            p = Play.ToBattle(Mizuki, Cahe).Do("wait 310", "K L 8");
            for (int i = 0; i < 150 && F(false).health == 60000; i++) p.Do("wait");
            p.Do("wait");
            Assert.Equal(0, F(false).getAnim().speed);
            Assert.Contains(F(false).GetComponentsInChildren<MeshRenderer>(), r => r.material != null && r.material.name.StartsWith("IceMat"));
        }

        [Fact]
        public void ProjectilesClashAndCanBeDeflected()
        {
            // Both sides fire at once. The projectiles meet and vanish, and neither fighter loses
            // health.
            Play p = Play.ToBattle(Mizuki, Pejiba).Do("wait 310", "U O Keypad4 Keypad6 8", "wait 20");
            Assert.Equal(2, Object.FindObjectsOfType<ProjectileScript>().Length);
            p.Do("wait 40");
            Assert.Empty(Object.FindObjectsOfType<ProjectileScript>());
            Assert.Equal(60000, F(true).health);
            Assert.Equal(60000, F(false).health);

            // 55 frames after player 2 fires, HP with HK deflects the projectile. Its playerNum
            // turns true, and it goes on to hurt player 2.
            p = Play.ToBattle(Cahe, Pejiba).Do("wait 310", "Keypad4 Keypad6 8", "wait 55", "O L 8", "wait 10");
            Assert.Equal("Deflect", F(true).getCurrentAction().getActionName());
            Assert.True(Object.FindObjectOfType<ProjectileScript>().playerNum);
            p.Do("wait 90");
            Assert.Equal(60000, F(true).health);
            Assert.True(F(false).health < 60000);
        }

        [Fact]
        public void SwapAfterTenSecondsAndRotateTheBench()
        {
            // E right after the intro does nothing. Another 300 frames later it swaps: the new
            // lead drops in falling and the old lead goes to the back. Q then rotates only the
            // bench.
            Play p = Play.ToBattle(new[] { "MizukiSato", "CaheWuwa", "PejibaVa" }, Pejiba).Do("wait 310", "E 8");
            Assert.Equal("Idle", F(true).getCurrentAction().getActionName());
            p.Do("wait 300", "E 8", "wait 20");
            Assert.Equal("CaheWuwa", F(true).charName);
            Assert.Equal("Fall", F(true).getCurrentAction().getActionName());
            Assert.Equal(new[] { "CaheWuwa", "PejibaVa", "MizukiSato" }, Names(Team().getTeam(true)));
            p.Do("Q 8");
            Assert.Equal(new[] { "CaheWuwa", "MizukiSato", "PejibaVa" }, Names(Team().getTeam(true)));
        }

        static string[] Names(System.Collections.Generic.List<GameObject> team)
        {
            return team.ConvertAll(f => f.name).ToArray();
        }

        [Fact]
        public void KnockedOutLeadIsReplacedThenTheLastKnockoutWins()
        {
            // After the KO, the replacement arrives within 60 frames, dropped from height 20.
            Play p = Play.ToBattle(Mizuki, new[] { "PejibaVa", "CaheWuwa" }).Do("wait 310");
            F(false).health = 0;
            p.Do("wait 2");
            Assert.Equal("KO", F(false).getCurrentAction().getActionName());
            p.Do("wait 60");
            Assert.Equal("CaheWuwa", F(false).charName);
            Assert.True(CameraController.currentCam.p2focus.enabled);
            // Dropped in from 20 up; this is its first frame of falling.
            Assert.Contains("P2 at (10.00, 19.99) facing left action Fall", Line(p, "fighter CaheWuwa"));
            p.Do("wait 100");
            Assert.Contains("P2 at (10.00, 0.00) facing left action Idle health 30000/30000", Line(p, "fighter CaheWuwa"));

            F(false).health = 0;
            // The win text appears between 230 and 250 frames after the last KO. 250 frames later
            // the game is back on the select screen with the team names kept.
            p.Do("wait 230");
            Assert.DoesNotContain("WINS", p.Screen());
            p.Do("wait 20");
            Assert.Contains("WinText: PLAYER 1 WINS!", p.Screen());
            Assert.True(CameraController.currentCam.p1focus.enabled);
            p.Do("wait 250");
            Assert.Equal("CharacterSelectScreen", p.Scene());
            Assert.Equal(new[] { "PejibaVa", "CaheWuwa" }, Team().team2);
        }

        [Fact]
        public void TheComputerSidePlaysByItself()
        {
            // The computer side walks in while the human side, with no input, stays put; later
            // it hits the idle side 1 and spends energy.
            Play p = Play.ToBattle(Mizuki, Pejiba, false).Do("wait 400");
            Assert.Contains("fighter MizukiSato P1 at (-10.00, 0.00) facing right action Idle", p.Screen());
            Assert.DoesNotContain("P2 at (10.00, 0.00)", p.Screen());
            p.Do("wait 500");
            Assert.True(F(false).energy < F(false).maxEnergy);
            Assert.True(F(true).health < F(true).maxHealth);
        }

        [Fact]
        public void MainCameraFollowsTheMidpointWithinTheStage()
        {
            Play p = Play.ToBattle(Mizuki, Cahe).Do("wait 310");
            Camera main = CameraController.currentCam.GetComponent<Camera>();
            Assert.Equal(new Rect(0, 0, 1, 1), main.rect);
            Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<Camera>(), c => c.GetComponent<CameraFollow>() == null && c.GetComponent<CloseUpCameraScript>() == null).Length);
            // The main camera starts at this fixed spot. Once the fighters move, it follows their
            // x midpoint but never goes past 10.
            Assert.Equal(new Vector3(0, 6.5f, -18.97f), main.transform.position);
            p.Do("D 30", "wait 120");
            float mid = (F(true).transform.position.x + F(false).transform.position.x) / 2;
            Assert.Equal(System.Math.Min(mid, 10), main.transform.position.x, 3);
            // The close-up camera takes over at the midpoint and hands back to the main camera
            // within 70 frames.
            CameraController.swapCameras(3, 1);
            p.Do("wait");
            CloseUpCameraScript close = Object.FindObjectOfType<CloseUpCameraScript>();
            Assert.True(close.GetComponent<Camera>().enabled && !main.enabled);
            Assert.Equal(mid, close.transform.position.x, 1);
            p.Do("wait 70");
            Assert.True(main.enabled && !close.GetComponent<Camera>().enabled);
        }

        [Fact]
        public void PauseResumesListsMergedCommandsAndQuits()
        {
            Play p = Play.ToBattle(Mizuki, Mizuki).Do("wait 2");
            // Moves on one input that cannot share a row each get their own.
            F(true).getCommands().Add(new MoveCommand("One Star", new[] { "DownLP" }, true, true, 1));
            F(false).getCommands().Add(new MoveCommand("Two Stars", new[] { "DownLP" }, true, true, 2));
            Assert.Contains(Object.FindObjectOfType<PauseScript>().generateCombinedMoves(), c => c.moveName2 == "Two Stars");
            // 2 + 308 frames clears the intro before Return pauses. While paused, holding D moves
            // nothing, and J leaves the pause.
            p.Do("wait 308", "Return 2", "wait 2");
            Assert.Contains("PauseHeader: PAUSED", p.Screen());
            Vector3 at = F(true).transform.position;
            p.Do("D 30");
            Assert.Equal(at, F(true).transform.position);
            p.Do("J 2", "wait 2");
            Assert.DoesNotContain("PAUSED", p.Screen());

            // These keys open the move list from the pause menu. Twelve steps down scroll from
            // Plasma Ball to Super Knockoff Cannon, and J returns to the pause menu.
            p.Do("Return 2", "wait 2", "W 2", "wait 2", "W 2", "wait 2", "U 2", "wait 2");
            Assert.Contains("moveNameLeft: Plasma Ball", p.Screen());
            Assert.Contains("moveNameRight: Plasma Ball", p.Screen());
            Assert.DoesNotContain("Super Knockoff Cannon", p.Screen());
            for (int i = 0; i < 12; i++) p.Do("S 2", "wait 2");
            Assert.Contains("moveNameLeft: Super Knockoff Cannon", p.Screen());
            Assert.DoesNotContain("Plasma Ball", p.Screen());
            p.Do("J 2", "wait 2");
            Assert.Contains("PauseHeader: PAUSED", p.Screen());
            // Quitting from the pause menu goes to the select screen and puts timeScale back to 1.
            p.Do("S 2", "wait 2", "U 2", "wait 2");
            Assert.Equal("CharacterSelectScreen", p.Scene());
            Assert.Equal(1, Time.timeScale);
        }
    }
}
