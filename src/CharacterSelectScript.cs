/*
 * Runs a two-player team select screen. Start lays out a centered grid of portraits: a favorites
 * cell, a random cell, then one cell per entry of characters. It also places a cursor for each
 * side. Update then moves each side through a small mode machine of picking, lineup editing, ready
 * and favorites browsing. Picks go straight into a shared TeamController as parallel name and
 * costume lists, and at the end of every frame this script brings its 3D preview objects and UI
 * nameplates back in line with those lists. Saved rosters live in PlayerPrefs as a 5 by 100 grid
 * that the favorites methods always reload and rewrite whole. Once both sides are ready, a random
 * character is drawn for each empty entry and the match scene is loaded.
 */
using System;
using System.Collections.Generic;
using TeamUtility.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterSelectScript : MonoBehaviour {

	public GameObject portraitPrefab;
	public GameObject questionMarkPrefab;
	public GameObject nameplatePrefab;
	public Sprite favoritesPortrait;
	public Sprite randomPortrait;
	public Sprite select1;
	public Sprite select2;

	/// <summary>
	/// Selectable characters in grid order. Each needs a SelectCharData whose charName matches a
	/// prefab under Resources/Prefabs/CharacterSelect and is a key in displayNames, because the
	/// nameplate label indexes that dictionary directly.
	/// </summary>
	public List<GameObject> characters;
	/// <summary>
	/// Portrait objects in row-major order, so index p sits at row p / width and column p % width.
	/// Index 0 is favorites, 1 is random, and p &gt;= 2 is characters[p-2].
	/// </summary>
	private List<GameObject> portraits;
	/// <summary>
	/// Grid columns and rows. count is characters.Count plus the two extra cells and may be less
	/// than width * height, which leaves the last row short.
	/// </summary>
	private int width;
	private int height;
	private int count;
	/// <summary>
	/// Distance between portrait centers in canvas units. It is also the base for the portrait and
	/// cursor scale.
	/// </summary>
	private float scalar;
	private GameObject player1Select;
	private GameObject player2Select;
	private GameObject startButton1;
	private GameObject startButton2;
	private GameObject favoritesUI1;
	private GameObject favoritesUI2;
	private GameObject lineupUI1;
	private GameObject lineupUI2;
	private GameObject selectUI1;
	private GameObject selectUI2;
	/// <summary>
	/// Cursor indices into portraits for each side. A vertical move into a short last row can leave
	/// one past count - 1 until the clamp at the top of the next Update pulls it back.
	/// </summary>
	private int pos1;
	private int pos2;

	/// <summary>
	/// Edge-trigger latches. An action fires only while its latch is true and clears it on firing,
	/// and the latch is set again once its axis reads exactly 0, so a held button or stick acts
	/// once.
	/// </summary>
	private bool canPressHor1;
	private bool canPressHor2;
	private bool canPressVert1;
	private bool canPressVert2;
	private bool canPressLP1;
	private bool canPressLP2;
	private bool canPressLK1;
	private bool canPressLK2;
	private bool canPressStart1;
	private bool canPressStart2;
	private bool canPressMP1;
	private bool canPressMP2;
	private bool canPressHP1;
	private bool canPressMK1;
	private bool canPressMK2;

	/// <summary>
	/// Seconds LightKick has been held while picking; reset to 0 whenever LightKick reads 0.
	/// </summary>
	private float backTime1;
	private float backTime2;

	private int mode1; //0 - Selecting Roster; 1 - Modifing Roster; 2 - Ready; 3 - Select Favorites
	private int mode2;

	/// <summary>
	/// 3D preview objects, one per team entry, at the same index as teamControl.team1/team2 and
	/// costumes1/costumes2. A question mark object marks an empty, random entry.
	/// </summary>
	private List<GameObject> selections1;
	private List<GameObject> selections2;
	/// <summary>
	/// UI labels, one per preview. At the end of each frame they are trimmed or grown to match the
	/// number of selections.
	/// </summary>
	private List<GameObject> nameplates1;
	private List<GameObject> nameplates2;
	/// <summary>
	/// Shared roster holder, looked up lazily in Update. Its team lists hold charName strings, and
	/// an empty string means a random pick.
	/// </summary>
	private TeamController teamControl;

	/// <summary>
	/// Index of the lineup entry being edited in mode 1. It is wrapped into range before each use
	/// because removals and rebuilds can leave it stale.
	/// </summary>
	private int selectedNameplate1;
	private int selectedNameplate2;

	/// <summary>
	/// Request to put both sides into lineup editing. It is applied at the very end of Update,
	/// after the nameplate lists have been resized to the current rosters.
	/// </summary>
	private bool setModeTo1;

	/// <summary>
	/// Maps charName to the label shown on nameplates.
	/// </summary>
	private Dictionary<string, string> displayNames;

	/// <summary>
	/// Prompt shown only while side 1 edits its lineup and side 2 has no entries.
	/// </summary>
	private Image pressCPUImage;
	private Text pressCPUText;

	private string[,] favoriteNames; //max of 5 characters x 100 team top
	private int[,] favoriteCost; //max of 5 characters x 100 team top

	private int favIndex1; //index of favorite/recently played team
	private int favIndex2;

	/// <summary>
	/// When set and only one TeamController exists, every frame refills both teams with one to five
	/// random entries each and marks both sides ready.
	/// </summary>
	private bool AI_VS_AI_MODE = false;
	/// <summary>
	/// When set, either side reaching ready is enough to load the match, and one extra random entry
	/// is appended to team 2 before loading.
	/// </summary>
	private bool IS_TESTING_MODE_ON = false;

	/// <summary>
	/// Caches the named canvas children, sizes and fills the portrait grid, creates the two cursors
	/// and seeds the display names. count, width and height are computed only here.
	/// </summary>
	void Start () {
		setModeTo1 = false;
		// Children are matched by exact name directly under the canvas. Update uses every field
		// set here without a null check, so each of these names must be present.
		foreach (Transform child in FindObjectOfType<Canvas>().transform) {
			if (child.name.Equals("PressStart1")) {
				startButton1 = child.gameObject;
			} 
			else if (child.name.Equals("PressStart2")) {
				startButton2 = child.gameObject;
			} 
			else if (child.name.Equals("PressCPUImage")) {
				pressCPUImage = child.GetComponent<Image> ();
			} 
			else if (child.name.Equals("PressCPUText")) {
				pressCPUText = child.GetComponent<Text> ();
			} 
			else if (child.name.Equals("FavoritesUI1")) {
				favoritesUI1 = child.gameObject;
			}
			else if (child.name.Equals("FavoritesUI2")) {
				favoritesUI2 = child.gameObject;
			}
			else if (child.name.Equals("LineupUI1")) {
				lineupUI1 = child.gameObject;
			}
			else if (child.name.Equals("LineupUI2")) {
				lineupUI2 = child.gameObject;
			}
			else if (child.name.Equals("SelectUI1")) {
				selectUI1 = child.gameObject;
			}
			else if (child.name.Equals("SelectUI2")) {
				selectUI2 = child.gameObject;
			}
		}

		count = characters.Count+2; //extra portraits: >Favorites and >RandomCharacter
		// Rows are first estimated from count and 3.555, then columns are the ceiling needed to
		// hold count. For example, 10 characters give count 12, height round(sqrt(3.375)) = 2 and
		// width 6.
		height = Mathf.RoundToInt(Mathf.Sqrt(count/3.555f)); //attempt to create perfect square - by pixel-pushing
		// Keeps at least one row.
		if (height < 1) {height = 1;}
		width = Mathf.CeilToInt((float) count / (float) height); //still in pixel-pushing mode

		// The branches below shift one row or column when that divides count evenly and the shape
		// ratio stays between 2.4 and 4.6; otherwise they keep whichever current dimension already
		// divides count. Only the first match applies. For count 12 (width 6, height 2), the first
		// four branches fail and the fifth sets height to 12 / 6 = 2, a full 6 by 2 grid.
		if (height > 1 && count % (height-1) == 0 && count % height != 0 && (count / Mathf.Pow(height-1,2)) > 2.4f && (count / Mathf.Pow(height-1,2)) < 4.6f) { 				//if the number of rows is only 1 more than a square
			height = height-1;
			width = count / height;
		} else if (count % (height+1) == 0 && count % height != 0 && (count / Mathf.Pow(height-1,2)) > 2.4f && (count / Mathf.Pow(height-1,2)) < 4.6f) {	//if the number of rows is only 1 less than a square
			height = height+1;
			width = count / height;
		} else if (width > 1 && count % (width-1) == 0 && count % width != 0 && Mathf.Pow(width-1,2) / count > 2.4f && Mathf.Pow(width-1,2) / count < 4.6f) { 				//if the number of columns is only 1 more than a square
			width = width-1;
			height = count / width;
		} else if (count % (width+1) == 0 && count % width != 0 && Mathf.Pow(width-1,2) / count > 2.4f && Mathf.Pow(width-1,2) / count < 4.6f) { 	//if the number of columns is only 1 less than a square
			width = width+1;
			height = count / width;
		} else if (count % width == 0) { 				//if the number of columns by width works out to an even number
			height = count / width;
		} else if (count % height == 0) {				//if the number of rows by height works out to an even number
			width = count / height;
		}

		// Fits the grid inside 1800 by 450 canvas units. For a 6 by 2 grid that is min(300, 225) =
		// 225.
		scalar = Mathf.Min(1800f/width, 450f/height);

		Canvas canvas = FindObjectOfType<Canvas>();
		portraits = new List<GameObject> ();
		selections1 = new List<GameObject> ();
		selections2 = new List<GameObject> ();
		nameplates1 = new List<GameObject> ();
		nameplates2 = new List<GameObject> ();

		// current counts placed cells and picks the sprite: 0 is favorites, 1 is random, then
		// characters[current-2].
		int current = 0;
		for (int i = 0; i < height; i++) {
			for (int j = 0; j < width; j++) {
				GameObject portrait = Instantiate (portraitPrefab);
				portrait.transform.SetParent (canvas.transform);

				if (current == 0) {
					portrait.GetComponent<Image>().sprite = favoritesPortrait;
				} else if (current == 1) {
					portrait.GetComponent<Image>().sprite = randomPortrait;
				} else {
					portrait.GetComponent<Image>().sprite = characters[current-2].GetComponent<SelectCharData>().portrait;
				}

				// Centers columns around x 0. Odd widths use the integer half, so width 7 gives
				// offsets -3 to 3. Even widths need the float half, so 6 columns give -2.5 to 2.5;
				// the integer half would give -2 to 3.
				float xx = j - ((width-1)/2);
				if (width % 2 == 0) {
					xx = j - ((width-1f)/2f);
				}
				float yy = i - ((height-1)/2);
				if (height % 2 == 0) {
					yy = i - ((height-1f)/2f);
				}
				// Negating puts row 0 on top, and the grid is centered at y 270.
				yy *= -1;
				portrait.GetComponent<RectTransform> ().localPosition = new Vector3 (scalar * xx, 270 + scalar * yy, 0);
				// Portrait scale is scalar / 100, so spacing and size shrink together as the grid
				// grows.
				portrait.GetComponent<RectTransform> ().localScale = new Vector3 (scalar, scalar, scalar) * 0.01f;
				portraits.Add (portrait);
				current++;
				// Stops once every character has a cell, which leaves the last row short when
				// count < width * height.
				if (current-2 >= characters.Count) {
					break;
				}
			}
			if (current-2 >= characters.Count) {
				break;
			}

			mode1 = 0;
			mode2 = 0;

			// A TeamController that already holds a team, or a second controller, means a roster
			// was carried into this scene, so both sides switch to lineup editing instead of
			// picking at the end of the first frame, once the nameplates exist.
			TeamController[] teamControllers = FindObjectsOfType<TeamController> ();
			if (teamControllers.Length > 1 || teamControllers[0].team1.Count > 0) {
				setModeTo1 = true;
			}
		}

		// Cursors are copies of the portrait prefab at a quarter of portrait scale. They are
		// created after the grid, so as later canvas children they render on top of it.
		player1Select = Instantiate (portraitPrefab);
		player1Select.GetComponent<Image> ().sprite = select1;
		player1Select.transform.SetParent (canvas.transform);
		player1Select.GetComponent<RectTransform> ().localScale = new Vector3 (scalar, scalar, scalar) * 0.0025f;

		player2Select = Instantiate (portraitPrefab);
		player2Select.GetComponent<Image> ().sprite = select2;
		player2Select.transform.SetParent (canvas.transform);
		player2Select.GetComponent<RectTransform> ().localScale = new Vector3 (scalar, scalar, scalar) * 0.0025f;

		pos1 = 0;
		pos2 = 0;

		canPressHor1 = true;
		canPressHor2 = true;
		canPressVert1 = true;
		canPressVert2 = true;

		displayNames = new Dictionary<string, string> ();
		displayNames.Add("MizukiSato","Mizuki Sato");
		displayNames.Add("CaheWuwa","Cahe Wuwa");
		displayNames.Add("PejibaVa","Pejiba Va");
	}

	/// <summary>
	/// Loads the preview prefab named after a charName from Resources. Resources.Load returns null
	/// when no prefab has that name, and every caller passes the result straight to Instantiate.
	/// </summary>
	public GameObject getSelectCharacter(string charName) {
		return (GameObject)Resources.Load("Prefabs/CharacterSelect/"+charName, typeof(GameObject));
	}

	/// <summary>
	/// Runs the whole screen each frame in a fixed order: resolve the controller, rebuild previews
	/// if the team lists outgrew them, clamp and place the cursors, and refresh the latches. It
	/// then handles side 1 and resyncs its nameplates, handles side 2 and resyncs its nameplates,
	/// applies any pending switch to lineup editing, and finally loads the match when the sides are
	/// ready.
	/// </summary>
	void Update () {
		
		// The controller may come over from an earlier scene. An empty team1 at first lookup is
		// treated as a fresh start, so both sides default to human.
		if (teamControl == null) {
			teamControl = FindObjectOfType<TeamController> ();

			if (teamControl.team1.Count == 0) {
				teamControl.isHuman1 = true;
				teamControl.isHuman2 = true;
			}
		}

		// Random.Range(0,5) yields 0 to 4 and each loop adds 5 minus that many question marks. A
		// roll of 3, for example, gives a team of 2 random entries.
		if (AI_VS_AI_MODE && FindObjectsOfType<TeamController>().Length == 1) {
			teamControl.isHuman1 = false;
			teamControl.isHuman2 = false;
			mode1 = 2;
			mode2 = 2;

			// Team lists, costume lists and preview objects are all replaced together so their
			// lengths stay equal.
			teamControl.team2 = new List<string>();
			teamControl.costumes2 = new List<int>();
			foreach (GameObject obj in selections2) {
				Destroy(obj);
			}
			selections2 = new List<GameObject>();
			for (int j = UnityEngine.Random.Range(0,5); j < 5; j++) {
				teamControl.team2.Add(string.Empty);
				GameObject selection = Instantiate(questionMarkPrefab);
				selections2.Add(selection);
				teamControl.costumes2.Add(-1);
			}
			teamControl.team1 = new List<string>();
			teamControl.costumes1 = new List<int>();
			foreach (GameObject obj in selections1) {
				Destroy(obj);
			}
			selections1 = new List<GameObject>();
			for (int j = UnityEngine.Random.Range(0,5); j < 5; j++) {
				teamControl.team1.Add(string.Empty);
				GameObject selection = Instantiate(questionMarkPrefab);
				selections1.Add(selection);
				teamControl.costumes1.Add(-1);
			}
		}

		// Moves each preview's x so it sits on its nameplate's screen x, keeping its own screen y
		// and depth. It uses the positions set by the previous frame's layout pass.
		for(int i = 0; i < nameplates1.Count; i++) {
			Vector3 nameFinalPos = Camera.main.WorldToScreenPoint(nameplates1[i].transform.position);
			Vector3 portrFinalPos = Camera.main.WorldToScreenPoint(selections1[i].transform.position);
			selections1[i].transform.position = new Vector3 (Camera.main.ScreenToWorldPoint(new Vector3(nameFinalPos.x, portrFinalPos.y, portrFinalPos.z)).x, portrFinalPos.y, portrFinalPos.z);
		}

		for(int i = 0; i < nameplates2.Count; i++) {
			Vector3 nameFinalPos = Camera.main.WorldToScreenPoint(nameplates2[i].transform.position);
			Vector3 portrFinalPos = Camera.main.WorldToScreenPoint(selections2[i].transform.position);
			selections2[i].transform.position = new Vector3 (Camera.main.ScreenToWorldPoint(new Vector3(nameFinalPos.x, portrFinalPos.y, portrFinalPos.z)).x, portrFinalPos.y, portrFinalPos.z);
		}

		// Team lists longer than the preview lists mean entries arrived without objects, as when a
		// roster is carried in. All previews are then rebuilt from the stored names and costumes,
		// and both sides are sent to lineup editing.
		if (selections1.Count < teamControl.team1.Count || selections2.Count < teamControl.team2.Count) {
			setModeTo1 = true;

			foreach (GameObject obj in selections1) {
				Destroy (obj);
			}
			foreach (GameObject obj in selections2) {
				Destroy (obj);
			}
			selections1 = new List<GameObject>();
			selections2 = new List<GameObject>();

			// cost is the position in the team list and is used to read the matching costume
			// index.
			int cost = 0;
			foreach(string t in teamControl.team1) {
				if (t.Length <= 0) {
					GameObject selection = Instantiate(questionMarkPrefab);
					selections1.Add(selection);
				}
				else {
					// Each stored name is matched against characters by charName before its prefab
					// is loaded and given its saved costume.
					foreach(GameObject g in characters) {
						if (g.GetComponent<SelectCharData>().charName.Equals(t)) {
							GameObject selection = Instantiate(getSelectCharacter(g.GetComponent<SelectCharData>().charName));
							selections1.Add(selection);
							selections1[selections1.Count-1].GetComponentInChildren<ColorSwapScript>().setAltCostume(teamControl.costumes1[cost]);
							break;
						}
					}
				}
				cost++;
			}
			cost = 0;
			foreach(string t in teamControl.team2) {
				if (t.Length <= 0) {
					GameObject selection = Instantiate(questionMarkPrefab);
					selections2.Add(selection);
				}
				else {
					foreach(GameObject g in characters) {
						if (g.GetComponent<SelectCharData>().charName.Equals(t)) {
							GameObject selection = Instantiate(getSelectCharacter(g.GetComponent<SelectCharData>().charName));
							selections2.Add(selection);
							selections2[selections2.Count-1].GetComponentInChildren<ColorSwapScript>().setAltCostume(teamControl.costumes2[cost]);
							break;
						}
					}
				}
				cost++;
			}
		}

		// Pulls a cursor that ended past the last real cell back to count - 1 before it is used to
		// index portraits.
		for (int i = 0; pos1 >= count; i++) {
			pos1--;
		}
		for (int i = 0; pos2 >= count; i++) {
			pos2--;
		}

		// Cursor 1 sits at the portrait's upper left and cursor 2 at its upper right, each offset
		// by 0.35 of a cell.
		player1Select.GetComponent<RectTransform> ().localPosition = portraits [pos1].GetComponent<RectTransform> ().localPosition + new Vector3 (scalar * -0.35f, scalar * 0.35f, 0);
		player2Select.GetComponent<RectTransform> ().localPosition = portraits [pos2].GetComponent<RectTransform> ().localPosition + new Vector3 (scalar * 0.35f, scalar * 0.35f, 0);

		// Every nameplate's disabled tint is reset here each frame. The mode 1 blocks then tint
		// only the selected plate orange, so this reset has to run first.
		foreach (GameObject nameplate in nameplates1) {
			ColorBlock colors = nameplate.GetComponent<Button>().colors;
			colors.disabledColor = new Color(1f, 0.8f, 0.8f, 1f);
			nameplate.GetComponent<Button>().colors = colors;
		}
		foreach (GameObject nameplate in nameplates2) {
			ColorBlock colors = nameplate.GetComponent<Button>().colors;
			// Side 2 plates turn grey while side 2 is CPU.
			if (teamControl.isHuman2) {
				colors.disabledColor = new Color(1f, 0.8f, 0.8f, 1f);
			} else {
				colors.disabledColor = new Color(0.7f, 0.7f, 0.7f, 1f);
			}
			nameplate.GetComponent<Button>().colors = colors;
		}

		// Latches rearm only when the axis is exactly 0. Side 1 reads two axes per direction, and
		// both must be idle.
		if (InputManager.GetAxis("Horizontal_1",PlayerID.One) == 0 && InputManager.GetAxis("MHorizontal_1",PlayerID.One) == 0) {
			canPressHor1 = true;
		}
		if (InputManager.GetAxis("Horizontal_2",PlayerID.One) == 0) {
			canPressHor2 = true;
		}
		if (InputManager.GetAxis("Vertical_1",PlayerID.One) == 0 && InputManager.GetAxis("MVertical_1",PlayerID.One) == 0) {
			canPressVert1 = true;
		}
		if (InputManager.GetAxis("Vertical_2",PlayerID.One) == 0) {
			canPressVert2 = true;
		}
		if (InputManager.GetAxis("LightPunch_1",PlayerID.One) == 0) {
			canPressLP1 = true;
		}
		if (InputManager.GetAxis("LightPunch_2",PlayerID.One) == 0) {
			canPressLP2 = true;
		}
		if (InputManager.GetAxis("LightKick_1",PlayerID.One) == 0) {
			canPressLK1 = true;
			backTime1 = 0;
		}
		if (InputManager.GetAxis("LightKick_2",PlayerID.One) == 0) {
			canPressLK2 = true;
			backTime2 = 0;
		}
		if (InputManager.GetAxis("Start_1",PlayerID.One) == 0) {
			canPressStart1 = true;
		}
		if (InputManager.GetAxis("Start_2",PlayerID.One) == 0) {
			canPressStart2 = true;
		}
		if (InputManager.GetAxis("MedPunch_1",PlayerID.One) == 0) {
			canPressMP1 = true;
		}
		if (InputManager.GetAxis("MedPunch_2",PlayerID.One) == 0) {
			canPressMP2 = true;
		}
		if (InputManager.GetAxis("HeavyPunch_1",PlayerID.One) == 0) {
			canPressHP1 = true;
		}
		if (InputManager.GetAxis("MedKick_1",PlayerID.One) == 0) {
			canPressMK1 = true;
		}
		if (InputManager.GetAxis("MedKick_2",PlayerID.One) == 0) {
			canPressMK2 = true;
		}

		// The prompt is visible only while side 1 edits its lineup and side 2 has no entries.
		if (mode1 == 1 && teamControl.team2.Count <= 0) {
			pressCPUImage.enabled = true;
			pressCPUText.enabled = true;
		} else {
			pressCPUImage.enabled = false;
			pressCPUText.enabled = false;
		}

		// Mode 0, picking. Panels are shown by moving them to y 0 and hidden at y -1000, and the
		// nameplate selection resets to the first entry.
		if (mode1 == 0) {
			favoritesUI1.transform.localPosition = new Vector3(favoritesUI1.transform.localPosition.x, -1000, favoritesUI1.transform.localPosition.z);
			lineupUI1.transform.localPosition = new Vector3(lineupUI1.transform.localPosition.x, -1000, lineupUI1.transform.localPosition.z);
			selectUI1.transform.localPosition = new Vector3(selectUI1.transform.localPosition.x, 0, selectUI1.transform.localPosition.z);
			selectedNameplate1 = 0;
			player1Select.GetComponent<Image> ().enabled = true;

			// Moving right past a row end wraps to that row's start, and stepping past count in a
			// short last row jumps to that row's first cell. With width 6 and count 10, cursor 5
			// goes to 6, and 6 % 6 is 0, so it returns to 0; cursor 9 goes to 10 and is sent to 6.
			if ((InputManager.GetAxis ("Horizontal_1",PlayerID.One) > 0 || InputManager.GetAxis ("MHorizontal_1",PlayerID.One) > 0) && canPressHor1) {
				canPressHor1 = false;
				pos1++;
				if (count < width * height && pos1 >= count) {
					pos1 = width * (height - 1);
				} else if (pos1 % width == 0) {
					pos1 -= width;
				}
			} else if ((InputManager.GetAxis ("Horizontal_1",PlayerID.One) < 0 || InputManager.GetAxis ("MHorizontal_1",PlayerID.One) < 0) && canPressHor1) {
				canPressHor1 = false;
				pos1--;
				// C# gives -1 % width as -1, so pos1 < 0 is checked separately. Stepping left off
				// a row start wraps to that row's end, but wrapping within a short last row goes
				// to its last real cell instead. With width 6, height 2 and count 10, cursor 6
				// becomes 5; row 0 equals height - 2, so it lands on 9.
				if (pos1 % width == width - 1 || pos1 < 0) {
					if (pos1 >= 0 && count < width * height && pos1 / width == height - 2) {
						pos1 = count - 1;
					} else {
						pos1 += width;
					}
				}
			} else if ((InputManager.GetAxis ("Vertical_1",PlayerID.One) > 0 || InputManager.GetAxis ("MVertical_1",PlayerID.One) > 0) && canPressVert1) {
				canPressVert1 = false;
				// Vertical moves wrap over the full width * height, so they can land on a missing
				// cell of a short last row. With count 10 and width 6, cursor 4 plus 6 is 10,
				// which the clamp at the top of the next Update turns into 9.
				pos1 += width;
				if (pos1 >= width * height) {
					pos1 -= width * height;
				}
			} else if ((InputManager.GetAxis ("Vertical_1",PlayerID.One) < 0 || InputManager.GetAxis ("MVertical_1",PlayerID.One) < 0) && canPressVert1) {
				canPressVert1 = false;
				pos1 -= width;
				if (pos1 < 0) {
					pos1 += width * height;
				}
			} else if (InputManager.GetAxis ("LightPunch_1",PlayerID.One) > 0 && canPressLP1) {
				canPressLP1 = false;
				// Cell 0 loads favorites slot 0 and enters browsing only if that slot holds a
				// roster. Cell 1 adds an empty name, which shows as a question mark and is drawn
				// at random at launch.
				if (pos1 == 0) {	//Favorites
					favIndex1 = 0;
					if (SetRosterToFavorites (favIndex1, true)) {
						mode1 = 3;
					}
				} else if (pos1 == 1) { //Random Character
					teamControl.team1.Add (string.Empty);
					GameObject selection = Instantiate (questionMarkPrefab);
					selections1.Add (selection);
					teamControl.costumes1.Add(-1);
				} else {
					teamControl.team1.Add (characters [pos1 - 2].GetComponent<SelectCharData> ().charName);
					GameObject selection = Instantiate (getSelectCharacter (characters [pos1 - 2].GetComponent<SelectCharData> ().charName));
					selections1.Add (selection);
					teamControl.costumes1.Add(-1);
					selections1 [teamControl.team1.Count - 1].GetComponentInChildren<ColorSwapScript> ().setAltCostume (teamControl.costumes1[teamControl.team1.Count-1]);
				}
				// A fifth entry ends picking and opens lineup editing.
				if (teamControl.team1.Count >= 5) {
					mode1 = 1;
				}
			} else if (InputManager.GetAxis ("LightKick_1",PlayerID.One) > 0) {
				backTime1 += Time.deltaTime;
			} else if (InputManager.GetAxis ("Start_1",PlayerID.One) > 0 && canPressStart1 && selections1.Count > 0) {
				canPressStart1 = false;
				mode1 = 1;
			}
		} else if (mode1 == 1) {
			// Mode 1, lineup editing. Left and right choose an entry, up and down cycle its
			// costume, and the buttons remove, save, toggle the CPU opponent, go back or ready up.
			favoritesUI1.transform.localPosition = new Vector3(favoritesUI1.transform.localPosition.x, -1000, favoritesUI1.transform.localPosition.z);
			lineupUI1.transform.localPosition = new Vector3(lineupUI1.transform.localPosition.x, 0, lineupUI1.transform.localPosition.z);
			selectUI1.transform.localPosition = new Vector3(selectUI1.transform.localPosition.x, -1000, selectUI1.transform.localPosition.z);

			ColorBlock colors = startButton1.GetComponent<Button>().colors;
			colors.disabledColor = new Color(0.75f, 0.75f, 0.75f, 1f);
			startButton1.GetComponent<Button>().colors = colors;
			startButton1.GetComponentInChildren<Text>().text = "Press [START]";

			// selectedNameplate1 can be out of range after a removal or a rebuilt lineup, so it
			// wraps to the other end before nameplates1 is indexed.
			if (selectedNameplate1 < 0) {
				selectedNameplate1 = nameplates1.Count-1;
			} 
			if (selectedNameplate1 > nameplates1.Count-1) {
				selectedNameplate1 = 0;
			}
			colors = nameplates1[selectedNameplate1].GetComponent<Button>().colors;
			colors.disabledColor = new Color(1f, 0.5f, 0f, 1f);
			nameplates1[selectedNameplate1].GetComponent<Button>().colors = colors;

			player1Select.GetComponent<Image> ().enabled = false;
			// For side 1, positive horizontal input moves the selection to the previous entry.
			if ((InputManager.GetAxis("Horizontal_1",PlayerID.One) > 0 || InputManager.GetAxis("MHorizontal_1",PlayerID.One) > 0) && canPressHor1) {
				canPressHor1 = false;
				selectedNameplate1--;
				if (selectedNameplate1 < 0) {
					selectedNameplate1 = nameplates1.Count-1;
				}
			} else if ((InputManager.GetAxis("Horizontal_1",PlayerID.One) < 0 || InputManager.GetAxis("MHorizontal_1",PlayerID.One) < 0) && canPressHor1) {
				canPressHor1 = false;
				selectedNameplate1++;
				if (selectedNameplate1 > nameplates1.Count-1) {
					selectedNameplate1 = 0;
				}
			} else if ((InputManager.GetAxis("Vertical_1",PlayerID.One) > 0 || InputManager.GetAxis("MVertical_1",PlayerID.One) > 0) && canPressVert1) {
				// Costume -1 means default, and values cycle through -1 and 0 to n-1, where n is
				// the preview's replacementNames count. With 3 names, stepping down from -1 gives
				// 2 and stepping up from 2 gives -1.
				canPressVert1 = false;
				teamControl.costumes1 [selectedNameplate1]--;
				if (teamControl.costumes1[selectedNameplate1] < -1) {
					teamControl.costumes1[selectedNameplate1] = selections1[selectedNameplate1].GetComponentInChildren<ColorSwapScript>().replacementNames.Count-1;
				}
				selections1[selectedNameplate1].GetComponentInChildren<ColorSwapScript>().setAltCostume(teamControl.costumes1[selectedNameplate1]);
			} else if ((InputManager.GetAxis("Vertical_1",PlayerID.One) < 0 || InputManager.GetAxis("MVertical_1",PlayerID.One) < 0) && canPressVert1) {
				canPressVert1 = false;
				teamControl.costumes1 [selectedNameplate1]++;
				if (teamControl.costumes1 [selectedNameplate1] > selections1 [selectedNameplate1].GetComponentInChildren<ColorSwapScript> ().replacementNames.Count - 1) {
					teamControl.costumes1 [selectedNameplate1] = -1;
				}
				selections1 [selectedNameplate1].GetComponentInChildren<ColorSwapScript> ().setAltCostume (teamControl.costumes1[selectedNameplate1]);
			} else if (InputManager.GetAxis("MedPunch_1",PlayerID.One) > 0 && canPressMP1) {
				// Removing at one index from the team, preview and costume lists keeps them
				// parallel. The selection steps back if it pointed at the old last entry, and an
				// empty lineup returns to picking.
				canPressMP1 = false;
				teamControl.team1.RemoveAt(selectedNameplate1);
				Destroy (selections1[selectedNameplate1]);
				selections1.RemoveAt(selectedNameplate1);
				teamControl.costumes1.RemoveAt(selectedNameplate1);
				if (selectedNameplate1 >= selections1.Count) {
					selectedNameplate1--;
				}

				if (selections1.Count <= 0) {
					mode1 = 0;
				}
			} else if (InputManager.GetAxis("MedKick_1",PlayerID.One) > 0 && canPressMK1) {
				canPressMK1 = false;
				SaveRosterAsFavorite (true);
			} else if (InputManager.GetAxis("HeavyPunch_1",PlayerID.One) > 0 && canPressHP1) {
				canPressHP1 = false;
				teamControl.isHuman2 = !teamControl.isHuman2;
				if (teamControl.isHuman2) {
					mode2 = 1;
				} else {
					teamControl.team2 = new List<string>();
					teamControl.costumes2 = new List<int>();
					foreach (GameObject obj in selections2) {
						Destroy(obj);
					}
					selections2 = new List<GameObject>();
					for (int j = UnityEngine.Random.Range(0,5); j < 5; j++) {
						teamControl.team2.Add(string.Empty);
						GameObject selection = Instantiate(questionMarkPrefab);
						selections2.Add(selection);
						teamControl.costumes2.Add(-1);
					}
					mode2 = 2;
				}
			} else if (InputManager.GetAxis("LightKick_1",PlayerID.One) > 0 && canPressLK1 && selections1.Count < 5) {
				canPressLK1 = false;
				mode1 = 0;
			} else if (InputManager.GetAxis("Start_1",PlayerID.One) > 0 && canPressStart1) {
				canPressStart1 = false;
				mode1 = 2;
			}
		} else if (mode1 == 2) {
			// Mode 2, ready. All panels are hidden, the start button shows READY! in green, and
			// LightKick returns to editing.
			favoritesUI1.transform.localPosition = new Vector3(favoritesUI1.transform.localPosition.x, -1000, favoritesUI1.transform.localPosition.z);
			lineupUI1.transform.localPosition = new Vector3(lineupUI1.transform.localPosition.x, -1000, lineupUI1.transform.localPosition.z);
			selectUI1.transform.localPosition = new Vector3(selectUI1.transform.localPosition.x, -1000, selectUI1.transform.localPosition.z);
			ColorBlock colors = startButton1.GetComponent<Button>().colors;
			colors.disabledColor = new Color(0f, 0.7f, 0f, 1f);
			startButton1.GetComponent<Button>().colors = colors;
			startButton1.GetComponentInChildren<Text>().text = "READY!";

			if (InputManager.GetAxis("LightKick_1",PlayerID.One) > 0 && canPressLK1) {
				canPressLK1 = false;
				mode1 = 1;
			}
		} else if (mode1 == 3) {
			// Mode 3, browsing saved rosters. Each up or down move loads the next or previous slot
			// into the team at once, so leaving with LightPunch or Start keeps it, and LightKick
			// returns to picking with it still loaded.
			favoritesUI1.transform.localPosition = new Vector3(favoritesUI1.transform.localPosition.x, 0, favoritesUI1.transform.localPosition.z);
			lineupUI1.transform.localPosition = new Vector3(lineupUI1.transform.localPosition.x, -1000, lineupUI1.transform.localPosition.z);
			selectUI1.transform.localPosition = new Vector3(selectUI1.transform.localPosition.x, -1000, selectUI1.transform.localPosition.z);

			player1Select.GetComponent<Image> ().enabled = false;
			if ((InputManager.GetAxis ("Vertical_1",PlayerID.One) > 0 || InputManager.GetAxis ("MVertical_1",PlayerID.One) > 0) && canPressVert1) {
				canPressVert1 = false;
				// Advancing wraps to slot 0 at the first empty slot or after slot 99.
				favIndex1++;
				if (favIndex1 >= favoriteNames.GetLength (1) || favoriteNames [0, favIndex1].Equals ("NULL")) {
					favIndex1 = 0;
				}
				SetRosterToFavorites (favIndex1, true);
			} else if ((InputManager.GetAxis ("Vertical_1",PlayerID.One) < 0 || InputManager.GetAxis ("MVertical_1",PlayerID.One) < 0) && canPressVert1) {
				canPressVert1 = false;
				favIndex1--;
				if (favIndex1 < 0) {
					// Stepping back from slot 0 goes to the slot just before the first empty one.
					// With slots 0 to 2 used, slot 3 is empty and favIndex1 becomes 2.
					int last = 0;
					for(int i = 0; i < favoriteNames.GetLength(1); i++) {
						if (favoriteNames[0,i].Equals("NULL")) {
							last = i-1;
							break;
						}
					}
					favIndex1 = last;
				}
				SetRosterToFavorites (favIndex1, true);
			} else if (InputManager.GetAxis ("LightKick_1",PlayerID.One) > 0 && canPressLK1) {
				canPressLK1 = false;
				mode1 = 0;
			} else if ((InputManager.GetAxis ("LightPunch_1",PlayerID.One) > 0 && canPressLP1) || (InputManager.GetAxis ("Start_1",PlayerID.One) > 0 && canPressStart1)) {
				canPressLP1 = false;
				canPressStart1 = false;
				mode1 = 1;
			} else if (InputManager.GetAxis ("MedPunch_1",PlayerID.One) > 0 && canPressMP1) {
				canPressMP1 = false;
				// After a removal the later slots shift down, so the same index now holds the next
				// roster. If there is none, the index steps back one; with no slots left, the team
				// is cleared and picking resumes.
				RemoveFavorite (favIndex1);
				if (!SetRosterToFavorites (favIndex1, true)) {
					favIndex1--;
					if (favIndex1 < 0) {
						mode1 = 0;
						foreach(GameObject obj in selections1) {
							Destroy(obj);
						}
						selections1 = new List<GameObject>();
						teamControl.team1 = new List<string>();
						teamControl.costumes1 = new List<int>();
					} else {
						SetRosterToFavorites (favIndex1, true);
					}
				}
			}
		}

		// Nameplates are trimmed from the end or added until there is one per preview, so the
		// indexes match before layout.
		for (int i = nameplates1.Count; i > selections1.Count; i--) {
			Destroy(nameplates1[nameplates1.Count-1]);
			nameplates1.RemoveAt(nameplates1.Count-1);
		}
		for (int i = nameplates1.Count; i < selections1.Count ;i++) {
			GameObject nameplate = Instantiate (nameplatePrefab);
			nameplate.transform.SetParent (FindObjectOfType<Canvas>().transform);
			nameplates1.Add(nameplate);
		}
		// Lays side 1 out leftward from x -1.8. sep is 5.73 divided by the entry count, with the
		// count reduced by one when above two. Five entries give sep 1.4325 and x from -1.8 to
		// -7.53; one entry gives sep 5.73 and x = -1.8 - 1.91 = -3.71.
		for (int i = 0; i < selections1.Count; i++) {
			float divisor = selections1.Count;
			if (divisor > 2) {
				divisor--;
			} 
			float sep = 5.73f / divisor;
			float coord = -1.8f - sep * i;
			if (selections1.Count == 1) {
				coord -= sep / 3;
			}

			// Question marks stand at y -1 and z 0. Characters sit at y -4.25, z -4.34 and are
			// turned 120 degrees about y.
			if (teamControl.team1 [i].Length <= 0) {
				selections1[i].transform.position = new Vector3(coord, -1f, 0f);
			} else {
				selections1[i].transform.position = new Vector3(coord, -4.25f, -4.34f);
				selections1[i].transform.rotation = Quaternion.Euler(new Vector3(0,120,0));
			}
			// Nameplate x is the world x times 115.28 in canvas units. The preview is snapped to
			// that screen x at the top of the next Update.
			nameplates1[i].GetComponent<RectTransform>().localPosition = new Vector3(115.28f * coord, -450f, 0f);
			nameplates1[i].GetComponent<RectTransform>().localScale = Vector3.one * 0.95f;
			// The label is the slot number, then the display name, a blank line and either
			// [DEFAULT] or the costume's replacement name in brackets. An empty name shows ?????.
			string name = "#"+(i+1)+": ";
			if (teamControl.team1[i].Length <= 0) {
				name += ("?????");
			} else {
				name += (displayNames[teamControl.team1[i]]);
				name += ("\n\n[");
				if (teamControl.costumes1[i] < 0) {
					name += ("DEFAULT]");
				} else {
					name += (selections1[i].GetComponentInChildren<ColorSwapScript>().replacementNames[teamControl.costumes1[i]] + "]");
				}
			}
			nameplates1[i].GetComponentInChildren<Text>().text = name;
		}

		// Mode 0 for side 2 uses the same grid wrapping as side 1 but reads only the single _2
		// axes.
		if (mode2 == 0) {
			favoritesUI2.transform.localPosition = new Vector3(favoritesUI2.transform.localPosition.x, -1000, favoritesUI2.transform.localPosition.z);
			lineupUI2.transform.localPosition = new Vector3(lineupUI2.transform.localPosition.x, -1000, lineupUI2.transform.localPosition.z);
			selectUI2.transform.localPosition = new Vector3(selectUI2.transform.localPosition.x, 0, selectUI2.transform.localPosition.z);
			selectedNameplate2 = 0;
			player2Select.GetComponent<Image> ().enabled = true;

			if (InputManager.GetAxis ("Horizontal_2",PlayerID.One) > 0 && canPressHor2) {
				canPressHor2 = false;
				pos2++;
				if (count < width * height && pos2 >= count) {
					pos2 = width * (height - 1);
				} else if (pos2 % width == 0) {
					pos2 -= width;
				}
			} else if (InputManager.GetAxis ("Horizontal_2",PlayerID.One) < 0 && canPressHor2) {
				canPressHor2 = false;
				pos2--;
				if (pos2 % width == width - 1 || pos2 < 0) {
					if (pos2 >= 0 && count < width * height && pos2 / width == height - 2) {
						pos2 = count - 1;
					} else {
						pos2 += width;
					}
				}
			} else if (InputManager.GetAxis ("Vertical_2",PlayerID.One) > 0 && canPressVert2) {
				canPressVert2 = false;
				pos2 += width;
				if (pos2 >= width * height) {
					pos2 -= width * height;
				}
			} else if (InputManager.GetAxis ("Vertical_2",PlayerID.One) < 0 && canPressVert2) {
				canPressVert2 = false;
				pos2 -= width;
				if (pos2 < 0) {
					pos2 += width * height;
				}
			} else if (InputManager.GetAxis ("LightPunch_2",PlayerID.One) > 0 && canPressLP2) {
				canPressLP2 = false;
				if (pos2 == 0) {	//Favorites
					favIndex2 = 0;
					if (SetRosterToFavorites (favIndex2, false)) {
						mode2 = 3;
					}
				} else if (pos2 == 1) { //Random Character
					teamControl.team2.Add (string.Empty);
					GameObject selection = Instantiate (questionMarkPrefab);
					selections2.Add (selection);
					teamControl.costumes2.Add(-1);
				} else {
					teamControl.team2.Add (characters [pos2 - 2].GetComponent<SelectCharData> ().charName);
					GameObject selection = Instantiate (getSelectCharacter (characters [pos2 - 2].GetComponent<SelectCharData> ().charName));
					selections2.Add (selection);
					teamControl.costumes2.Add(-1);
					selections2 [teamControl.team2.Count - 1].GetComponentInChildren<ColorSwapScript> ().setAltCostume (teamControl.costumes2[teamControl.team2.Count-1]);
				}
				if (teamControl.team2.Count >= 5) {
					mode2 = 1;
				}
			} else if (InputManager.GetAxis ("LightKick_2",PlayerID.One) > 0) {
				backTime2 += Time.deltaTime;
			} else if (InputManager.GetAxis ("Start_2",PlayerID.One) > 0 && canPressStart2 && selections2.Count > 0) {
				canPressStart2 = false;
				mode2 = 1;
			}
		} else if (mode2 == 1) {
			// Side 2 lineup editing. Unlike side 1, it has no CPU toggle, and positive horizontal
			// input moves to the next entry.
			favoritesUI2.transform.localPosition = new Vector3(favoritesUI2.transform.localPosition.x, -1000, favoritesUI2.transform.localPosition.z);
			lineupUI2.transform.localPosition = new Vector3(lineupUI2.transform.localPosition.x, 0, lineupUI2.transform.localPosition.z);
			selectUI2.transform.localPosition = new Vector3(selectUI2.transform.localPosition.x, -1000, selectUI2.transform.localPosition.z);

			ColorBlock colors = startButton2.GetComponent<Button>().colors;
			colors.disabledColor = new Color(0.75f, 0.75f, 0.75f, 1f);
			startButton2.GetComponent<Button>().colors = colors;
			startButton2.GetComponentInChildren<Text>().text = "Press [START]";

			if (selectedNameplate2 < 0) {
				selectedNameplate2 = nameplates2.Count-1;
			} 
			if (selectedNameplate2 > nameplates2.Count-1) {
				selectedNameplate2 = 0;
			}
			colors = nameplates2[selectedNameplate2].GetComponent<Button>().colors;
			colors.disabledColor = new Color(1f, 0.5f, 0f, 1f);
			nameplates2[selectedNameplate2].GetComponent<Button>().colors = colors;

			player2Select.GetComponent<Image> ().enabled = false;
			if (InputManager.GetAxis("Horizontal_2",PlayerID.One) < 0 && canPressHor2) {
				canPressHor2 = false;
				selectedNameplate2--;
				if (selectedNameplate2 < 0) {
					selectedNameplate2 = nameplates2.Count-1;
				}
			} else if (InputManager.GetAxis("Horizontal_2",PlayerID.One) > 0 && canPressHor2) {
				canPressHor2 = false;
				selectedNameplate2++;
				if (selectedNameplate2 > nameplates2.Count-1) {
					selectedNameplate2 = 0;
				}
			} else if (InputManager.GetAxis("Vertical_2",PlayerID.One) > 0 && canPressVert2) {
				canPressVert2 = false;
				teamControl.costumes2 [selectedNameplate2]--;
				if (teamControl.costumes2[selectedNameplate2] < -1) {
					teamControl.costumes2[selectedNameplate2] = selections2[selectedNameplate2].GetComponentInChildren<ColorSwapScript>().replacementNames.Count-1;
				}
				selections2[selectedNameplate2].GetComponentInChildren<ColorSwapScript>().setAltCostume(teamControl.costumes2[selectedNameplate2]);
			} else if (InputManager.GetAxis("Vertical_2",PlayerID.One) < 0 && canPressVert2) {
				canPressVert2 = false;
				teamControl.costumes2 [selectedNameplate2]++;
				if (teamControl.costumes2 [selectedNameplate2] > selections2 [selectedNameplate2].GetComponentInChildren<ColorSwapScript> ().replacementNames.Count - 1) {
					teamControl.costumes2 [selectedNameplate2] = -1;
				}
				selections2 [selectedNameplate2].GetComponentInChildren<ColorSwapScript> ().setAltCostume (teamControl.costumes2[selectedNameplate2]);
			} else if (InputManager.GetAxis("MedPunch_2",PlayerID.One) > 0 && canPressMP2) {
				canPressMP2 = false;
				teamControl.team2.RemoveAt(selectedNameplate2);
				Destroy (selections2[selectedNameplate2]);
				selections2.RemoveAt(selectedNameplate2);
				teamControl.costumes2.RemoveAt(selectedNameplate2);
				if (selectedNameplate2 >= selections2.Count) {
					selectedNameplate2--;
				}

				if (selections2.Count <= 0) {
					mode2 = 0;
				}
			} else if (InputManager.GetAxis("MedKick_2",PlayerID.One) > 0 && canPressMK2) {
				canPressMK2 = false;
				SaveRosterAsFavorite (false);
			} else if (InputManager.GetAxis("LightKick_2",PlayerID.One) > 0 && canPressLK2 && selections2.Count < 5) {
				canPressLK2 = false;
				mode2 = 0;
			} else if (InputManager.GetAxis("Start_2",PlayerID.One) > 0 && canPressStart2) {
				canPressStart2 = false;
				mode2 = 2;
			}
		} else if (mode2 == 2) {
			favoritesUI2.transform.localPosition = new Vector3(favoritesUI2.transform.localPosition.x, -1000, favoritesUI2.transform.localPosition.z);
			lineupUI2.transform.localPosition = new Vector3(lineupUI2.transform.localPosition.x, -1000, lineupUI2.transform.localPosition.z);
			selectUI2.transform.localPosition = new Vector3(selectUI2.transform.localPosition.x, -1000, selectUI2.transform.localPosition.z);
			ColorBlock colors = startButton2.GetComponent<Button>().colors;
			colors.disabledColor = new Color(0f, 0.7f, 0f, 1f);
			startButton2.GetComponent<Button>().colors = colors;
			startButton2.GetComponentInChildren<Text>().text = "READY!";

			if (InputManager.GetAxis("LightKick_2",PlayerID.One) > 0 && canPressLK2) {
				canPressLK2 = false;
				mode2 = 1;
			}
		} else if (mode2 == 3) {
			// Favorites browsing for side 2 uses the same PlayerPrefs slots as side 1.
			favoritesUI2.transform.localPosition = new Vector3(favoritesUI2.transform.localPosition.x, 0, favoritesUI2.transform.localPosition.z);
			lineupUI2.transform.localPosition = new Vector3(lineupUI2.transform.localPosition.x, -1000, lineupUI2.transform.localPosition.z);
			selectUI2.transform.localPosition = new Vector3(selectUI2.transform.localPosition.x, -1000, selectUI2.transform.localPosition.z);

			player2Select.GetComponent<Image> ().enabled = false;
			if (InputManager.GetAxis ("Vertical_2",PlayerID.One) > 0 && canPressVert2) {
				canPressVert2 = false;
				favIndex2++;
				if (favIndex2 >= favoriteNames.GetLength (1) || favoriteNames [0, favIndex2].Equals ("NULL")) {
					favIndex2 = 0;
				}
				SetRosterToFavorites (favIndex2, false);
			} else if (InputManager.GetAxis ("Vertical_2",PlayerID.One) < 0 && canPressVert2) {
				canPressVert2 = false;
				favIndex2--;
				if (favIndex2 < 0) {
					int last = 0;
					for(int i = 0; i < favoriteNames.GetLength(1); i++) {
						if (favoriteNames[0,i].Equals("NULL")) {
							last = i-1;
							break;
						}
					}
					favIndex2 = last;
				}
				SetRosterToFavorites (favIndex2, false);
			} else if (InputManager.GetAxis ("LightKick_2",PlayerID.One) > 0 && canPressLK2) {
				canPressLK2 = false;
				mode2 = 0;
			} else if ((InputManager.GetAxis ("LightPunch_2",PlayerID.One) > 0 && canPressLP2) || (InputManager.GetAxis ("Start_2",PlayerID.One) > 0 && canPressStart2)) {
				canPressLP2 = false;
				canPressStart2 = false;
				mode2 = 1;
			} else if (InputManager.GetAxis ("MedPunch_2",PlayerID.One) > 0 && canPressMP2) {
				canPressMP2 = false;
				RemoveFavorite (favIndex2);
				if (!SetRosterToFavorites (favIndex2, false)) {
					favIndex2--;
					if (favIndex2 < 0) {
						mode2 = 0;
						foreach(GameObject obj in selections2) {
							Destroy(obj);
						}
						selections2 = new List<GameObject>();
						teamControl.team2 = new List<string>();
						teamControl.costumes2 = new List<int>();
					} else {
						SetRosterToFavorites (favIndex2, false);
					}
				}
			}
		}

		// Same nameplate resync as side 1.
		for (int i = nameplates2.Count; i > selections2.Count; i--) {
			Destroy(nameplates2[nameplates2.Count-1]);
			nameplates2.RemoveAt(nameplates2.Count-1);
		}
		for (int i = nameplates2.Count; i < selections2.Count ;i++) {
			GameObject nameplate = Instantiate (nameplatePrefab);
			nameplate.transform.SetParent (FindObjectOfType<Canvas>().transform);
			nameplates2.Add(nameplate);
		}
		// Side 2 is laid out rightward from x 1.8 with the same spacing rule, so the two lineups
		// mirror each other around x 0. Characters are turned 210 degrees about y.
		for (int i = 0; i < selections2.Count; i++) {
			float divisor = selections2.Count;
			if (divisor > 2) {
				divisor--;
			} 
			float sep = 5.73f / divisor;
			float coord = 1.8f + sep * i;
			if (selections2.Count == 1) {
				coord += sep / 3;
			}

			if (teamControl.team2 [i].Length <= 0) {
				selections2[i].transform.position = new Vector3(coord, -1f, 0f);
			} else {
				selections2[i].transform.position = new Vector3(coord, -4.25f, -4.34f);
				selections2[i].transform.rotation = Quaternion.Euler(new Vector3(0,210,0));
			}


			nameplates2[i].GetComponent<RectTransform>().localPosition = new Vector3(115.28f * coord, -450f, 0f);
			nameplates2[i].GetComponent<RectTransform>().localScale = Vector3.one * 0.95f;
			string name = "#"+(i+1)+": ";
			if (teamControl.team2[i].Length <= 0) {
				name += ("?????");
			} else {
				name += (displayNames[teamControl.team2[i]]);
				name += ("\n\n[");
				if (teamControl.costumes2[i] < 0) {
					name += ("DEFAULT]");
				} else {
					name += (selections2[i].GetComponentInChildren<ColorSwapScript>().replacementNames[teamControl.costumes2[i]] + "]");
				}
			}
			nameplates2[i].GetComponentInChildren<Text>().text = name;
		}

		// Applied last, after both nameplate lists have been resized to the rosters, and it starts
		// both selections at entry 0.
		if (setModeTo1) {
			mode1 = 1;
			mode2 = 1;
			selectedNameplate1 = 0;
			selectedNameplate2 = 0;
			setModeTo1 = false;
		}

		// Launch needs both sides ready, or either one when testing mode is on.
		if (((mode1 == 2 || mode2 == 2) && IS_TESTING_MODE_ON) || (mode1 == 2 && mode2 == 2)) {
			if (IS_TESTING_MODE_ON) {
				teamControl.team2.Add (string.Empty);
				teamControl.costumes2.Add (-1);
			}
			// random1 and random2 get one random character name per empty entry, in team order.
			// Random.Range with ints excludes the upper bound, so every index of characters can be
			// drawn.
			teamControl.random1 = new List<string> ();
			foreach (string t in teamControl.team1) {
				if (t.Length <= 0) {
					teamControl.random1.Add (characters[UnityEngine.Random.Range(0,characters.Count)].GetComponent<SelectCharData> ().charName);
				}
			}
			teamControl.random2 = new List<string> ();
			foreach (string t in teamControl.team2) {
				if (t.Length <= 0) {
					teamControl.random2.Add (characters[UnityEngine.Random.Range(0,characters.Count)].GetComponent<SelectCharData> ().charName);
				}
			}
			teamControl.activated = false;
			SceneManager.LoadScene ("ZebuguDiningRoom");
		}
	}

	//index [characters][list of team]
	public bool SetRosterToFavorites(int index, bool team) {

		// Reloads favorites, then replaces side 1 (team true) or side 2 with slot index and
		// destroys the old previews. It returns false and leaves the team untouched when index is
		// past 99 or the slot's first member is NULL.
		LoadFavorites();

		//CHECK if roster is empty
		if (index >= favoriteNames.GetLength(1) || favoriteNames[0,index].Equals("NULL")) {
			return false;
		}

		if (team) {
			teamControl.team1 = new List<string>();
			teamControl.costumes1 = new List<int>();
			foreach (GameObject obj in selections1) {
				Destroy(obj);
			}
			selections1 = new List<GameObject>();
			for (int i = 0; i < 5; i++) {
				// A NULL member ends the roster early, so a saved roster holds 1 to 5 entries.
				// Empty names become question marks, though their stored costume is still added.
				if (favoriteNames[i,index].Equals("NULL")) {
					break;
				}
				teamControl.team1.Add(favoriteNames[i, index]);
				teamControl.costumes1.Add(favoriteCost[i, index]);
				if (favoriteNames[i,index].Length > 0) {
					GameObject selection = Instantiate(getSelectCharacter(favoriteNames[i, index]));
					selections1.Add(selection);
					// selections1[i] is the object just added, because each kept member adds
					// exactly one preview.
					selections1[i].GetComponentInChildren<ColorSwapScript>().setAltCostume(favoriteCost[i, index]);
				} else {
					GameObject selection = Instantiate(questionMarkPrefab);
					selections1.Add(selection);
				}
			}
		} else {
			teamControl.team2 = new List<string>();
			teamControl.costumes2 = new List<int>();
			foreach (GameObject obj in selections2) {
				Destroy(obj);
			}
			selections2 = new List<GameObject>();
			for (int i = 0; i < 5; i++) {
				if (favoriteNames[i,index].Equals("NULL")) {
					break;
				}
				teamControl.team2.Add(favoriteNames[i, index]);
				teamControl.costumes2.Add(favoriteCost[i, index]);
				if (favoriteNames[i,index].Length > 0) {
					GameObject selection = Instantiate(getSelectCharacter(favoriteNames[i, index]));
					selections2.Add(selection);
					selections2[i].GetComponentInChildren<ColorSwapScript>().setAltCostume(favoriteCost[i, index]);
				} else {
					GameObject selection = Instantiate(questionMarkPrefab);
					selections2.Add(selection);
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Writes the side's current lineup into the first empty favorites slot and then saves every
	/// slot back. It returns false without saving when all 100 slots are in use.
	/// </summary>
	public bool SaveRosterAsFavorite(bool team) {

		LoadFavorites ();

		int recent = -1;
		for (int i = 0; i < favoriteNames.GetLength(1); i++) {
			if (favoriteNames [0, i].Equals ("NULL")) {
				recent = i;
				break;
			}
		}
		if (recent < 0) {
			return false;
		}

		if (team) {
			for (int i = 0; i < 5; i++) {
				if (i >= teamControl.team1.Count) {
					// Members past the team's length are written as NULL so the slot reads back at
					// the right size; their costume cells keep the loaded values.
					favoriteNames [i, recent] = "NULL";
				} else {
					favoriteNames [i, recent] = teamControl.team1 [i];
					favoriteCost [i, recent] = teamControl.costumes1 [i];
				}
			}
		} else {
			for (int i = 0; i < 5; i++) {
				if (i >= teamControl.team2.Count) {
					favoriteNames [i, recent] = "NULL";
				} else {
					favoriteNames [i, recent] = teamControl.team2 [i];
					favoriteCost [i, recent] = teamControl.costumes2 [i];
				}
			}
		}

		SaveFavorites ();

		return true;
	}

	/// <summary>
	/// Clears slot index and shifts every later slot down one, so used slots stay packed from 0,
	/// which the NULL scans elsewhere rely on. Removing slot 1 of used slots 0 to 2 moves slot 2
	/// into 1 and leaves slot 2 empty.
	/// </summary>
	public void RemoveFavorite(int index) {

		LoadFavorites ();

		for (int i = 0; i < 5; i++) {
			favoriteNames [i, index] = "NULL";
		}
		for (int i = index + 1; i < favoriteNames.GetLength(1); i++) {
			for (int j = 0; j < 5; j++) {
				favoriteNames [j, i-1] = favoriteNames [j, i];
				favoriteCost [j, i-1] = favoriteCost [j, i];
			}
		}

		SaveFavorites ();
	}

	/// <summary>
	/// Rebuilds both 5 by 100 arrays from PlayerPrefs keys FavoriteNames{member}_{slot} and
	/// FavoriteCost{member}_{slot}. Missing names read as NULL and missing costumes as -1, so with
	/// no stored keys every slot reads as empty.
	/// </summary>
	public void LoadFavorites() {

		favoriteNames = new string[5, 100];
		favoriteCost = new int[5, 100];

		for (int i = 0; i < favoriteNames.GetLength(0); i++) {
			for (int j = 0; j < favoriteNames.GetLength(1); j++) {
				if (PlayerPrefs.HasKey("FavoriteNames"+i+"_"+j)) {
					favoriteNames[i,j] = PlayerPrefs.GetString("FavoriteNames"+i+"_"+j);
				}
				else {
					favoriteNames[i,j] = "NULL";
				}
			}
		}
		for (int i = 0; i < favoriteCost.GetLength(0); i++) {
			for (int j = 0; j < favoriteCost.GetLength(1); j++) {
				if (PlayerPrefs.HasKey("FavoriteCost"+i+"_"+j)) {
					favoriteCost[i,j] = PlayerPrefs.GetInt("FavoriteCost"+i+"_"+j);
				}
				else {
					favoriteCost[i,j] = -1;
				}
			}
		}
	}

	/// <summary>
	/// Writes every cell of both arrays, 1000 keys in all, NULL markers included. Each caller loads
	/// the arrays first, since this reads whatever is in memory.
	/// </summary>
	public void SaveFavorites() {
		for (int i = 0; i < favoriteNames.GetLength(0); i++) {
			for (int j = 0; j < favoriteNames.GetLength(1); j++) {
				PlayerPrefs.SetString("FavoriteNames"+i+"_"+j,favoriteNames[i,j]);
			}
		}
		for (int i = 0; i < favoriteCost.GetLength(0); i++) {
			for (int j = 0; j < favoriteCost.GetLength(1); j++) {
				PlayerPrefs.SetInt("FavoriteCost"+i+"_"+j,favoriteCost[i,j]);
			}
		}
	}
}
