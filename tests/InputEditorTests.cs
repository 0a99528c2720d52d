/*
 * Drives the input editor through Play's step strings and checks two things: the labels in the
 * Screen text and the values InputManager.GetAxis reads for player one. A click on a binding
 * button shows the select panel, and the next key or joystick axis becomes the binding. Backspace
 * leaves the old binding and Escape clears it. Clicking Play saves the bindings in the Play's data
 * folder, so a later Play on the same folder sees them, and Reset brings back the defaults.
 */
using TeamUtility.IO;
using Xunit;

namespace Tests
{
    public class InputEditorTests
    {
        /// <summary>
        /// Scans every loaded Transform for an exact name match; if none matches, Array.Find gives
        /// null and the gameObject access throws, failing the test.
        /// </summary>
        static UnityEngine.GameObject Find(string name)
        {
            return System.Array.Find(UnityEngine.Object.FindObjectsOfType<UnityEngine.Transform>(), t => t.name == name).gameObject;
        }

        [Fact]
        public void ARebindChangesTheLabelAndTheAxisRead()
        {
            Play p = Play.ToInputEditor().Do("click LightPunch_1 Key");
            Assert.Contains("SelectPanelText", p.Screen());
            // The wait lets the editor take X and refresh the label before the screen is read, and
            // the panel is gone by then.
            p.Do("X", "wait");
            Assert.Contains("LightPunch_1 KeyText: X", p.Screen());
            Assert.DoesNotContain("SelectPanelText", p.Screen());
            // Holding the new key X gives 1 and turns the light and the key button to their
            // highlight colours; a later step with U, the old default, reads 0.
            p.Do("X");
            Assert.Equal(1, InputManager.GetAxis("LightPunch_1", PlayerID.One));
            Assert.Equal(UnityEngine.Color.cyan, Find("LightPunch_1 Light").GetComponent<UnityEngine.UI.Image>().color);
            Assert.Equal(new UnityEngine.Color(0, 0.75f, 1, 1), Find("LightPunch_1 Key").GetComponent<UnityEngine.UI.Button>().colors.normalColor);
            p.Do("U");
            Assert.Equal(0, InputManager.GetAxis("LightPunch_1", PlayerID.One));
        }

        [Fact]
        public void DirectionsRebindByKeyAndJoystickAxisAndInvert()
        {
            // Z becomes the negative key, then the Joy slot listens; setting axis index 3 to 0.8
            // is shown as AXIS 4, one above the index in the step.
            Play p = Play.ToInputEditor().Do("click Horizontal_1 -", "Z", "wait", "click Horizontal_1 Joy", "wait", "joy_0_axis_3=0.8", "wait");
            Assert.Contains("Horizontal_1 -Text: Z", p.Screen());
            Assert.Contains("Horizontal_1 JoyText: JOYSTICK 1 / AXIS 4", p.Screen());
            p.Do("joy_0_axis_3=0.5");
            Assert.Equal(0.5f, InputManager.GetAxis("Horizontal_1", PlayerID.One));
            // With Invert on, the negative key Z reads 1 rather than a negative value.
            p.Do("click Horizontal_1 Invert", "Z");
            Assert.Contains("Horizontal_1 Invert [toggle] on", p.Screen());
            Assert.Equal(1, InputManager.GetAxis("Horizontal_1", PlayerID.One));
        }

        [Fact]
        public void BackspaceCancelsAndEscapeUnbinds()
        {
            // Backspace cancels the wait, so the X pressed afterwards is not bound and MedKick_2
            // keeps its default KEYPAD2.
            Play p = Play.ToInputEditor().Do("click MedKick_2 Key", "wait", "Backspace", "wait", "X", "wait");
            Assert.Contains("MedKick_2 KeyText: KEYPAD2", p.Screen());
            // Escape clears Swap_1 instead, so it shows NONE and its old key E reads 0.
            p.Do("click Swap_1 Key", "wait", "Escape", "wait");
            Assert.Contains("Swap_1 KeyText: NONE", p.Screen());
            p.Do("E");
            Assert.Equal(0, InputManager.GetAxis("Swap_1", PlayerID.One));
        }

        [Fact]
        public void PlaySavesTheBindingsForTheNextStartAndResetRestoresTheDefaults()
        {
            // Play moves to the select scene and stores the bindings in first.data; a new Play on
            // that folder starts with X still on LightPunch_1.
            Play first = Play.ToInputEditor().Do("click LightPunch_1 Key", "X", "wait", "click Play", "wait");
            Assert.Equal("CharacterSelectScreen", first.Scene());
            Play again = Play.ToInputEditor(1, first.data);
            Assert.Contains("LightPunch_1 KeyText: X", again.Screen());
            again.Do("click Reset", "wait");
            Assert.Contains("LightPunch_1 KeyText: U", again.Screen());
            // Reset restores U for a binding changed in this session as well as for one loaded
            // from disk.
            again.Do("click LightPunch_1 Key", "Y", "wait", "click Reset", "wait");
            Assert.Contains("LightPunch_1 KeyText: U", again.Screen());
        }

        [Fact]
        public void BackFromTheSelectScreenRemovesTheKeptObjectsAndTheEditorStillWorks()
        {
            Play p = Play.ToInputEditor().Do("click Play", "wait", "click Back", "wait");
            Assert.Equal("InputEditorScene", p.Scene());
            // After Play and Back, exactly one InputManager remains and no TeamController, and a
            // rebind made then still drives the axis.
            Assert.Single(UnityEngine.Object.FindObjectsOfType<InputManager>());
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<TeamController>());
            p.Do("click LightKick_1 Key", "Y", "wait", "Y");
            Assert.Equal(1, InputManager.GetAxis("LightKick_1", PlayerID.One));
        }
    }
}
