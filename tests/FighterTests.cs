using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    // Each fighter's whole move set in a battle: every normal (button, forward+button, down+button)
    // and every entry of its command list, on the ground and in the air where allowed, starts from
    // player 1's keys (forward is the stick at 0.3, a walk), plays through and ends in Idle, and the
    // damaging ones hit player 2. Player 2 is put in reach as the move starts, trying placements
    // until one is hit: beside player 1 (in the air for air moves), moving with it or still, farther
    // off for projectiles, below or above for air moves aimed so. What the moves spawn goes away.
    public class FighterTests
    {
        static readonly Dictionary<string, string> Keys = new Dictionary<string, string>
        {
            { "LP", "U" }, { "LK", "J" }, { "MP", "I" }, { "MK", "K" }, { "HP", "O" }, { "HK", "L" },
            { "Forward", "joy_0_axis_0=0.3" }, { "Down", "S" }
        };

        // Distance ahead, still (else moving with player 1), and in the air: 0 beside player 1,
        // 1 on the ground below, 2 above, 3 kept beside it until hit.
        static readonly float[][] Placements =
        {
            new[] { 1f, 0, 0 }, new[] { 1f, 1, 0 }, new[] { 4f, 0, 0 }, new[] { 4f, 1, 0 },
            new[] { 0f, 1, 1 }, new[] { 1f, 1, 2 }, new[] { 4f, 1, 3 }
        };

        [Fact]
        public void MizukiSatoMovesEndAndHit() { Moves("MizukiSato", "CaheWuwa", "Shadow Pillar", "Holo-Decoy", "Cloud Dodge"); }

        [Fact]
        public void CaheWuwaMovesEndAndHit() { Moves("CaheWuwa", "PejibaVa", "Deflect"); }

        [Fact]
        public void PejibaVaMovesEndAndHit() { Moves("PejibaVa", "MizukiSato", "High Jump", "Supercharger"); }

        // The Knockoff Cannon aimed up and forward passes over a fighter 7 units ahead; aimed
        // straight it hits her.
        [Theory]
        [InlineData("W D", false)]
        [InlineData("D", true)]
        public void AimedKnockoffCannonHitsOnlyAlongItsLine(string aim, bool hits)
        {
            Play p = Play.ToBattle(new[] { "PejibaVa" }, new[] { "MizukiSato" }).Do("wait 310");
            F(true).transform.position = new Vector3(-3.75f, 0, F(true).transform.position.z);
            F(false).transform.position = new Vector3(3.09f, 0, F(false).transform.position.z);
            p.Do("wait 2", "K L 8", aim + " 60", "wait 60");
            Assert.Equal(hits, F(false).health < F(false).maxHealth);
        }

        // Everything the moves spawn: projectiles, shadows, sparks and effects.
        static int Spawned()
        {
            int n = 0;
            foreach (GameObject go in Engine.SceneObjects())
                if (go.GetComponent<ProjectileScript>() != null || go.GetComponent<ShadowScript>() != null
                    || go.GetComponent<ElectricShockScript>() != null || go.GetComponent<CSSEffectScript>() != null) n++;
            return n;
        }

        static void Moves(string fighter, string opponent, params string[] harmless)
        {
            Play p = Play.ToBattle(new[] { fighter }, new[] { opponent }).Do("wait 310");
            List<string> failures = new List<string>();
            foreach (bool air in new[] { false, true })
                foreach (string button in new[] { "LP", "MP", "HP", "LK", "MK", "HK" })
                    foreach (string dir in new[] { "", "Forward", "Down" })
                    {
                        List<string> inputs = dir.Length > 0 ? new List<string> { dir, button } : new List<string> { button };
                        string name = "";
                        foreach (MoveCommand c in F(true).getCommands()) if (c.usesInput(inputs) && (air ? c.inAir : c.onGround)) name = c.moveName;
                        Check(p, inputs, air, 0, System.Array.IndexOf(harmless, name) < 0, failures, name);
                    }
            foreach (MoveCommand c in F(true).getCommands())
                foreach (List<string> inputs in c.inputs)
                    foreach (bool air in new[] { false, true })
                        if (air ? c.inAir : c.onGround)
                            Check(p, inputs, air, c.ultStars, System.Array.IndexOf(harmless, c.moveName) < 0, failures, c.moveName);
            Assert.Empty(failures);
            p.Do("wait 660");
            Assert.Equal(0, Spawned());
        }

        static void Check(Play p, List<string> inputs, bool air, int stars, bool damaging, List<string> failures, string name = "")
        {
            string move = name + " " + (air ? "air " : "") + string.Join("+", inputs);
            foreach (float[] place in Placements)
            {
                if (place[2] > 0 && !air) continue;
                string result = Run(p, inputs, air, stars, place);
                if (result != "hit" && result != "missed") { failures.Add(move + ": " + result); return; }
                if (result == "hit" || !damaging) return;
            }
            failures.Add(move + ": never hit");
        }

        // Runs one move of player 1; "hit", "missed", or what went wrong.
        static string Run(Play p, List<string> inputs, bool air, int stars, float[] place)
        {
            BattleController me = F(true), foe = F(false);
            for (int i = 0; i < 700 && (Spawned() > 0 || me.getCurrentAction().getActionName() != "Idle" || foe.getCurrentAction().getActionName() != "Idle"); i++) p.Do("wait");
            p.Do("wait 12");
            me.transform.position = new Vector3(-3, 0, me.transform.position.z);
            foe.transform.position = new Vector3(-3 + place[0], 0, foe.transform.position.z);
            me.health = foe.health = me.maxHealth;
            me.energy = foe.energy = me.maxEnergy;
            me.setUltCharge(stars);
            p.Do("wait 2");
            if (air) p.Do("W 2");
            string keys = "";
            foreach (string s in inputs) keys += Keys[s] + " ";
            int health = foe.health;
            string started = null;
            int quiet = 0;
            for (int frame = 0; frame < 1200 && quiet < 150; frame++)
            {
                p.Do(frame < 40 ? keys + "1" : "wait");
                Action a = me.getCurrentAction();
                if (started == null && a.moveName.Length > 0)
                {
                    started = a.getActionName();
                    Vector3 at = me.transform.position;
                    foe.transform.position = new Vector3(at.x + (me.getDirection() ? place[0] : -place[0]), !air || place[2] == 1 ? 0 : at.y + (place[2] == 2 ? 2.5f : 0), foe.transform.position.z);
                    if (air) foe.GetComponent<Rigidbody>().velocity = new Vector3(0, place[1] > 0 ? 0 : me.GetComponent<Rigidbody>().velocity.y, 0);
                }
                if (started != null && place[2] == 3 && foe.health == health)
                {
                    foe.transform.position = new Vector3(me.transform.position.x + (me.getDirection() ? place[0] : -place[0]), me.transform.position.y, foe.transform.position.z);
                    foe.GetComponent<Rigidbody>().velocity = Vector3.zero;
                }
                quiet = started != null && frame >= 40 && a.moveName.Length == 0 && a.getActionName() == "Idle" ? quiet + 1 : 0;
            }
            if (started == null) return "did not start";
            if (quiet < 150) return started + " did not end in Idle (" + me.getCurrentAction().getActionName() + ")";
            return foe.health < health ? "hit" : "missed";
        }
    }
}
