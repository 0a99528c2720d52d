/*
 * Shows six move commands in UI rows that it finds by name under this transform. setView fills the
 * rows from a list, beginning at a clamped start index. On the first call it also locates each
 * row's texts and images. After that, Update cycles each row through its command's alternative
 * input sequences every 0.75 of timer. It then redraws each row's icons through setMoveIcons.
 * Before the first setView call, Update does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CommandListScript : MonoBehaviour {
	public Sprite[] icons;
	
	/// <summary>
	/// Six rows, each with a left and a right name text; moveIcons has nine icon slots per row and
	/// starIcons has three.
	/// </summary>
	private Text[,] moveNames;
	private Image[,] moveIcons;
	private Image[,] starIcons;
	private Text[] orText;
	private Text[] groundAirText;
	/// <summary>
	/// For each row, the index of the alternative input sequence currently drawn in that row.
	/// </summary>
	private int[] inputsToShow;
	private CombinedMoveCommand[] commandsToShow;
	private float timer;

	void Start () {
	}

	void Update () {
		// Adds a fixed 1/60 each frame, so a cycle step takes 45 frames whatever the frame rate.
		this.timer += 1/60f;
		
		// inputsToShow stays null until setView builds the row arrays, so no cycling happens
		// before then.
		if(timer >= 0.75f && inputsToShow != null){
			this.timer = 0;
			for(int i = 0;i < inputsToShow.Length;i++){
				inputsToShow[i]++;
				if(inputsToShow[i] >= commandsToShow[i].inputs.Count){
					inputsToShow[i] = 0;
				}
			}
			for(int i = 0;i < commandsToShow.Length;i++){
				this.setMoveIcons(i);
			}
		}
	}
	
	/// <summary>
	/// Hides all nine icons of row n, then shows one icon for each input in the row's current
	/// sequence. Inputs are read in order but placed from the highest slot down. For example, Down,
	/// Forward, LP put Down in slot 2, Forward in slot 1 and LP in slot 0.
	/// </summary>
	public void setMoveIcons(int n){
		for(int i = 0;i < this.moveIcons.GetLength(1);i++){
			this.moveIcons[n,i].enabled = false;
		}
		CombinedMoveCommand comm = commandsToShow[n];
		for(int i = comm.inputs[this.inputsToShow[n]].Count-1;i >= 0;i--){
			string input = comm.inputs[this.inputsToShow[n]][comm.inputs[this.inputsToShow[n]].Count-1-i];
			this.moveIcons[n,i].enabled = true;
			// Rotation is reset here because Down reuses the Forward sprite turned -90 degrees
			// about z. An input matching none of the names below keeps the slot visible with its
			// old sprite.
			this.moveIcons[n,i].GetComponent<RectTransform>().localRotation = Quaternion.identity;
			if(input.Equals("Forward")){
				this.moveIcons[n,i].sprite = this.icons[0];
			}
			else if(input.Equals("Down")){
				this.moveIcons[n,i].sprite = this.icons[0];
				this.moveIcons[n,i].GetComponent<RectTransform>().localRotation = Quaternion.Euler(0,0,-90);
			}
			else if(input.Equals("LP")){
				this.moveIcons[n,i].sprite = this.icons[1];
			}
			else if(input.Equals("LK")){
				this.moveIcons[n,i].sprite = this.icons[2];
			}
			else if(input.Equals("MP")){
				this.moveIcons[n,i].sprite = this.icons[3];
			}
			else if(input.Equals("MK")){
				this.moveIcons[n,i].sprite = this.icons[4];
			}
			else if(input.Equals("HP")){
				this.moveIcons[n,i].sprite = this.icons[5];
			}
			else if(input.Equals("HK")){
				this.moveIcons[n,i].sprite = this.icons[6];
			}
		}
	}
	
	/// <summary>
	/// Fills the six rows with consecutive entries of commandList starting at startIndex.
	/// </summary>
	public void setView(List<CombinedMoveCommand> commandList, int startIndex){
		// One-time setup: a breadth-first walk finds nodes named MoveUI plus a row number. It
		// stores each such node's named children by that number minus one.
		if(this.moveNames == null){
			this.timer = 0;
			this.moveNames = new Text[6,2];
			this.moveIcons = new Image[6,9];
			this.starIcons = new Image[6,3];
			this.orText = new Text[6];
			this.groundAirText = new Text[6];
			this.inputsToShow = new int[6];
			this.commandsToShow = new CombinedMoveCommand[6];
			for(int i = 0;i < 6;i++){
				this.inputsToShow[i] = 0;
			}
			
			Queue<Transform> queue = new Queue<Transform>();
			queue.Enqueue(this.transform);
			while(queue.Count > 0){
				Transform t = queue.Dequeue();
				int index = 0;
				if(t.name.Contains("MoveUI")){
					// The text after the six-character MoveUI prefix must parse as an int from 1
					// to 6; e.g. MoveUI3 fills row index 2.
					index = int.Parse(t.name.Substring(6));
				}
				foreach(Transform childT in t){
					if(childT.name.Contains("MoveUI")){
						queue.Enqueue(childT);
						continue;
					}
					// Children of nodes that are not MoveUI rows, including the root's own
					// children, are not recorded.
					if(index == 0){
						continue;
					}
					if(childT.name.Equals("moveNameLeft")){
						this.moveNames[index-1,0] = childT.GetComponent<Text>();
					}
					if(childT.name.Equals("moveNameRight")){
						this.moveNames[index-1,1] = childT.GetComponent<Text>();
					}
					if(childT.name.Equals("OrText")){
						this.orText[index-1] = childT.GetComponent<Text>();
					}
					if(childT.name.Equals("GroundAirText")){
						this.groundAirText[index-1] = childT.GetComponent<Text>();
					}
					for(int i = 0;i < 9;i++){
						if(childT.name.Equals("MoveIcon"+(i+1))){
							this.moveIcons[index-1,i] = childT.GetComponent<Image>();
						}
					}
					for(int i = 0;i < 3;i++){
						if(childT.name.Equals("StarIcon"+(i+1))){
							this.starIcons[index-1,i] = childT.GetComponent<Image>();
						}
					}
				}
			}
		}
		
		if(startIndex < 0){
			startIndex = 0;
		}
		// The loop below always reads six consecutive entries, so commandList needs at least six.
		// For example, 10 commands with startIndex 8 clamp to 4, showing entries 4 to 9.
		if(startIndex > commandList.Count-6){
			startIndex = commandList.Count-6;
		}
		
		// Or labels, ground/air labels and stars are all hidden first, then switched back on per
		// row as each command requires.
		for(int i = 0;i < orText.Length;i++){
			this.orText[i].enabled = false;
		}
		for(int i = 0;i < groundAirText.Length;i++){
			this.groundAirText[i].enabled = false;
		}
		
		for(int i = 0;i < starIcons.GetLength(0);i++){
			for(int j = 0;j < starIcons.GetLength(1);j++){
				this.starIcons[i,j].enabled = false;
			}
		}
		
		
		for(int i = startIndex;i < startIndex+6;i++){
			CombinedMoveCommand comm = commandList[i];
			int ind = i-startIndex;
			this.commandsToShow[ind] = comm;
			// A sequence index kept from the previous command is reset to 0 when the new command
			// has fewer sequences.
			if(this.inputsToShow[ind] >= comm.inputs.Count){
				this.inputsToShow[ind] = 0;
			}
			
			this.moveNames[ind,0].text = comm.moveName1;
			this.moveNames[ind,1].text = comm.moveName2;
			// The "or" label joins two names; a single-player row shows "-" for the other.
			if(!comm.moveName1.Equals("-") && !comm.moveName2.Equals("-")){
				this.orText[ind].enabled = true;
			}
			// The label appears only when the move is limited to exactly one of ground or air.
			if(comm.onGround != comm.inAir){
				this.groundAirText[ind].enabled = true;
				if(comm.onGround){
					this.groundAirText[ind].text = "[GROUND]";
				}else{
					this.groundAirText[ind].text = "[AIR]";
				}
			}
			
			// ultStars switches on that many stars, up to three.
			if(comm.ultStars > 0){
				this.starIcons[ind,0].enabled = true;
			}
			if(comm.ultStars > 1){
				this.starIcons[ind,1].enabled = true;
			}
			if(comm.ultStars > 2){
				this.starIcons[ind,2].enabled = true;
			}
			
			this.setMoveIcons(ind);
		}
	}
}
