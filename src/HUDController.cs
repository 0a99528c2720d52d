/*
 * Drives one team's battle HUD each frame from a TeamController. Start walks the child hierarchy
 * breadth-first and binds UI elements by exact object name into per-slot lists (icons, health and
 * energy sliders, three ult stars per slot) and into single text labels. Update then reads the
 * team's roster, health, energy and star counts to fill the slots, and hides the slots it does not
 * use. It also restyles slot 0 for the current fighter, shows the clash and combo labels, and
 * after a win switches cameras and returns to the character select scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HUDController : MonoBehaviour {

    /// <summary>
    /// Picks which side this HUD shows; it is passed to every TeamController query.
    /// </summary>
    public bool team;
    List<Image> icons;
    Text charName;
    Text healthText;
    Text energyText;
    Text comboCounter;
    Text clashText;
    Text winText;
    List<Slider> healthBars;
    List<Slider> energyBars;
    /// <summary>
    /// Five slots of three star images each: slot 0 holds the UltStarN_Front images, and slots 1 to
    /// 4 hold UltStarN_k.
    /// </summary>
    List<Image[]> ultStars;
    TeamController teamControl;
    /// <summary>
    /// Seconds left before the combo label hides; it is reset to 1 on every frame with a combo
    /// above 1.
    /// </summary>
    float comboTimer;
    /// <summary>
    /// Seconds since this side's win was first reported; it drives the 4 s and 8 s win steps.
    /// </summary>
    float winTimer;

    // Use this for initialization
    void Start () {
        comboTimer = 0;
        winTimer = 0;
        icons = new List<Image>();
        healthBars = new List<Slider>();
        energyBars = new List<Slider>();
        ultStars = new List<Image[]>();
        // The arrays are created up front so the name matches below can fill any star by index,
        // whatever order the objects are visited in.
        for(int i = 0; i < 5; i++) {
            ultStars.Add(new Image[3]);
        }
        // Breadth-first walk over this object and all of its descendants.
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(transform);
        while (queue.Count > 0) {
            Transform t = queue.Dequeue();
            //this must happen in sequential order
            if(t.name.Equals("Icon")) {
                // List.Insert needs the index to be at most Count, so Icon must be visited before
                // Icon1, Icon1 before Icon2, and so on; meeting Icon2 first, for example, throws
                // ArgumentOutOfRangeException. The same holds for the Health and Energy lists.
                icons.Insert(0, t.GetComponent<Image>());
            } else if (t.name.Equals("Icon1")) {
                icons.Insert(1, t.GetComponent<Image>());
            } else if (t.name.Equals("Icon2")) {
                icons.Insert(2, t.GetComponent<Image>());
            } else if (t.name.Equals("Icon3")) {
                icons.Insert(3, t.GetComponent<Image>());
            } else if (t.name.Equals("Icon4")) {
                icons.Insert(4, t.GetComponent<Image>());
            }

            if (t.name.Equals("Health")) {
                healthBars.Insert(0, t.GetComponent<Slider>());
            } else if (t.name.Equals("Health1")) {
                healthBars.Insert(1, t.GetComponent<Slider>());
            } else if (t.name.Equals("Health2")) {
                healthBars.Insert(2, t.GetComponent<Slider>());
            } else if (t.name.Equals("Health3")) {
                healthBars.Insert(3, t.GetComponent<Slider>());
            } else if (t.name.Equals("Health4")) {
                healthBars.Insert(4, t.GetComponent<Slider>());
            }

            if (t.name.Equals("Energy")) {
                energyBars.Insert(0, t.GetComponent<Slider>());
            } else if (t.name.Equals("Energy1")) {
                energyBars.Insert(1, t.GetComponent<Slider>());
            } else if (t.name.Equals("Energy2")) {
                energyBars.Insert(2, t.GetComponent<Slider>());
            } else if (t.name.Equals("Energy3")) {
                energyBars.Insert(3, t.GetComponent<Slider>());
            } else if (t.name.Equals("Energy4")) {
                energyBars.Insert(4, t.GetComponent<Slider>());
            }

            //this doesn't
            if (t.name.Equals("Name")) {
                charName = t.GetComponent<Text>();
            } else if (t.name.Equals("HealthText")) {
                healthText = t.GetComponent<Text>();
            } else if (t.name.Equals("EnergyText")) {
                energyText = t.GetComponent<Text>();
            } else if (t.name.Equals("ComboCounter")) {
                comboCounter = t.GetComponent<Text>();
            } else if (t.name.Equals("ClashText")) {
                clashText = t.GetComponent<Text>();
                // Hidden until a clash starts; Update shows it again.
                clashText.enabled = false;
            } else if (t.name.Equals("WinText")) {
                winText = t.GetComponent<Text>();
                winText.enabled = false;
            } else if (t.name.Equals("UltStar1_Front")) {
                ultStars[0][0] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar2_Front")) {
                ultStars[0][1] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar3_Front")) {
                ultStars[0][2] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar1_1")) {
                ultStars[1][0] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar1_2")) {
                ultStars[1][1] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar1_3")) {
                ultStars[1][2] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar2_1")) {
                ultStars[2][0] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar2_2")) {
                ultStars[2][1] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar2_3")) {
                ultStars[2][2] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar3_1")) {
                ultStars[3][0] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar3_2")) {
                ultStars[3][1] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar3_3")) {
                ultStars[3][2] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar4_1")) {
                ultStars[4][0] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar4_2")) {
                ultStars[4][1] = t.GetComponent<Image>();
            } else if (t.name.Equals("UltStar4_3")) {
                ultStars[4][2] = t.GetComponent<Image>();
            }

            foreach (Transform c in t) {
                queue.Enqueue(c);
            }

            // teamControl can still be null here if no TeamController exists yet; Update keeps
            // searching.
            teamControl = FindObjectOfType<TeamController>();
        }

    }
	
	// Update is called once per frame
	void Update () {
        Color fullStarColor = new Color(1, .1f, .7f, 1);
        Color chargingStarColor = new Color(0.18f, 0.42f, 1, 1);
        // Six tier colors indexed by fifths of max health; the last entry lets a tier index of 4
        // also read index + 1.
        Color[] healthColors = new Color[] { new Color(0, 0, 0, 1), new Color(0.6f, 0, 0, 1), new Color(.7f, .58f, 0, 1), new Color(0, 0.8f, 0), new Color(0, 0.67f, 0.9f, 1), new Color(0.33f, 0, 1, 1) };

        // Retries the lookup every frame until a TeamController exists, and draws nothing until it
        // has a roster for this side.
        if (teamControl == null) {
            teamControl = FindObjectOfType<TeamController>();
        }
        if (teamControl == null || teamControl.getTeam(team) == null) {
            return;
        }

        // After 4 s of winning, the win text is shown once with a random hue and swapCameras runs
        // every frame (1 for team true, 2 otherwise); after 8 s the character select scene loads.
        if (teamControl.myTeamWon(team)) {
            winTimer += Time.deltaTime;

            if(winTimer > 4) {
                if (!winText.enabled) {
                    winText.enabled = true;
                    winText.color = Color.HSVToRGB(Random.Range(0f, 1f), 0.9f, 0.9f);
                }
                CameraController.swapCameras(team ? 1 : 2, 5);
                if (winTimer > 8) {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("CharacterSelectScreen");
                }
            }
            
        }

        // Slot i mirrors roster entry i, so the roster cannot be longer than the number of Icon,
        // Health and Energy objects found in Start (five names of each are matched).
        for (int i = 0; i < teamControl.getTeam(team).Count; i++) {
            icons[i].enabled = true;
            icons[i].sprite = teamControl.getTeam(team)[i].GetComponent<BattleController>().icon;

            healthBars[i].gameObject.SetActive(true);
            int currentHealth = teamControl.getHealth(team)[i];
            healthBars[i].value = ((float)currentHealth) / teamControl.getMaxValue(team);
            if (currentHealth == 0) {
                healthBars[i].value = 0;
            }

            // Health in fifths of the max, truncated. With max 1000 and health 650 this gives 3,
            // so tier colors 3 and 4 are used. Full health gives 5, which is lowered to 4 so
            // headerColor + 1 stays within the six colors; zero health gives 0.
            int headerColor = (int)(currentHealth * 5f / teamControl.getMaxValue(team));
            if(headerColor == 5) { headerColor--; }
            // Direct children that have their own Image take the tier color; the others pass the
            // next tier's color to the first Image below them.
            foreach (Transform t in healthBars[i].transform) {
                if(t.GetComponent<Image>() != null) {
                    t.GetComponent<Image>().color = healthColors[headerColor];
                } else {
                    t.GetComponentInChildren<Image>().color = healthColors[headerColor + 1];
                }
            }

            energyBars[i].gameObject.SetActive(true);
            energyBars[i].value = ((float)teamControl.getEnergy(team)[i]) / teamControl.getMaxValue(team);

            // Star j lights when the stored star count is at least j + 1; for slot 0 this is
            // overwritten further down.
            for (int j = 0; j < 3; j++) {
                ultStars[i][j].enabled = true;
                if (teamControl.getUltStars(team)[i] >= j + 1) {
                    ultStars[i][j].color = fullStarColor;
                } else {
                    ultStars[i][j].color = Color.black;
                }
            }
        }
        // Hides every slot past the roster size.
        for (int i = teamControl.getTeam(team).Count; i < icons.Count; i++) {
            icons[i].enabled = false;
            healthBars[i].gameObject.SetActive(false);
            energyBars[i].gameObject.SetActive(false);
            ultStars[i][0].enabled = false;
            ultStars[i][1].enabled = false;
            ultStars[i][2].enabled = false;
        }

        // Slot 0 is restyled for the current fighter, with each star covering 100 points of ult
        // charge.
        if (teamControl.getTeam(team).Count > 0) {
            BattleController currentBattleControl = teamControl.getCurrentFighter(team).GetComponent<BattleController>();


            //LIT UP ULT STARS
            for (int i = 0; i < 3; i++) {
                ultStars[0][i].enabled = true;
                // Star i takes the charge above 100 * i divided by 100, capped at 1 (full color)
                // and floored at 0 (scale 0). With 150 charge, star 0 gets 1.5, which is capped to
                // 1 and drawn full. Star 2 gets a negative value, floored to 0, so it takes the
                // charging color but is shrunk out of sight.
                float percentage = (currentBattleControl.getUltCharge() - 100 * i) / 100;
                if (percentage >= 1) {
                    percentage = 1;
                    ultStars[0][i].color = fullStarColor;
                } else {
                    ultStars[0][i].color = chargingStarColor;
                }
                if (percentage < 0) { percentage = 0; }
                ultStars[0][i].GetComponent<RectTransform>().localScale = Vector3.one * percentage;
            }
            charName.text = currentBattleControl.charName;
            charName.font = currentBattleControl.nameFont;
            charName.fontSize = currentBattleControl.fontSize;
            // The numeric readouts use slot 0, the same slot restyled above.
            healthText.text = "" + teamControl.getHealth(team)[0] + "/" + teamControl.getMaxValue(team);
            energyText.text = "" + teamControl.getEnergy(team)[0] + "/" + teamControl.getMaxValue(team);

            // While the current action is named Sleep the energy fill is red, and otherwise it is
            // orange; only the first child Image named Fill is recolored.
            if (currentBattleControl.getCurrentAction() != null && currentBattleControl.getCurrentAction().getActionName().Equals("Sleep")) {
                foreach (Image i in energyBars[0].GetComponentsInChildren<Image>()) {
                    if (i.name.Equals("Fill")) {
                        i.color = new Color(0.8f, 0.01f, 0);
                        break;
                    }
                }
            } else {
                foreach (Image i in energyBars[0].GetComponentsInChildren<Image>()) {
                    if (i.name.Equals("Fill")) {
                        i.color = new Color(1, 0.58f, 0);
                        break;
                    }
                }
            }

            // The clash label gets a random hue and a tilt of up to 15 degrees only once, on the
            // first frame of a PhysicalClash. It hides when another action runs and is left as it
            // is when there is no action.
            if(clashText != null && currentBattleControl.getCurrentAction() != null) {
                if (currentBattleControl.getCurrentAction().getActionName().Equals("PhysicalClash") && !clashText.enabled) {
                    clashText.enabled = true;
                    clashText.color = Color.HSVToRGB(Random.Range(0f, 1f), 0.9f, 0.9f);
                    clashText.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, Random.Range(-15f, 15f));
                } else if (!currentBattleControl.getCurrentAction().getActionName().Equals("PhysicalClash")) {
                    clashText.enabled = false;
                }
            }
        }


        int comboCount = 0;
        // true reads comboCount[0], false reads comboCount[1].
        if(team) {
            comboCount = BattleController.comboCount[0];
        } else {
            comboCount = BattleController.comboCount[1];
        }
        // Counts of 0 or 1 let the timer run down, so the label stays up for about a second after
        // a combo ends.
        if (comboCount <= 1) {
            comboTimer -= Time.deltaTime;
            if(comboTimer < 0) {
                comboCounter.enabled = false;
            }
        } else {
            comboTimer = 1f;
            comboCounter.enabled = true;
            comboCounter.text = comboCount + " HITS!";
            // The hue steps 21 degrees per hit, and the tilt steps 13 degrees per hit within -20
            // to 19. For example, 3 hits give hue 63/360 = 0.175 and tilt (39 % 40) - 20 = 19,
            // while 4 hits give tilt 12 - 20 = -8.
            comboCounter.color = Color.HSVToRGB((comboCount*21 % 360) / 360f, 0.94f, 0.99f);
            comboCounter.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, ((comboCount*13) %40) - 20);
        }
	}
}
