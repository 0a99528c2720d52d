/*
 * Holds one alternate costume as a serializable record: a name, a color array and two model-name
 * arrays, stored exactly as passed.
 */
using UnityEngine;

[System.Serializable]
public class AltCostume {
	public string costumeName;
	public Color[] altColors;
	public string[] modelsFrom, modelsTo;
	
	public AltCostume(string costumeName, Color[] altColors, string[] modelsFrom, string[] modelsTo){
		this.costumeName = costumeName;
		this.altColors = altColors;
		this.modelsFrom = modelsFrom;
		this.modelsTo = modelsTo;
	}
}
