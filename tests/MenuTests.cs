/*
 * The title scene stays put through idle frames, and Space opens the input editor with the default
 * U on LightPunch_1.
 */
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void TitleOpensTheInputEditorOnAKey()
        {
            Play p = new Play();
            Assert.Equal("TitleScene", p.Scene());
            p.Do("wait 3");
            Assert.Equal("TitleScene", p.Scene());
            p.Do("Space", "wait");
            Assert.Equal("InputEditorScene", p.Scene());
            Assert.Contains("LightPunch_1 KeyText: U", p.Screen());
        }
    }
}
