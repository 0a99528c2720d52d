using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class AITests
    {
        /// <summary>
        /// Every other getAction input is fixed here, so a test varies only distance, direction,
        /// projectile and health.
        /// </summary>
        static byte[] Ask(AIScript ai, float distance = 1, float direction = 10, float projectile = -1, float health = 1)
        {
            return ai.getAction(distance, direction, projectile, false, health, 1, 0, 1, 1);
        }

        [Fact]
        public void ARandomTableSavesLoadsMutatesAndChoosesButtons()
        {
            // saveToFile and deleteFile work on an "AI" folder under the working directory, so
            // each run gets a fresh temp folder made current.
            string dir = Path.Combine(Path.GetTempPath(), "ai-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "AI"));
            string cwd = Directory.GetCurrentDirectory();
            // The working directory is process-wide; the finally block puts it back before
            // deleting the folder.
            Directory.SetCurrentDirectory(dir);
            try
            {
                AIScript ai = new AIScript(true);
                AIScript copy = new AIScript(ai);
                ai.saveToFile("t");
                AIScript loaded = new AIScript("t", false);
                for (int i = 0; i < 5; i++)
                {
                    // The constructed copy and the file round-trip must answer exactly like the
                    // source table, three bytes per call.
                    byte[] a = Ask(ai, i * 0.3f), b = Ask(copy, i * 0.3f), c = Ask(loaded, i * 0.3f);
                    Assert.Equal(3, a.Length);
                    Assert.Equal(a, b);
                    Assert.Equal(a, c);
                }

                loaded.modifyRandomly(40);
                float[] distances = { -1, 0.005f, 0.02f, 0.1f, 0.5f, 2, 5, 20 };
                int changed = 0;
                for (int i = 0; i < 40; i++)
                {
                    // Each question goes to fresh copies because an answer feeds into the next
                    // call, so every comparison starts from the same state.
                    AIScript x = new AIScript(ai), y = new AIScript(loaded);
                    // i / 8 * 45 + 1 steps the direction through 1, 46, 91, 136 and 181 while the
                    // distance cycles through all eight values.
                    if (!Ask(x, distances[i % 8], i / 8 * 45 + 1).AsSpan().SequenceEqual(Ask(y, distances[i % 8], i / 8 * 45 + 1))) changed++;
                }
                // About 33% of cells change (40% picked with replacement), so about 1 - 0.67^3 of
                // the three-byte answers: 28 of 40.
                Assert.InRange(changed, 18, 37);

                AIScript.deleteFile("t");
                Assert.False(File.Exists(Path.Combine("AI", "t.txt")));
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void GetActionBucketsByTheBoundariesAndFeedsItsButtonsToTheNextCall()
        {
            AIScript ai = new AIScript(true);
            // Every query runs on a new copy so the buttons of an earlier call cannot change the
            // answer.
            Func<Func<AIScript, byte[]>, byte[]> fresh = f => f(new AIScript(ai));
            // The pairs sit just either side of a bucket edge: 0.039 vs 0.04 in distance, 44 vs 45
            // in direction, 6.2 vs 6.25 in projectile, 0.24 vs 0.25 in health. Negative distances
            // share one bucket, and 10 and 370 degrees land in the same direction bucket.
            Assert.Equal(fresh(a => Ask(a, 0.01f)), fresh(a => Ask(a, 0.039f)));
            Assert.NotEqual(fresh(a => Ask(a, 0.039f)), fresh(a => Ask(a, 0.04f)));
            Assert.Equal(fresh(a => Ask(a, -1, 10)), fresh(a => Ask(a, -5, 200)));
            Assert.Equal(fresh(a => Ask(a, 1, 10)), fresh(a => Ask(a, 1, 370)));
            Assert.NotEqual(fresh(a => Ask(a, 1, 44)), fresh(a => Ask(a, 1, 45)));
            Assert.NotEqual(fresh(a => Ask(a, projectile: 6.2f)), fresh(a => Ask(a, projectile: 6.25f)));
            Assert.NotEqual(fresh(a => Ask(a, health: 0.24f)), fresh(a => Ask(a, health: 0.25f)));

            // The second call sees the buttons the first one chose.
            AIScript one = new AIScript(ai), two = new AIScript(ai);
            byte[] first = Ask(one);
            Assert.Equal(first, Ask(two));
            byte[] next = Ask(one);
            Assert.Equal(next, Ask(two));
            // The next answer repeats the first exactly when the first one's leading byte is zero.
            bool noButton = first[0] == 0;
            Assert.Equal(noButton, next.AsSpan().SequenceEqual(first));
        }
    }
}
