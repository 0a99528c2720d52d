/*
 * Describes a move by name, the input sequences that trigger it, whether it works on the ground or
 * in the air, and its ult star count. convertInputString splits each input string into a token
 * list. usesInput matches one token list exactly, sameCommand checks another command's sequences
 * and flags against this one, and duplicate copies a command with fresh lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveCommand{
	public string moveName;
	public List<List<string>> inputs;
	public bool onGround;
	public bool inAir;
	public int ultStars;

	public MoveCommand(string moveName,string[] originalInputs,bool onGround, bool inAir, int ultStars = 0){
		this.moveName = moveName;
		this.onGround = onGround;
		this.inAir = inAir;
		this.ultStars = ultStars;
		setUpList(originalInputs);
	}

	private void setUpList(string[] originalInputs){
		inputs = new List<List<string>> ();

		foreach(string str in originalInputs){
			List<string> inputList = convertInputString (str);
			inputs.Add (inputList);
		}
	}

	/// <summary>
	/// Exact, order-sensitive comparison against each stored sequence of equal length.
	/// </summary>
	public bool usesInput(List<string> inputList){
		foreach (List<string> list in inputs) {
			if (list.Count != inputList.Count)
				continue;

			bool works = true;
			for (int i = 0; i < inputList.Count; i++) {
				if (!inputList [i].Equals (list [i])) {
					works = false;
					break;
				}
			}

			if (works)
				return true;
		}

		return false;
	}

	public bool sameCommand(MoveCommand other){
		// Only other's sequences must all appear here, so the check is one-directional. A command
		// with fewer sequences than this one never matches.
		if (other.inputs.Count < inputs.Count)
			return false;

		foreach (List<string> otherInput in other.inputs) {
			if (!usesInput (otherInput))
				return false;
		}

		return this.onGround == other.onGround && this.inAir == other.inAir && this.ultStars == other.ultStars;
	}

	public MoveCommand duplicate(){
		// Built with no inputs, then given deep copies, so later edits to either command's lists
		// leave the other untouched.
		MoveCommand newCommand = new MoveCommand (moveName, new string[0], onGround, inAir, ultStars);
		List<List<string>> newInputs = new List<List<string>> ();
		foreach (List<string> inputList in this.inputs) {
			List<string> newList = new List<string> ();
			foreach (string str in inputList) {
				newList.Add (str);
			}
			newInputs.Add (newList);
		}
		newCommand.inputs = newInputs;
		return newCommand;
	}

	public static List<string> convertInputString(string str){
		List<string> inputList = new List<string> ();
		// A leading Forward or Down becomes its own token. Substring then drops that word's seven
		// or four characters.
		if(str.Contains("Forward")){
			inputList.Add ("Forward");
			str = str.Substring (7);
		}

		if (str.Contains ("Down")) {
			inputList.Add ("Down");
			str = str.Substring (4);
		}

		// An odd-length rest pairs its first character with the next two in turn: "XYZ" becomes
		// "XZYZ", giving tokens "XZ" and "YZ".
		if (str.Length % 2 == 1) {
			str = str.Substring (0, 1) + str.Substring (2, 1) + str.Substring (1);
		}

		// The remaining even-length string is cut into two-character tokens.
		for (int i = 0; i < str.Length; i += 2) {
			inputList.Add (str.Substring (i, 2)); 
		}

		return inputList;
	}
}
