using UnityEngine;
using TeamUtility.IO;
using System.Collections.Generic;
/// <summary>
/// My input.
/// </summary>
public class MyInput : MonoBehaviour
{
    //what input we are waiting to map a new buton to
    private static string axisToCheckFor;
    //is this the keyboard or the joystick
    private static bool keyboardOrJoystickWaitFor;
    //which direction of the keyboard input are we changing
    private static bool keyAxisDirection;

    //Default configuration
    private static List<AxisConfiguration> defaults;

    private GameObject newInputPanel;

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        //clear out the previous input to check for.
        axisToCheckFor = string.Empty;
        //load the default configuration
        defaults = InputManager.GetInputConfiguration(PlayerID.One).axes;

        // Defaults are captured from the configuration before Load runs, so they hold whatever
        // axes existed ahead of loading saved settings; ResetInputs puts back copies of
        // this list.
        InputManager.Load();

        // Assumes a Canvas exists with a child named "Panel" that has a child named "SelectPanel";
        // if either is missing, the lookups below end in a null reference.
        Canvas c = FindObjectOfType<Canvas>();
        Transform panel = null;
        foreach(Transform t in c.transform)
        {
            if (t.name.Equals("Panel"))
            {
                panel = t;
                break;
            }
        }
        foreach(Transform t in panel.transform)
        {
            if (t.name.Equals("SelectPanel"))
            {
                newInputPanel = t.gameObject;
                break;
            }
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        //are we waiting for a the player to input a new configuration for something
        if (axisToCheckFor.Length > 0)
        {
            //tell the user that we are waiting
            newInputPanel.SetActive(true);
            //if the user pressed backspace cancel waiting for new input
            if (Input.GetKey(KeyCode.Backspace))
            {
                // Backspace cancels rebinding without changing any binding, and the panel hides on
                // the next frame.
                axisToCheckFor = string.Empty;
            }
            //if the user pressed escape unassign the currently configured button
            else if (Input.GetKey(KeyCode.Escape))
            {
                //we are configuring a joystick axis not a button
                if (axisToCheckFor.Contains("Horizontal") || axisToCheckFor.Contains("Vertical"))
                {
                    // Escape clears a keyboard direction only; with a joystick axis pending, the
                    // wait continues until another input arrives.
                    if (keyboardOrJoystickWaitFor)
                    {
                        SetKeyboardDirection(axisToCheckFor, KeyCode.None, keyAxisDirection);
                        axisToCheckFor = string.Empty;
                    }
                }//we are not configuring a joystick axis do the keyboard or joystick button stuff
                else
                {
                    if (keyboardOrJoystickWaitFor)
                    {
                        SetButton(axisToCheckFor, KeyCode.None);
                        axisToCheckFor = string.Empty;
                    }
                    else //Joystick unbinding
                    {
                        // The joystick button sits in positive; SetButton would clear a player 1
                        // keyboard binding instead, as KeyCode.None is no joystick key.
                        GetAxis(axisToCheckFor, false).positive = KeyCode.None;
                        axisToCheckFor = string.Empty;
                    }
                }
            }
            else
            {
                if (axisToCheckFor.Contains("Horizontal") || axisToCheckFor.Contains("Vertical"))
                {
                    if (keyboardOrJoystickWaitFor)
                    {
                        KeyCode direction = GetCurrentKeyboardButton();
                        if (direction != KeyCode.None)
                        {
                            SetKeyboardDirection(axisToCheckFor, direction, keyAxisDirection);
                            axisToCheckFor = string.Empty;
                        }
                    }
                    else
                    {
                        // The result is {joystick, axis}, with -1 in slot 0 meaning no axis moved
                        // this frame; SetJoystickAxis takes the axis index first.
                        int[] axis = GetCurrentJoystickAxis();
                        if (axis[0] != -1)
                        {
                            SetJoystickAxis(axisToCheckFor, axis[1], axis[0]);
                            axisToCheckFor = string.Empty;
                        }
                    }
                }
                else
                {
                    if (keyboardOrJoystickWaitFor)
                    {
                        KeyCode button = GetCurrentKeyboardButton();
                        if (button != KeyCode.None)
                        {
                            SetButton(axisToCheckFor, button);
                            axisToCheckFor = string.Empty;
                        }
                    }
                    else
                    {
                        // Joystick buttons are also read here as KeyCodes;
                        // GetCurrentKeyboardButton only skips the generic JoystickButton0-19
                        // codes, so numbered codes such as Joystick1Button0 still get through.
                        KeyCode button = GetCurrentKeyboardButton();
                        if (button != KeyCode.None)
                        {
                            SetButton(axisToCheckFor, button);
                            axisToCheckFor = string.Empty;
                        }
                    }
                }
            }
        }
        //we are not waiting for input dont show the waiting for input panel.
        else
        {
            newInputPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Gets the axis.
    /// </summary>
    /// <returns>The axis.</returns>
    /// <param name="axis">Axis.</param>
    /// <param name="keyboardOrJoystick">If set to <c>true</c> keyboard or joystick.</param>
    private static AxisConfiguration GetAxis(string axis, bool keyboardOrJoystick)
    {
        //grab the input configuration
        InputConfiguration input = InputManager.GetInputConfiguration(PlayerID.One);
        //loop through the configurations and return the corresponding axis
        foreach (AxisConfiguration ac in input.axes)
        {
            // Looks up by exact name only; the keyboardOrJoystick argument is never used, so every
            // caller gets the same axis for a given name.
            if (ac.name.Equals(axis))
            {
                return ac;
            }
        }
        // Callers dereference the result directly, so an unknown axis name ends in a null
        // reference.
        return null;
    }

    /// <summary>
    /// Sets the joystick axis.
    /// </summary>
    /// <param name="axis">Axis.</param>
    /// <param name="num">Number.</param>
    /// <param name="joyNum">Joy number.</param>
    public static void SetJoystickAxis(string axis, int num, int joyNum)
    {
        AxisConfiguration config = GetAxis(axis, false);
        config.joystick = joyNum;
        config.axis = num;
    }

    /// <summary>
    /// Sets the button.
    /// </summary>
    /// <param name="axis">Axis.</param>
    /// <param name="button">Button.</param>
    public static void SetButton(string axis, KeyCode button)
    {
        AxisConfiguration config = GetAxis(axis, false);
        // For player 1 button axes, a non-joystick key goes to altPositive and a joystick key to
        // positive, so a keyboard key and a pad button can be bound side by side; every other axis
        // writes only positive.
        if(!button.ToString().ToLower().Contains("joystick") && axis.Contains("_1"))
        {
            config.altPositive = button;            
        }
        else
        {
        config.positive = button;
        }
        
    }

    /// <summary>
    /// Sets the keyboard direction axis.
    /// </summary>
    /// <param name="axis">Axis.</param>
    /// <param name="button">Button.</param>
    /// <param name="positiveOrNegative">If set to <c>true</c> positive or negative.</param>
    public static void SetKeyboardDirection(string axis, KeyCode button, bool positiveOrNegative)
    {
        AxisConfiguration config = GetAxis(axis, true);
        if (positiveOrNegative)
        {
            config.positive = button;
        }
        else
        {
            config.negative = button;
        }
    }

    /// <summary>
    /// Gets the current joystick axis.
    /// </summary>
    /// <returns>The current joystick axis.</returns>
    public static int[] GetCurrentJoystickAxis()
    {
        //presumes we wont ever have 10 joysticks attached to a laptop
        //if that is not the case this will need to change

        int[] input = {-1,-1};

        // Inclusive bounds scan joysticks 0-10 and axes 0-27, so the named axes "joy_0_axis_0"
        // through "joy_10_axis_27" must all be defined, or Input.GetAxis throws.
        for(int j= 0; j<=10; j++)
        {
            for(int i =0; i <=27; i++)
            {
                // Any nonzero reading counts, so a stick resting slightly off center can be picked
                // up as the first match.
                if(Input.GetAxis("joy_" + j + "_axis_" + i)!= 0)
                {
                    input[0] = j; input[1]=i;
                    return input;
                }
            }
        }
        return input;
    }

    /// <summary>
    /// Gets the current keyboard button.
    /// </summary>
    /// <returns>The current keyboard button.</returns>
    public static KeyCode GetCurrentKeyboardButton()
    {
        // Enum order decides which key wins when several are held; the first one found that is not
        // excluded is returned.
        foreach (KeyCode k in System.Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKey(k)&& k != KeyCode.JoystickButton0
                && k != KeyCode.JoystickButton1
                && k != KeyCode.JoystickButton2
                && k != KeyCode.JoystickButton3
                && k != KeyCode.JoystickButton4
                && k != KeyCode.JoystickButton5
                && k != KeyCode.JoystickButton6
                && k != KeyCode.JoystickButton7
                && k != KeyCode.JoystickButton8
                && k != KeyCode.JoystickButton9
                && k != KeyCode.JoystickButton10
                && k != KeyCode.JoystickButton11
                && k != KeyCode.JoystickButton12
                && k != KeyCode.JoystickButton13
                && k != KeyCode.JoystickButton14
                && k != KeyCode.JoystickButton15
                && k != KeyCode.JoystickButton16
                && k != KeyCode.JoystickButton17
                && k != KeyCode.JoystickButton18
                && k != KeyCode.JoystickButton19)
            {
                return k;
            }
        }
        return KeyCode.None;
    }

    /// <summary>
    /// Gets the current joystick button.
    /// </summary>
    /// <returns>The current joystick button.</returns>
    public static string GetCurrentJoystickButton()
    { 
        // Joysticks are numbered from 1 here and buttons 0-19, which matches Unity's "joystick N
        // button M" key names.
        for(int j = 1; j <= 11; j++)
        {
            for(int i = 0; i<20; i++)
            {
                if (Input.GetKey("joystick " + j + " button " + i))
                {
                    return ("joystick " + j + " button " + i);
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Toggles the invert.
    /// </summary>
    /// <param name="axis">Axis.</param>
    /// <param name="value">If set to <c>true</c> value.</param>
    public static void ToggleInvert(string axis, bool value)
    {
        AxisConfiguration ac = GetAxis(axis, false);
        ac.invert = value;
    }

    /// <summary>
    /// Ises the axis inverted.
    /// </summary>
    /// <returns><c>true</c>, if axis inverted was ised, <c>false</c> otherwise.</returns>
    /// <param name="axis">Axis.</param>
    public static bool isAxisInverted(string axis)
    {
        AxisConfiguration ac = GetAxis(axis, false);
        return ac.invert;
    }

    /// <summary>
    /// Gets the current setting.
    /// </summary>
    /// <returns>The current setting.</returns>
    /// <param name="axis">Axis.</param>
    /// <param name="keyboardOrJoystick">If set to <c>true</c> keyboard or joystick.</param>
    /// <param name="positiveOrNegative">If set to <c>true</c> positive or negative.</param>
    public static string GetCurrentSetting(string axis, bool keyboardOrJoystick, bool positiveOrNegative)
    {
        AxisConfiguration config = GetAxis(axis, keyboardOrJoystick);
        if (axis.Contains("_1") && !axis.Contains("Horizontal") && !axis.Contains("Vertical") && keyboardOrJoystick)
        {
            // Shows altPositive to match SetButton, which stores player 1 keyboard buttons there;
            // the spaces turn e.g. "JOYSTICK1BUTTON3" into "JOYSTICK 1 BUTTON 3" with one extra
            // space in the middle.
            return config.altPositive.ToString().ToUpper().Replace("JOYSTICK", "JOYSTICK ").Replace("BUTTON", " BUTTON ");
        }
        else if (!axis.Contains("Horizontal") && !axis.Contains("Vertical"))
        {
            return config.positive.ToString().ToUpper().Replace("JOYSTICK", "JOYSTICK ").Replace("BUTTON", " BUTTON ");
        }
        else
        {
            if (keyboardOrJoystick)
            {
                if (positiveOrNegative)
                {
                    return config.positive.ToString().ToUpper();
                }
                else
                {
                    return config.negative.ToString().ToUpper();
                }
            }
            else
            {
                // The stored indices start at 0 and are shown from 1: joystick 0, axis 2 is shown
                // as "JOYSTICK 1 / AXIS 3".
                return ("JOYSTICK " + (config.joystick + 1) + "\nAXIS " + (config.axis + 1));
            }
        }
    }

    /// <summary>
    /// Resets the inputs.
    /// </summary>
    public void ResetInputs()
    {
        // Puts in copies of the defaults, so later rebinds leave them as they are for the next reset.
        InputManager.GetInputConfiguration(PlayerID.One).axes = defaults.ConvertAll(a => a.Clone());
    }

    /// <summary>
    /// Checks for new inputs.
    /// </summary>
    /// <param name="axis">Axis.</param>
    /// <param name="keyOrJoy">If set to <c>true</c> key or joy.</param>
    /// <param name="direction">If set to <c>true</c> direction.</param>
    public static void CheckForNewInputs(string axis, bool keyOrJoy, bool direction)
    {
        // Setting a non-empty name starts the wait in Update; one of the three fields alone is not
        // enough, since Update reads them together.
        axisToCheckFor = axis;
        keyboardOrJoystickWaitFor = keyOrJoy;
        keyAxisDirection = direction;
    }
}
