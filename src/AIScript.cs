using System.Collections;
using UnityEngine;

/// <summary>
/// Lookup-table opponent: every combination of bucketed game state maps to three output bytes.
/// </summary>
public class AIScript{

    //Contains info necessary to decide which action to do
    private byte[,,,,,,,,,,] aiArray;
    private int chosenButton1;
    private int chosenButton2;

    //Make it completely random
    public AIScript(bool randomize) {
        // 3*3*4*4*4*57*2*7*8*8*3 = 49,029,120 bytes, one per cell.
        aiArray = new byte[3,3,4,4,4,57,2,7,8,8,3]; //Teammate hp, surviving teammates, current ult, percent ep, percent hp, buttons pressed, opponent attacking, distance to projectile, direction to opponent, distance to opponent, output
        if (randomize) {
            fillWithRandom();
        }
        chosenButton1 = -1;
        chosenButton2 = -1;
    }

    /// <summary>
    /// Builds an empty table first, then replaces it with a copy of the original's values.
    /// </summary>
    public AIScript(AIScript original) : this(false){
        aiArray = (byte[,,,,,,,,,,])original.aiArray.Clone();
    }

    //Reads from a file 
    //real life is whether this is from the resource folder or app folder
    public AIScript(string filename, bool realLife) : this(false){
        string file = string.Empty;
        if (realLife) {
            TextAsset asset = (TextAsset)Resources.Load("AI/" + filename, typeof(TextAsset));
            file = asset.text;
            Object.Destroy(asset);
        } else {
            // Each cell is one character, read in row-major order, the same order foreach uses in
            // saveToFile; a file with fewer characters than cells throws.
            file = System.IO.File.ReadAllText("AI/" + filename + ".txt");
        }
        char[] chars = file.ToCharArray();

        //Write each character to the AI
        int count = 0;
        for (int i = 0; i < aiArray.GetLength(0); i++) {
            for (int j = 0; j < aiArray.GetLength(1); j++) {
                for (int k = 0; k < aiArray.GetLength(2); k++) {
                    for (int l = 0; l < aiArray.GetLength(3); l++) {
                        for (int m = 0; m < aiArray.GetLength(4); m++) {
                            for (int n = 0; n < aiArray.GetLength(5); n++) {
                                for (int o = 0; o < aiArray.GetLength(6); o++) {
                                    for (int p = 0; p < aiArray.GetLength(7); p++) {
                                        for (int q = 0; q < aiArray.GetLength(8); q++) {
                                            for (int r = 0; r < aiArray.GetLength(9); r++) {
                                                for (int s = 0; s < aiArray.GetLength(10); s++) {
                                                    // Convert.ToByte on a char throws if the character
                                                    // code is above 255.
                                                    aiArray[i, j, k, l, m, n, o, p, q, r, s] = System.Convert.ToByte(chars[count]);
                                                    count++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        
    }

    //Randomizes every number in the array
    private void fillWithRandom() {
        for (int i = 0; i < aiArray.GetLength(0); i++) {
            for (int j = 0; j < aiArray.GetLength(1); j++) {
                for (int k = 0; k < aiArray.GetLength(2); k++) {
                    for (int l = 0; l < aiArray.GetLength(3); l++) {
                        for (int m = 0; m < aiArray.GetLength(4); m++) {
                            for (int n = 0; n < aiArray.GetLength(5); n++) {
                                for (int o = 0; o < aiArray.GetLength(6); o++) {
                                    for (int p = 0; p < aiArray.GetLength(7); p++) {
                                        for (int q = 0; q < aiArray.GetLength(8); q++) {
                                            for (int r = 0; r < aiArray.GetLength(9); r++) {
                                                for (int s = 0; s < aiArray.GetLength(10); s++) {
                                                    aiArray[i,j,k,l,m,n,o,p,q,r,s] = (byte)Random.Range(0, 256);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    //Saves to a file
    public void saveToFile(string filename)
    {
        //First convert the AI into a string.
        System.Text.StringBuilder file = new System.Text.StringBuilder(aiArray.Length);
        foreach (byte b in aiArray) {
            file.Append(System.Convert.ToChar(b));
        }
        //Second write it to a file
        System.IO.File.WriteAllText("AI/" + filename + ".txt", file.ToString());
    }

    //Deletes a file
    public static void deleteFile(string filename) {
        System.IO.File.Delete("AI/" + filename + ".txt");
    }

    //Modifies some percent of the AI values randomly (this is for generating child AIs).
    public void modifyRandomly(int percent) {
        // Cells are picked with replacement, so some may change twice and fewer than percent of
        // them are altered.
        for (long z = 0; z < (((long)aiArray.Length * percent) / 100); z++) {
            //Generate a random number to choose a random index and then a random number to set it to.
            int x = Random.Range(0, aiArray.GetLength(0));
            int y = Random.Range(0, aiArray.GetLength(1));
            int v = Random.Range(0, aiArray.GetLength(2));
            int w = Random.Range(0, aiArray.GetLength(3));
            int r = Random.Range(0, aiArray.GetLength(4));
            int s = Random.Range(0, aiArray.GetLength(5));
            int t = Random.Range(0, aiArray.GetLength(6));
            int u = Random.Range(0, aiArray.GetLength(7));
            int q = Random.Range(0, aiArray.GetLength(8));
            int p = Random.Range(0, aiArray.GetLength(9));
            int o = Random.Range(0, aiArray.GetLength(10));

            aiArray[x, y, v, w, r, s, t, u, q, p, o] = (byte)Random.Range(0,256);
        }
    }

    //Get the action to do given the parameters
    public byte[] getAction(float distanceToOpponent, float directionToOpponent, float distanceToProjectile, bool opponentIsAttacking, float percentHealth, float percentEnergy, int numUltStars, int numSurvivingTeammates, float teammatePercentHealth) {
        byte[] arr = new byte[3];

        //Convert the distance to index.
        int distanceIndex = 0;
        int directionIndex = 0;
        // A negative distance leaves both distance and direction at index 0, which marks no
        // opponent.
        if (distanceToOpponent >= 0) {
            if (distanceToOpponent < 0.01f) {
                distanceIndex = 1;
            } else if (distanceToOpponent < 0.04f) {
                distanceIndex = 2;
            } else if (distanceToOpponent < 0.16f) {
                distanceIndex = 3;
            } else if (distanceToOpponent < 0.64f) {
                distanceIndex = 4;
            } else if (distanceToOpponent < 2.56f) {
                distanceIndex = 5;
            } else if (distanceToOpponent < 10.24f) {
                distanceIndex = 6;
            } else {
                distanceIndex = 7;
            }

            // Normalises to [0, 360) before splitting into 45 degree sectors.
            while (directionToOpponent < 0) {
                directionToOpponent += 360;
            }
            while (directionToOpponent >= 360) {
                directionToOpponent -= 360;
            }

            if (directionToOpponent < 45) {
                directionIndex = 0;
            } else if (directionToOpponent < 90) {
                directionIndex = 1;
            } else if (directionToOpponent < 135) {
                directionIndex = 2;
            } else if (directionToOpponent < 180) {
                directionIndex = 3;
            } else if (directionToOpponent < 225) {
                directionIndex = 4;
            } else if (directionToOpponent < 270) {
                directionIndex = 5;
            } else if (directionToOpponent < 315) {
                directionIndex = 6;
            } else {
                directionIndex = 7;
            }

        }

        //Convert the distance to projectile to an index.
        int distanceToProjectileIndex = 6;
        // Distance buckets grow by 5x; negative means no projectile, and 6.25 or more stays at
        // index 6.
        if (distanceToProjectile < 0) {
            distanceToProjectileIndex = 0;
        } else if (distanceToProjectile < 0.01f) {
            distanceToProjectileIndex = 1;
        } else if (distanceToProjectile < 0.05f) {
            distanceToProjectileIndex = 2;
        } else if (distanceToProjectile < 0.25f) {
            distanceToProjectileIndex = 3;
        } else if (distanceToProjectile < 1.25f) {
            distanceToProjectileIndex = 4;
        } else if (distanceToProjectile < 6.25f) {
            distanceToProjectileIndex = 5;
        }

        //Convert opponent attacking to an index.
        int opponentAttackingIndex = 0;
        if (opponentIsAttacking) {
            opponentAttackingIndex = 1;
        }

        //Determine the button being pressed.
        int buttonPressed = 56;
        // Two buttons encode as second * 7 + first; e.g. buttons 2 and 5 give 5 * 7 + 2 = 37.
        if (chosenButton1 != -1 && chosenButton2 != -1) {
            buttonPressed = chosenButton2 * 7 + chosenButton1;
        } else if (chosenButton1 != -1) {
            buttonPressed = chosenButton1;
        } else if (chosenButton2 != -1) {
            buttonPressed = chosenButton2;
            //This shouldn't happen in-game but might happen when drawing the AI
        }

        //Convert percent health to an index
        int percentHealthIndex = 3;
        if (percentHealth < 0.25f) {
            percentHealthIndex = 0;
        } else if (percentHealth < 0.5f) {
            percentHealthIndex = 1;
        } else if (percentHealth < 0.75f) {
            percentHealthIndex = 2;
        }

        //Convert percent energy to an index
        int percentEnergyIndex = 3;
        if (percentEnergy < 0.25f) {
            percentEnergyIndex = 0;
        } else if (percentEnergy < 0.5f) {
            percentEnergyIndex = 1;
        } else if (percentEnergy < 0.75f) {
            percentEnergyIndex = 2;
        }

        //Convert num ult stars
        int numUltStarsIndex = numUltStars;

        //Convert num surying teammates
        int numSurvivingTeammatesIndex = numSurvivingTeammates;

        //convert teammate percent health
        int teammatePercentHealthIndex = 2;
        if (teammatePercentHealth < 0.33f) {
            teammatePercentHealthIndex = 0;
        } else if (teammatePercentHealth < 0.67f) {
            teammatePercentHealthIndex = 1;
        }

        arr[0] = aiArray[teammatePercentHealthIndex, numSurvivingTeammatesIndex, numUltStarsIndex, percentEnergyIndex, percentHealthIndex, buttonPressed, opponentAttackingIndex, distanceToProjectileIndex, directionIndex, distanceIndex, 0];
        arr[1] = aiArray[teammatePercentHealthIndex, numSurvivingTeammatesIndex, numUltStarsIndex, percentEnergyIndex, percentHealthIndex, buttonPressed, opponentAttackingIndex, distanceToProjectileIndex, directionIndex, distanceIndex, 1];
        arr[2] = aiArray[teammatePercentHealthIndex, numSurvivingTeammatesIndex, numUltStarsIndex, percentEnergyIndex, percentHealthIndex, buttonPressed, opponentAttackingIndex, distanceToProjectileIndex, directionIndex, distanceIndex, 2];

        //Determine the new chosenButton1 and chosenButton2
        chosenButton1 = -1;
        chosenButton2 = -1;

        // Bits of output byte 0 pick up to two buttons, lowest bit first; bits 7 and above map to
        // no bucket in the 7-wide button encoding.
        BitArray bits = new BitArray(new byte[] { arr[0] });
        //Check each bit
        for (int i = 0; i < bits.Length; i++) {
            if (bits.Get(i)) {
                if (chosenButton1 == -1) {
                    chosenButton1 = i;
                } else {
                    chosenButton2 = i;
                    break;
                    //This shouldn't happen but just in case it does it went for the first two inputs.
                }
            }

        }

        return arr;
    }





}
