/*
 * Runs the in-match pause menu and builds the move list it can show. Each frame Update re-arms
 * one-shot press flags once their axes read zero, then acts on presses: Start toggles the pause
 * together with Time.timeScale, and while menuLevel is 0 the vertical axes move the highlight and
 * LightPunch picks resume, command list or return to the character select scene. Opening the
 * command list calls generateCombinedMoves, which pairs both fighters' MoveCommands by shared
 * input into CombinedMoveCommand rows. It then hands them with a scroll index to
 * CommandListScript.setView, and LightKick backs out of whichever level is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TeamUtility.IO;
using UnityEngine.UI;
using System.Collections.Generic;

public class PauseScript : MonoBehaviour {
    private Image myImage;
    private Text[] options;
    private Text pauseHeader;
    private GameObject commandListObject;
    
    /// <summary>
    /// After Start, every change to this flag also sets Time.timeScale, to 0 when it becomes true
    /// and to 1 when it becomes false.
    /// </summary>
    private bool paused;
    /// <summary>
    /// Edge-trigger flags: each is set again only when every axis it watches reads 0, and cleared
    /// when a press is acted on, so holding a button or stick fires once rather than every frame.
    /// </summary>
    private bool canPressPause;
    private bool canPressLP;
    private bool canPressLK;
    private bool canPressVert;
    /// <summary>
    /// 0 shows the three pause options; 1 shows the scrolling command list instead.
    /// </summary>
    private int menuLevel;
    /// <summary>
    /// Index into options, kept within 0 to 2 by wrapping in Update.
    /// </summary>
    private int selectedOption;

    /// <summary>
    /// Rows built by generateCombinedMoves; viewLevel is the first row index passed to setView when
    /// scrolling.
    /// </summary>
    private List<CombinedMoveCommand> commandList;
    private int viewLevel;

    // Use this for initialization
    void Start () {
        paused = false;
        myImage = GetComponent<Image>();
        // Three slots, filled from the children named Text, Text (1) and Text (2); that order is
        // the order of choices 0, 1 and 2 handled in Update.
        options = new Text[3];
        foreach (Transform component in this.transform) {
            if (component.name.Equals("CommandListBack")) {
                commandListObject = component.gameObject;
                continue;
            }
            if (component.name.Equals("Text")) {
                options[0] = component.GetComponent<Text>();
                continue;
            }
            if (component.name.Equals("Text (1)")) {
                options[1] = component.GetComponent<Text>();
                continue;
            }
            if (component.name.Equals("Text (2)")) {
                options[2] = component.GetComponent<Text>();
                continue;
            }
            // Matched with Contains rather than Equals, so any child whose name includes
            // PauseHeader is taken, the last such one winning.
            if (component.name.Contains("PauseHeader")) {
                pauseHeader = component.GetComponent<Text>();
            }
        }
        // Everything starts hidden; Update shows it once paused is true and menuLevel is 0.
        myImage.enabled = false;
        options[0].enabled = false;
        options[1].enabled = false;
        options[2].enabled = false;
        pauseHeader.enabled = false;
        viewLevel = 0;
    }
	
	// Update is called once per frame
	void Update () {
        // A flag is re-armed only when all its axes are at rest; both players' bindings are read
        // through player one's configuration.
        if (InputManager.GetAxis("Start_1", PlayerID.One)==0 && InputManager.GetAxis("Start_2", PlayerID.One) == 0) {
            canPressPause = true;
        }
        if (InputManager.GetAxis("LightPunch_1", PlayerID.One) == 0 && InputManager.GetAxis("LightPunch_2", PlayerID.One) == 0) {
            canPressLP = true;
        }
        if (InputManager.GetAxis("LightKick_1", PlayerID.One) == 0 && InputManager.GetAxis("LightKick_2", PlayerID.One) == 0) {
            canPressLK = true;
        }
        if (InputManager.GetAxis("Vertical_1", PlayerID.One) == 0 && InputManager.GetAxis("MVertical_1", PlayerID.One) == 0 && InputManager.GetAxis("Vertical_2", PlayerID.One) == 0) {
            canPressVert = true;
        }
        // Either Start axis toggles the pause; clearing canPressPause first means the next toggle
        // needs a release.
        if (canPressPause && (InputManager.GetAxis("Start_1", PlayerID.One) != 0 || InputManager.GetAxis("Start_2", PlayerID.One) != 0)) {
            canPressPause = false;
            paused = !paused;
            if (paused) {
                // Timescale 0 halts scaled time; the menu is reset so each pause opens on the
                // first option.
                Time.timeScale = 0;
                menuLevel = 0;
                selectedOption = 0;
            }
            else {
                Time.timeScale = 1;
                // Unpausing moves the command list 1000 units down so it leaves view.
                commandListObject.GetComponent<RectTransform>().localPosition = new Vector3(0, -1000, 0);
            }
        }
        // The highlight is recoloured every frame, paused or not: the selected option dark blue,
        // the others black.
        options[selectedOption].color = new Color(0, 0, 0.67f, 1);
        for (int i = 0; i < options.Length; i++) {
            if (i != selectedOption) {
                options[i].color = new Color(0, 0, 0, 1);
            }
        }
        if (paused && menuLevel == 0) {
            myImage.enabled = true;
            options[0].enabled = true;
            options[1].enabled = true;
            options[2].enabled = true;
            pauseHeader.enabled = true;
            // Choice 0 resumes, choice 1 opens the command list, choice 2 resumes time before
            // loading the character select scene, because Time.timeScale carries over into the
            // next scene.
            if (canPressLP && (InputManager.GetAxis("LightPunch_1", PlayerID.One) != 0 || InputManager.GetAxis("LightPunch_2", PlayerID.One) != 0)) {
                canPressLP = false;
                if (selectedOption == 0) {
                    paused = false;
                    Time.timeScale = 1;
                } else if (selectedOption == 1) {
                    menuLevel = 1;
                    // The list is rebuilt each time it opens, from both players' current commands,
                    // and shown from the top row.
                    commandList = generateCombinedMoves();
                    viewLevel = 0;
                    commandListObject.GetComponent<RectTransform>().localPosition = Vector3.zero;
                    commandListObject.GetComponent<CommandListScript>().setView(commandList, viewLevel);
                } else if (selectedOption == 2) {
                    paused = false;
                    Time.timeScale = 1;
                    SceneManager.LoadScene("CharacterSelectScreen");
                }
            }
            // LightKick at the top level is a shortcut that resumes play.
            if (canPressLK && (InputManager.GetAxis("LightKick_1", PlayerID.One) != 0 || InputManager.GetAxis("LightKick_2", PlayerID.One) != 0)) {
                canPressLK = false;
                paused = false;
                Time.timeScale = 1;
            }
            // Positive vertical input moves the highlight up to a lower index and negative input
            // moves it down; up from 0 wraps to 2 and down from 2 wraps to 0. The first match
            // clears canPressVert, so at most one step happens per frame.
            if (canPressVert && (InputManager.GetAxis("Vertical_1", PlayerID.One) > 0 || InputManager.GetAxis("MVertical_1", PlayerID.One) > 0 || InputManager.GetAxis("Vertical_2", PlayerID.One) > 0)) {
                canPressVert = false;
                selectedOption--;
                if (selectedOption < 0) {
                    selectedOption = options.Length-1;
                }
            }
            if (canPressVert && (InputManager.GetAxis("Vertical_1", PlayerID.One) < 0 || InputManager.GetAxis("MVertical_1", PlayerID.One) < 0 || InputManager.GetAxis("Vertical_2", PlayerID.One) < 0)) {
                canPressVert = false;
                selectedOption++;
                if (selectedOption > options.Length-1) {
                    selectedOption = 0;
                }
            }
        }
        else {
            // Outside the top menu the pause panel is hidden; at menuLevel 1 LightKick returns to
            // the options and vertical input scrolls the list.
            myImage.enabled = false;
            options[0].enabled = false;
            options[1].enabled = false;
            options[2].enabled = false;
            pauseHeader.enabled = false;
            if (menuLevel == 1) {
                if (canPressLK && (InputManager.GetAxis("LightKick_1", PlayerID.One) != 0 || InputManager.GetAxis("LightKick_2", PlayerID.One) != 0)) {
                    canPressLK = false;
                    commandListObject.GetComponent<RectTransform>().localPosition = new Vector3(0, -1000, 0);
                    menuLevel = 0;
                }
                if (canPressVert && (InputManager.GetAxis("Vertical_1", PlayerID.One) > 0 || InputManager.GetAxis("MVertical_1", PlayerID.One) > 0 || InputManager.GetAxis("Vertical_2", PlayerID.One) > 0)) {
                    canPressVert = false;
                    viewLevel--;
                    if (viewLevel < 0) {
                        viewLevel = 0;
                    }
                    commandListObject.GetComponent<CommandListScript>().setView(commandList, viewLevel);
                }
                if (canPressVert && (InputManager.GetAxis("Vertical_1", PlayerID.One) < 0 || InputManager.GetAxis("MVertical_1", PlayerID.One) < 0 || InputManager.GetAxis("Vertical_2", PlayerID.One) < 0)) {
                    canPressVert = false;
                    viewLevel++;
                    // Scrolling stays between 0 and Count minus 6; with 10 rows the index stops at
                    // 4.
                    if (viewLevel > commandList.Count-6) {
                        viewLevel = commandList.Count - 6;
                    } 
                    commandListObject.GetComponent<CommandListScript>().setView(commandList, viewLevel);
                }
            }
            else {
                commandListObject.GetComponent<RectTransform>().localPosition = new Vector3(0, -1000, 0);
            }
        }
	}

    /// <summary>
    /// Walks a fixed list of input strings in order and, for each, takes the first move of each
    /// player that uses it. A paired or single row is added, covered moves are removed, and the
    /// same input is tried again while anything is left to match.
    /// </summary>
    public List<CombinedMoveCommand> generateCombinedMoves() {
        List<CombinedMoveCommand> commands = new List<CombinedMoveCommand>();
        string[] inputStrings = {"LP", "ForwardLP", "DownLP", "LK", "ForwardLK", "DownLK", "MP", "ForwardMP", "DownMP", "MK", "ForwardMK", "DownMK", "HP", "ForwardHP", "DownHP", "HK", "ForwardHK", "DownHK",
        "LHP", "LPHK", "LKHP", "LHK", "MHP", "MPHK", "MKHP", "MHK", "HPHK", "LHPHK", "LKHPHK", "MHPHK", "MKHPHK"};
        List<List<string>> inputs = new List<List<string>>();
        foreach (string input in inputStrings) {
            inputs.Add(MoveCommand.convertInputString(input));
        }
        List<MoveCommand> player1Commands = new List<MoveCommand>();
        // Rows use the objects returned by duplicate(); the loop below edits their flags and
        // inputs and removes them from these lists. getPlayer(true) feeds the player 1 column and
        // getPlayer(false) player 2.
        foreach (MoveCommand command in CameraController.currentCam.getPlayer(true).GetComponent<BattleController>().getCommands()) {
            player1Commands.Add(command.duplicate());
        }
        List<MoveCommand> player2Commands = new List<MoveCommand>();
        foreach (MoveCommand command in CameraController.currentCam.getPlayer(false).GetComponent<BattleController>().getCommands()) {
            player2Commands.Add(command.duplicate());
        }
        for (int i = 0; i < inputs.Count; i++) {
            List<string> inputList = inputs[i];
            MoveCommand move1 = null;
            foreach (MoveCommand move in player1Commands) {
                if (move.usesInput(inputList)) {
                    move1 = move;
                    break;
                }
            }
            MoveCommand move2 = null;
            foreach (MoveCommand move in player2Commands) {
                if (move.usesInput(inputList)) {
                    move2 = move;
                    break;
                }
            }
            // Pairing needs both moves found, equal ultStars, and a shared ground or air state.
            if (move1 != null && move2 != null && move1.ultStars == move2.ultStars) {
                if ((move1.onGround && move2.onGround) || (move1.inAir && move2.inAir)) {
                    CombinedMoveCommand command = new CombinedMoveCommand(move1, move2);
                    commands.Add(command);
                    bool moveMade = false;
                    // A move is dropped once the row covers it fully: the same ground and air
                    // flags and as many input combinations.
                    if (command.onGround == move1.onGround && command.inAir == move1.inAir && command.inputs.Count == move1.inputs.Count) {
                        player1Commands.Remove(move1);
                    }
                    if (command.onGround == move2.onGround && command.inAir == move2.inAir && command.inputs.Count == move2.inputs.Count) {
                        player2Commands.Remove(move2);
                    }
                    // If the row covers fewer states than a move, that state is cleared from both
                    // moves and the input is tried again. E.g. move1 ground and air, move2 ground
                    // only: the row is ground-only, move1 becomes air-only, and on the retry it
                    // can pair or stand alone.
                    if (command.onGround != move1.onGround || command.onGround != move2.onGround || command.inAir != move1.inAir || command.inAir != move2.inAir) {
                        moveMade = true;
                        if (command.onGround) {
                            move1.onGround = false;
                            move2.onGround = false;
                        }
                        if (command.inAir) {
                            move1.inAir = false;
                            move2.inAir = false;
                        }
                    }
                    else {
                        // States match here, so each move loses the combinations the row already
                        // lists; j-- undoes the step after RemoveAt so the item that shifts into j
                        // is still checked.
                        for (int j = 0; j < move1.inputs.Count; j++) {
                            if (command.usesInput(move1.inputs[j])) {
                                move1.inputs.RemoveAt(j);
                                j--;
                                moveMade = true;
                            }
                        }
                        for (int j = 0; j < move2.inputs.Count; j++) {
                            if (command.usesInput(move2.inputs[j])) {
                                move2.inputs.RemoveAt(j);
                                j--;
                                moveMade = true;
                            }
                        }
                    }
                    // Anything trimmed means the same input index is tried again with the
                    // shortened moves.
                    if (moveMade) {
                        i--;
                    }
                    continue;
                }
            }
            // When both players match but cannot be paired, player 1 gets a row on this pass and
            // the same input is matched again for player 2's move.
            if (move1 != null) {
                commands.Add(new CombinedMoveCommand(move1, true));
                player1Commands.Remove(move1);
                if (move2 != null) {
                    i--;
                }
            } else if (move2 != null) {
                commands.Add(new CombinedMoveCommand(move2, false));
                player2Commands.Remove(move2);
            }
        }
        return commands;
    }
}
/// <summary>
/// One row of the command list: a move name for each player, or "-" where only one player has it,
/// with shared inputs and ground, air and ultimate data.
/// </summary>
public class CombinedMoveCommand {
    // For the name of the move which shows up in the selections for Player 1
    public string moveName1;
    // For the name of the move which shows up in the selections for Player 2
    public string moveName2;
    // Input strings needed for the move. Can be more than one if the move is the same for both players, but the inputs are different (e.g. 214LP and 421LP for Fran)
    public List<List<string>> inputs;
    // Whether the move can be used while on the ground or in the air
    public bool onGround;
    public bool inAir;
    // Whether it's an ultimate (0 if it isn't)
    public int ultStars;

    // Meant for creating a command which might be usable on both players but with different moves
    public CombinedMoveCommand(MoveCommand move1, MoveCommand move2) {
        this.moveName1 = move1.moveName;
        this.moveName2 = move2.moveName;
        this.onGround = move1.onGround && move2.onGround; // If both moves can be used on the ground, the move is usable on the ground
        this.inAir = move1.inAir && move2.inAir; // Same rule for airborne
        // Taken from move1 alone; generateCombinedMoves pairs only moves whose ultStars match.
        this.ultStars = move1.ultStars;
        this.inputs = new List<List<string>>();
        // For each input combination, if both move commands have the input combination, then the move might be usable on either, don't specify which
        foreach (List<string> inputList in move1.inputs) {
            if (move2.usesInput(inputList)) {
                this.inputs.Add(inputList);
            }
        }
    }
    // Meant to create a command specifically for player 1 or specifically for player 2
    public CombinedMoveCommand(MoveCommand move, bool playerNum) {
        if (playerNum) {
            this.moveName1 = move.moveName;
            this.moveName2 = "-"; // Replace the second name to be blank
        } else {
            this.moveName2 = move.moveName;
            this.moveName1 = "-"; // Replace the first name to be blank
        }
        this.onGround = move.onGround;
        this.inAir = move.inAir;
        this.ultStars = move.ultStars;
        // Same list object as move.inputs, so later edits to either show in both.
        this.inputs = move.inputs;
    }
    // Returns if this command uses the given input combination
    public bool usesInput(List<string> inputList) {
        foreach (List<string> inputs in this.inputs) {
            if (inputs.Count != inputList.Count) { // If they aren't the same length, they're definitely not the same
                continue;
            }
            bool sameInputs = true;
            for (int i = 0; i < inputList.Count; i++) { // If all of the inputs are the same, then this command uses the input combination
                // Lists match only when equal strings sit in the same positions; the same strings
                // in a different order do not match.
                if (!inputList[i].Equals(inputs[i])) {
                    sameInputs = false;
                    break;
                }
            }
            if (sameInputs) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// E.g. names A and B with one combination of 2, 3, 6 and LP gives "Move Names: A, B ===
    /// Inputs: 236LP === Ground: True === Aerial: False"; the ultimate part is added only when
    /// ultStars is above 0.
    /// </summary>
    public override string ToString() {
        string temp = "Move Names: " + moveName1 + ", " + moveName2;
        temp += " === ";
        temp += "Inputs: ";
        foreach (List<string> inputList in inputs) {
            foreach (string input in inputList) {
                temp += input;
            }
            temp += " ";
        }
        temp += "=== Ground: " + onGround + " === Aerial: " + inAir;
        if (ultStars > 0) {
            temp += " === Ultimate: " + ultStars;
        }
        return temp;
    }
}
