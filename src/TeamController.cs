/*
 * Survives scene loads to hold two teams' rosters and run their battle rotation. On the first
 * frame outside the character select scene, it fills blank slots from the random lists, loads the
 * prefabs, picks unused costumes, splits the team pool evenly and spawns each team's front
 * fighter. Each later frame copies the on-field fighter's stats into slot 0 and refills benched
 * energy. The per-team lists rotation, health, energy, ultStars and cost must stay index-aligned,
 * which removeFirstEntry and swapEntries keep by changing all five together.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TeamController : MonoBehaviour {
    /// <summary>
    /// Prefab name per slot; an empty string marks a slot filled from random1 at activation, and
    /// that slot is set back to empty once its costume is chosen.
    /// </summary>
    public List<string> team1;
    public List<string> team2;
    /// <summary>
    /// Costume index per slot, aligned with team1; a randomly picked value ranges from -1 up to the
    /// prefab's replacement-name count minus one.
    /// </summary>
    public List<int> costumes1;
    public List<int> costumes2;
    /// <summary>
    /// Consumed in order, one entry per blank team1 slot, so it needs at least as many entries as
    /// there are blanks.
    /// </summary>
    public List<string> random1;
    public List<string> random2;
    public bool isHuman1;
    public bool isHuman2;
    
    /// <summary>
    /// Loaded prefabs in battle order; index 0 is the fighter on the field, and health1, energy1,
    /// ultStars1 and cost1 share these indices.
    /// </summary>
    private List<GameObject> rotation1;
    private List<GameObject> rotation2;
    /// <summary>
    /// Copy of costumes1 taken at activation, so rotating the party reorders this copy and leaves
    /// the public list unchanged.
    /// </summary>
    private List<int> cost1;
    private List<int> cost2;
    /// <summary>
    /// Per-fighter cap from integer division of the team pool; for example, 1000 split across 3
    /// fighters gives 333 each.
    /// </summary>
    private int maxValue1;
    private int maxValue2;
    private List<int> health1;
    private List<int> health2;
    private List<int> energy1;
    private List<int> energy2;
    private List<int> ultStars1;
    private List<int> ultStars2;
    private GameObject currentFighter1;
    private GameObject currentFighter2;
    private float groundLevel;
    /// <summary>
    /// Recomputed each frame and false only in the character select scene.
    /// </summary>
    private bool shouldActivate;
    /// <summary>
    /// Set once the rosters are built, so setup runs a single time per instance.
    /// </summary>
    public bool activated = false;
    

	// Use this for initialization
	void Start () {
        activated = false;
	}

    /// <summary>
    /// Keeps this instance alive across scene loads, so roster data set in one scene reaches the
    /// next.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this);
    }
	
	// Update is called once per frame
	void Update () {
        Application.targetFrameRate = 60;
        string sceneName = SceneManager.GetActiveScene().name;
        shouldActivate = true;
        if (sceneName.Equals("CharacterSelectScreen"))
        {
            shouldActivate = false;
            // When more than one controller exists in the select scene, an instance with no team1
            // entries removes itself.
            if (FindObjectsOfType<TeamController>().Length > 1 && team1.Count <= 0)
            {
                Destroy(gameObject);
            }
        }
        if (shouldActivate)
        {
            if (!activated)
            {
                activated = true;
                // Blank names are replaced from random1 in order, and their indices are saved in
                // spots1 so only those slots get a random costume below.
                int c1 = 0;
                List<int> spots1 = new List<int>();
                for (int i = 0; i < team1.Count; i++)
                {
                    if (team1[i].Length <= 0)
                    {
                        spots1.Add(i);
                        team1[i] = random1[c1];
                        c1++;
                    }
                }
                c1 = 0;
                List<int> spots2 = new List<int>();
                for (int i = 0; i < team2.Count; i++)
                {
                    if (team2[i].Length <= 0)
                    {
                        spots2.Add(i);
                        team2[i] = random2[c1];
                        c1++;
                    }
                }
                // Prefabs are loaded by name from Prefabs/Playable under Resources, in roster
                // order.
                rotation1 = new List<GameObject>();
                foreach (string fighter in team1)
                {
                    rotation1.Add((GameObject)Resources.Load("Prefabs/Playable/" + fighter, typeof(GameObject)));
                }
                rotation2 = new List<GameObject>();
                foreach (string fighter in team2)
                {
                    rotation2.Add((GameObject)Resources.Load("Prefabs/Playable/" + fighter, typeof(GameObject)));
                }
                // For each random slot, this collects the costumes already worn by same-named
                // prefabs on either team, excluding the slot itself, then rerolls until the pick
                // is unused.
                foreach (int i in spots1)
                {
                    List<int> takenCostumes = new List<int>();
                    for (int j = 0; j < costumes1.Count && j < rotation1.Count; j++)
                    {
                        if (rotation1[j].name.Equals(rotation1[i].name) && j != i)
                        {
                            takenCostumes.Add(costumes1[j]);
                        }
                    }
                    for (int j = 0; j < costumes2.Count && j < rotation2.Count; j++)
                    {
                        if (rotation2[j].name.Equals(rotation1[i].name))
                        {
                            takenCostumes.Add(costumes2[j]);
                        }
                    }
                    // Random.Range with int arguments excludes the upper bound, so with 3
                    // replacement names the pick is -1, 0, 1 or 2.
                    costumes1[i] = Random.Range(-1, rotation1[i].GetComponentInChildren<ColorSwapScript>().replacementNames.Count);
                    while (takenCostumes.Contains(costumes1[i]))
                    {
                        costumes1[i] = Random.Range(-1, rotation1[i].GetComponentInChildren<ColorSwapScript>().replacementNames.Count);
                    }
                    // The name is cleared only after the prefab and costume for this slot are
                    // fixed.
                    team1[i] = string.Empty;
                }
                foreach (int i in spots2)
                {
                    List<int> takenCostumes = new List<int>();
                    for (int j = 0; j < costumes2.Count && j < rotation2.Count; j++)
                    {
                        if (rotation2[j].name.Equals(rotation2[i].name) && j != i)
                        {
                            takenCostumes.Add(costumes2[j]);
                        }
                    }
                    for (int j = 0; j < costumes1.Count && j < rotation1.Count; j++)
                    {
                        if (rotation1[j].name.Equals(rotation2[i].name))
                        {
                            takenCostumes.Add(costumes1[j]);
                        }
                    }
                    costumes2[i] = Random.Range(-1, rotation2[i].GetComponentInChildren<ColorSwapScript>().replacementNames.Count);
                    while (takenCostumes.Contains(costumes2[i]))
                    {
                        costumes2[i] = Random.Range(-1, rotation2[i].GetComponentInChildren<ColorSwapScript>().replacementNames.Count);
                    }
                    team2[i] = string.Empty;
                }
                cost1 = new List<int>();
                cost1.AddRange(costumes1);
                cost2 = new List<int>();
                cost2.AddRange(costumes2);
                //Generate team 1
                health1 = new List<int>();
                energy1 = new List<int>();
                ultStars1 = new List<int>();
                maxValue1 = BattleController.maxTeamHealth / rotation1.Count;
                // Health and energy start at the per-fighter cap and ultimate stars start at zero.
                foreach (GameObject fighter in rotation1)
                {
                    health1.Add(maxValue1);
                    energy1.Add(maxValue1);
                    ultStars1.Add(0);
                }
                health2 = new List<int>();
                energy2 = new List<int>();
                ultStars2 = new List<int>();
                maxValue2 = BattleController.maxTeamHealth / rotation2.Count;
                foreach (GameObject fighter in rotation2)
                {
                    health2.Add(maxValue2);
                    energy2.Add(maxValue2);
                    ultStars2.Add(0);
                }
                // Expects a StageControl in the battle scene, because its ground height sets every
                // spawn y.
                groundLevel = FindObjectOfType<StageControl>().ground;
                // With init true, both fighters start on the ground at x=-10 and x=10, facing each
                // other.
                summonFirstFighter(true, true, false);
                summonFirstFighter(false, true, false);
            }
            //Update team data
            if (currentFighter1 != null && rotation1.Count > 0)
            {
                // Slot 0 mirrors the live fighter each frame, so later rotation and respawn work
                // from its current health, energy and stars.
                health1[0] = currentFighter1.GetComponent<BattleController>().health;
                energy1[0] = currentFighter1.GetComponent<BattleController>().energy;
                ultStars1[0] = currentFighter1.GetComponent<BattleController>().getNumUltStars();
            }
            if (currentFighter2 != null && rotation2.Count > 0)
            {
                health2[0] = currentFighter2.GetComponent<BattleController>().health;
                energy2[0] = currentFighter2.GetComponent<BattleController>().energy;
                ultStars2[0] = currentFighter2.GetComponent<BattleController>().getNumUltStars();
            }
            if (CameraController.currentCam != null)
            {
                // The camera tracks whichever fighters are currently on the field.
                CameraController.currentCam.player1 = currentFighter1;
                CameraController.currentCam.player2 = currentFighter2;
            }
            // Benched slots from index 1 regain energy each frame, capped at maxValue1, while the
            // health term multiplies by zero and adds nothing. For example, at 60 fps with a 1000
            // pool and a 333 cap, 1/60*75*1000/333 is about 3.75, which truncates to 3 per frame.
            for (int i = 1; i < energy1.Count; i++)
            {
                energy1[i] += (int)(Time.deltaTime * 75 * BattleController.maxTeamHealth / maxValue1);
                energy1[i] = Mathf.Min(energy1[i], maxValue1);
                health1[i] += (int)(Time.deltaTime * 0 * BattleController.maxTeamHealth / maxValue1);
                health1[i] = Mathf.Min(health1[i], maxValue1);
            }
            for (int i = 1; i < energy2.Count; i++)
            {
                energy2[i] += (int)(Time.deltaTime * 75 * BattleController.maxTeamHealth / maxValue2);
                energy2[i] = Mathf.Min(energy2[i], maxValue2);
                health2[i] += (int)(Time.deltaTime * 0 * BattleController.maxTeamHealth / maxValue2);
                health2[i] = Mathf.Min(health2[i], maxValue2);
            }
        }
	}

    /// <summary>
    /// Replaces a team's on-field fighter with a new instance of rotation index 0 and loads that
    /// slot's stored stats and costume. With init it spawns on the ground at its side's start x.
    /// With resetPositions it drops from 20 units above its start and puts the opponent on the
    /// ground. Otherwise it drops above the old fighter's x and faces the opponent. An empty
    /// rotation returns with no change.
    /// </summary>
    public void summonFirstFighter(bool team, bool init, bool resetPositions)
    {
        if (team)
        {
            if (rotation1.Count <= 0)
            {
                return;
            }
            // This default spawn point is used only when no fighter of this team is on the field
            // yet.
            Vector3 posAppend = new Vector3(-10, groundLevel + 20, -4);
            if (currentFighter1 != null)
            {
                posAppend = currentFighter1.transform.position;
                // The old position is read before the fighter is destroyed, so the replacement
                // appears where it left.
                Destroy(currentFighter1);
            }
            currentFighter1 = Instantiate(rotation1[0]);
            // The caps come from the even team split rather than from the prefab.
            currentFighter1.GetComponent<BattleController>().maxHealth = maxValue1;
            currentFighter1.GetComponent<BattleController>().maxEnergy = maxValue1;
            currentFighter1.GetComponent<BattleController>().health = health1[0];
            currentFighter1.GetComponent<BattleController>().energy = energy1[0];
            currentFighter1.GetComponent<BattleController>().setUltCharge(ultStars1[0]);
            currentFighter1.GetComponent<BattleController>().playerNum = true;
            currentFighter1.GetComponentInChildren<ColorSwapScript>().setAltCostume(cost1[0]);
            if (init)
            {
                currentFighter1.transform.position = new Vector3(-10, groundLevel, -4);
                currentFighter1.GetComponent<BattleController>().setDirection(true);
            }
            else if (resetPositions)
            {
                currentFighter1.transform.position = new Vector3(-10, groundLevel + 20, -4);
                currentFighter1.GetComponent<BattleController>().setDirection(true);
                if (currentFighter2 != null)
                {
                    currentFighter2.transform.position = new Vector3(10, groundLevel, -4);
                }
            }
            else
            {
                currentFighter1.transform.position = new Vector3(posAppend.x, groundLevel + 20, posAppend.z);
                if (currentFighter2 != null)
                {
                    // The fighter gets false when it stands right of the opponent and true
                    // otherwise, matching the init case where team one at x=-10 gets true.
                    if (posAppend.x > currentFighter2.transform.position.x)
                    {
                        currentFighter1.GetComponent<BattleController>().setDirection(false);
                    }
                    else
                    {
                        currentFighter1.GetComponent<BattleController>().setDirection(true);
                    }
                }
            }
        }
        else
        {
            if (rotation2.Count <= 0)
            {
                return;
            }
            // Mirrors the team-one branch, with start x=10 and initial facing false.
            Vector3 posAppend = new Vector3(10, groundLevel + 20, -4);
            if (currentFighter2 != null)
            {
                posAppend = currentFighter2.transform.position;
                Destroy(currentFighter2);
            }
            currentFighter2 = Instantiate(rotation2[0]);
            currentFighter2.GetComponent<BattleController>().maxHealth = maxValue2;
            currentFighter2.GetComponent<BattleController>().maxEnergy = maxValue2;
            currentFighter2.GetComponent<BattleController>().health = health2[0];
            currentFighter2.GetComponent<BattleController>().energy = energy2[0];
            currentFighter2.GetComponent<BattleController>().setUltCharge(ultStars2[0]);
            currentFighter2.GetComponent<BattleController>().playerNum = false;
            currentFighter2.GetComponentInChildren<ColorSwapScript>().setAltCostume(cost2[0]);
            if (init)
            {
                currentFighter2.transform.position = new Vector3(10, groundLevel, -4);
                currentFighter2.GetComponent<BattleController>().setDirection(false);
            }
            else if (resetPositions)
            {
                currentFighter2.transform.position = new Vector3(10, groundLevel + 20, -4);
                currentFighter2.GetComponent<BattleController>().setDirection(false);
                if (currentFighter1 != null)
                {
                    currentFighter1.transform.position = new Vector3(-10, groundLevel, -4);
                }
            }
            else
            {
                currentFighter2.transform.position = new Vector3(posAppend.x, groundLevel + 20, posAppend.z);
                if (currentFighter1 != null)
                {
                    if (posAppend.x > currentFighter1.transform.position.x)
                    {
                        currentFighter2.GetComponent<BattleController>().setDirection(false);
                    }
                    else
                    {
                        currentFighter2.GetComponent<BattleController>().setDirection(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drops the front entry from all five parallel lists together and leaves the on-field object
    /// untouched; an empty rotation throws ArgumentOutOfRangeException.
    /// </summary>
    public void removeFirstEntry(bool team)
    {
        if (team)
        {
            rotation1.RemoveAt(0);
            health1.RemoveAt(0);
            energy1.RemoveAt(0);
            ultStars1.RemoveAt(0);
            cost1.RemoveAt(0);
        }
        else
        {
            rotation2.RemoveAt(0);
            health2.RemoveAt(0);
            energy2.RemoveAt(0);
            ultStars2.RemoveAt(0);
            cost2.RemoveAt(0);
        }
    }

    /// <summary>
    /// The count includes the fighter currently on the field.
    /// </summary>
    public int numFighters(bool team)
    {
        if (team)
        {
            return rotation1.Count;
        }
        else
        {
            return rotation2.Count;
        }
    }

    /// <summary>
    /// Swaps two slots across all five lists, so each fighter keeps its own stats and costume;
    /// nothing is respawned here.
    /// </summary>
    public void swapEntries(bool team, int pos1, int pos2)
    {
        if (team)
        {
            GameObject tempChange = rotation1[pos1];
            rotation1[pos1] = rotation1[pos2];
            rotation1[pos2] = tempChange;
            int tempChange1 = health1[pos1];
            health1[pos1] = health1[pos2];
            health1[pos2] = tempChange1;
            tempChange1 = energy1[pos1];
            energy1[pos1] = energy1[pos2];
            energy1[pos2] = tempChange1;
            tempChange1 = ultStars1[pos1];
            ultStars1[pos1] = ultStars1[pos2];
            ultStars1[pos2] = tempChange1;
            tempChange1 = cost1[pos1];
            cost1[pos1] = cost1[pos2];
            cost1[pos2] = tempChange1;
        }
        else
        {
            GameObject tempChange = rotation2[pos1];
            rotation2[pos1] = rotation2[pos2];
            rotation2[pos2] = tempChange;
            int tempChange2 = health2[pos1];
            health2[pos1] = health2[pos2];
            health2[pos2] = tempChange2;
            tempChange2 = energy2[pos1];
            energy2[pos1] = energy2[pos2];
            energy2[pos2] = tempChange2;
            tempChange2 = ultStars2[pos1];
            ultStars2[pos1] = ultStars2[pos2];
            ultStars2[pos2] = tempChange2;
            tempChange2 = cost2[pos1];
            cost2[pos1] = cost2[pos2];
            cost2[pos2] = tempChange2;
        }
    }

    public GameObject getCurrentFighter(bool team)
    {
        if (team)
        {
            return currentFighter1;
        }
        else
        {
            return currentFighter2;
        }
    }

    /// <summary>
    /// Returns the live list rather than a copy, so caller changes alter the rotation directly; the
    /// same holds for the health, energy and star getters.
    /// </summary>
    public List<GameObject> getTeam(bool team)
    {
        if (team)
        {
            return rotation1;
        }
        else
        {
            return rotation2;
        }
    }

    public List<int> getHealth(bool team)
    {
        if (team)
        {
            return health1;
        }
        else
        {
            return health2;
        }
    }

    public int getMaxValue(bool team)
    {
        if (team)
        {
            return maxValue1;
        }
        else
        {
            return maxValue2;
        }
    }

    public List<int> getEnergy(bool team)
    {
        if (team)
        {
            return energy1;
        }
        else
        {
            return energy2;
        }
    }

    public List<int> getUltStars(bool team)
    {
        if (team)
        {
            return ultStars1;
        }
        else
        {
            return ultStars2;
        }
    }

    /// <summary>
    /// A team wins when the other team has no entries, or only one whose current fighter has health
    /// at or below 0, while this team still has an entry and a living current fighter. The result
    /// is false while either current fighter is missing.
    /// </summary>
    public bool myTeamWon(bool team)
    {
        if (currentFighter1 == null || currentFighter2 == null)
        {
            return false;
        }
        if (team)
        {
            return (rotation2.Count <= 0 || (rotation2.Count <= 1 && currentFighter2.GetComponent<BattleController>().health <= 0)) && (rotation1.Count > 0 && currentFighter1.GetComponent<BattleController>().health > 0);
        }
        else
        {
            return (rotation1.Count <= 0 || (rotation1.Count <= 1 && currentFighter1.GetComponent<BattleController>().health <= 0)) && (rotation2.Count > 0 && currentFighter2.GetComponent<BattleController>().health > 0);
        }
    }

    /// <summary>
    /// Adjacent swaps from the front carry slot 0 to the end and move every other slot up one; for
    /// example, [A,B,C] becomes [B,C,A].
    /// </summary>
    public void shiftFrontToBack(bool team)
    {
        int count = rotation2.Count;
        if (team)
        {
            count = rotation1.Count;
        }
        for (int i = 0; i < count - 1; i++)
        {
            swapEntries(team, i, i + 1);
        }
    }

    /// <summary>
    /// Starts at index 1, so the on-field fighter stays at 0 and only the bench rotates; [A,B,C,D]
    /// becomes [A,C,D,B], and two or fewer entries stay unchanged.
    /// </summary>
    public void rotateParty(bool team)
    {
        int count = rotation2.Count;
        if (team)
        {
            count = rotation1.Count;
        }
        for (int i = 1; i < count - 1; i++)
        {
            swapEntries(team, i, i + 1);
        }
    }
}
