/*
 * Recolours a character by swapping its renderer materials for tinted copies, choosing from a
 * fixed catalogue of named colour palettes. The catalogue is static, so it is built once and
 * shared by every instance. Each instance keeps, in the order of its replacementNames, the
 * catalogue entries whose names match. setAltCostume makes one copy of each default material per
 * palette colour, walks every GameObject under this object's parent breadth first, swaps materials
 * and switches renderers named by the costumes, and then records the applied costume and its
 * copies. The next call uses that record to find and undo the change, so currentCostume and
 * currentMats must only change through setAltCostume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The walk starts at this object's parent, so this component recolours the parent and everything
/// beneath it, this object and its siblings included.
/// </summary>
public class ColorSwapScript : MonoBehaviour {

    /// <summary>
    /// Default materials, one per palette slot. Colour j of a costume tints a copy of
    /// defaultColors[j], and a revert puts defaultColors[j] back into any slot that held copy j.
    /// </summary>
    public Material[] defaultColors;
    /// <summary>
    /// Costume names to look up in the shared catalogue. Their order fixes the indices
    /// setAltCostume accepts. A name with no exact, case-sensitive match is skipped, which shifts
    /// every later index down by one.
    /// </summary>
    public List<string> replacementNames;

    int costumeIndex;

    /// <summary>
    /// This instance's costumes, built on first use. Staying null until then is the signal
    /// initializeMyCostumes checks.
    /// </summary>
    List<AltCostume> myCostumes;
    /// <summary>
    /// Costume now worn, or null while the default materials are showing.
    /// </summary>
    AltCostume currentCostume;
    /// <summary>
    /// Copies made for currentCostume, index-aligned with defaultColors. Their names carry the
    /// costume index, and the next call uses those names to find the slots to change back.
    /// </summary>
    Material[] currentMats;

    /// <summary>
    /// Catalogue shared by all instances of this component. It is filled once and reused.
    /// </summary>
    static List<AltCostume> allCostumes;



    /// <summary>
    /// setAltCostume also builds the list itself, so it still works if it is called before Start
    /// has run.
    /// </summary>
    void Start()
    {
        initializeMyCostumes();
    }

    /// <summary>
    /// Nothing happens per frame; costumes change only through setAltCostume.
    /// </summary>
    void Update()
    {
    }


    /// <summary>
    /// Fills myCostumes once. For each requested name, in order, every catalogue entry with exactly
    /// that name is added, so a name listed twice gives two indices for the same costume. Later
    /// calls return at once because myCostumes is no longer null, so changes to replacementNames
    /// after that point have no effect.
    /// </summary>
    private void initializeMyCostumes()
    {
        if (myCostumes == null)
        {
            List<string> tempReplacementNames = new List<string>();
            tempReplacementNames.AddRange(replacementNames);
            myCostumes = new List<AltCostume>();

            // The catalogue must exist before any name can be matched. Only the first instance to
            // reach this line builds it; later ones find it filled.
            initializeAllCostumes();

            // The outer loop runs over requested names, so list order follows replacementNames and
            // not catalogue order. For example, the names Punk then Super give index 0 to Punk.
            foreach (string s in tempReplacementNames)
            {
                foreach (AltCostume ac in allCostumes)
                {
                    // string.Equals here is ordinal and case-sensitive, so "super" would not match
                    // "Super".
                    if (s.Equals(ac.costumeName))
                    {
                        myCostumes.Add(ac);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the catalogue when it is null or empty; otherwise it returns and leaves the existing
    /// entries and their order alone. Each entry pairs a name with an ordered colour list whose
    /// position j tints defaultColors[j]. The lists hold 11, 10 or 13 colours, and every entry
    /// passes two empty string arrays as its last two arguments.
    /// </summary>
    static void initializeAllCostumes()
    {
        if (allCostumes == null || allCostumes.Count == 0)
        {
            // A fresh list is created even when an empty one already exists, so the entries below
            // are added to an empty list only once.
            allCostumes = new List<AltCostume>();

            // Palette length matters. setAltCostume makes Min(defaultColors.Length, palette
            // length) copies, so with 12 default materials this 11-colour palette recolours slots
            // 0 to 10 and leaves slot 11 alone.
            allCostumes.Add(new AltCostume("Super", new Color[] { new Color(1f, 0.91f, 0.54f), new Color(0.8f, 0.25f, 0f),
                new Color(0.9f, 0.24f, 0.07f), new Color(0.99f, 0.86f, 0.76f), new Color(1f, 0.33f, 0.1f), new Color(1f, 0.76f, 0.43f),
                new Color(0.99f, 0.88f, 0.76f), new Color(0.2f, 0.3f, 0.4f), new Color(0f, 0.35f, 0.62f), new Color(0.96f, 0.6f, 0.62f),
                new Color(0.83f, 0.61f, 0.36f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Regal", new Color[] { new Color(0.06f, 0.06f, 0.06f), new Color(0.8f, 0.25f, 0f),
                new Color(1f, 1f, 1f), new Color(0.99f, 0.86f, 0.76f), new Color(0f, 0.4f, 0.67f), new Color(0.84f, 0.58f, 0.27f),
                new Color(0.99f, 0.88f, 0.76f), new Color(1f, 1f, 1f), new Color(0f, 0.15f, 0.5f), new Color(0.96f, 0.6f, 0.62f),
                new Color(0.02f, 0.02f, 0.02f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Outburst", new Color[] { new Color(0.68f, 0.92f, 0.53f), new Color(0.92f, 0.67f, 0.56f),
                new Color(0.8f, 0.22f, 0.2f), new Color(1f, 0.81f, 0.33f), new Color(0.8f, 0.22f, 0.2f), new Color(1f, 0.84f, 0.44f),
                new Color(0.92f, 0.67f, 0.56f), new Color(0.27f, 0.22f, 0.29f), new Color(1f, 0.84f, 0.44f), new Color(0.87f, 0.38f, 0.29f),
                new Color(0.45f, 0.61f, 0.44f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Pejiba Va With Blue Hair Dye", new Color[] { new Color(0f, 0.84f, 1f), new Color(0.8f, 0.25f, 0f),
                new Color(0.31f, 0.41f, 0.44f), new Color(0.99f, 0.86f, 0.76f), new Color(1f, 1f, 1f), new Color(0.85f, 0.73f, 0.3f),
                new Color(0.99f, 0.88f, 0.76f), new Color(1f, 1f, 1f), new Color(0.25f, 0.3f, 0.36f), new Color(0.96f, 0.6f, 0.62f),
                new Color(0f, 0.56f, 0.83f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Rose Gold", new Color[] { new Color(0.96f, 0.72f, 0.72f), new Color(0.8f, 0.25f, 0f),
                new Color(0.08f, 0.08f, 0.08f), new Color(0f, 0f, 0f), new Color(0.46f, 0.45f, 0.43f), new Color(1f, 1f, 1f),
                new Color(0.99f, 0.88f, 0.76f), new Color(0.24f, 0.2f, 0.18f), new Color(0.9f, 0.79f, 0.45f), new Color(0f, 0.75f, 0.1f),
                new Color(0.8f, 0.48f, 0.48f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Scholar", new Color[] { new Color(0.17f, 0.17f, 0.17f), new Color(0.8f, 0.25f, 0f),
                new Color(0.01f, 0.16f, 0.4f), new Color(0.99f, 0.86f, 0.76f), new Color(0.02f, 0.2f, 0.4f), new Color(0.15f, 0.15f, 0.15f),
                new Color(0.99f, 0.88f, 0.76f), new Color(0.6f, 0.13f, 0.07f), new Color(0.61f, 0.16f, 0.09f), new Color(0.96f, 0.6f, 0.62f),
                new Color(0.11f, 0.11f, 0.14f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Future", new Color[] { new Color(0.73f, 0.65f, 0.8f), new Color(0.8f, 0.25f, 0f),
                new Color(0.13f, 0.19f, 0.25f), new Color(0.99f, 0.86f, 0.76f), new Color(0.18f, 0.19f, 0.57f), new Color(0.89f, 0.5f, 0.21f),
                new Color(0.99f, 0.88f, 0.76f), new Color(0.01f, 0.67f, 0.82f), new Color(0.96f, 0.27f, 0.14f), new Color(0.96f, 0.6f, 0.62f),
                new Color(0.6f, 0.43f, 0.53f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Punk", new Color[] { new Color(0.23f, 0.22f, 0.22f), new Color(0.8f, 0.25f, 0f),
                new Color(0.47f, 0.27f, 0.53f), new Color(0f, 0f, 0f), new Color(0.88f, 0.35f, 0.44f), new Color(0.39f, 0.38f, 0.4f),
                new Color(0.99f, 0.88f, 0.76f), new Color(0.47f, 0.27f, 0.53f), new Color(0.37f, 0.38f, 0.41f), new Color(0f, 0f, 0f),
                new Color(0.19f, 0.15f, 0.15f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Photosynthesis", new Color[] { new Color(0.35f, 0.65f, 0.33f), new Color(0.64f, 0.8f, 0.56f),
                new Color(0.33f, 0.25f, 0.50f), new Color(1f, 0.96f, 0.41f), new Color(0.99f, 1f, 0.98f), new Color(0.5f, 0.32f, 0.14f),
                new Color(0.64f, 0.8f, 0.56f), new Color(0.77f, 0.19f, 0.12f), new Color(0.5f, 0.25f, 0.45f), new Color(0.42f, 0.16f, 0.3f),
                new Color(0.23f, 0.43f, 0.27f) }, new string[] { }, new string[] { }));

            // This entry and the eight after it hold 10 colours each, one fewer than the entries
            // above.
            allCostumes.Add(new AltCostume("Legendary", new Color[] { new Color(0.12f, 0.51f, 0.16f), new Color(0.59f, 0.59f, 0.59f),
                new Color(0.96f, 0.57f, 0.15f), new Color(0.8f, 0.35f, 0.06f), new Color(0.53f, 0.44f, 0.69f), new Color(0.69f, 0.49f, 0.24f),
                new Color(0.99f, 0.77f, 0.59f), new Color(0.87f, 0.93f, 0.92f), new Color(0.16f, 0.68f, 0.22f), new Color(0.99f, 0.78f, 0.54f) },
                new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Mirror World", new Color[] { new Color(0.12f, 0.51f, 0.16f), new Color(0.59f, 0.59f, 0.59f),
                new Color(0.93f, 0.39f, 0.71f), new Color(0.78f, 0.26f, 0.47f), new Color(0.53f, 0.44f, 0.69f), new Color(0.69f, 0.49f, 0.24f),
                new Color(0.99f, 0.77f, 0.59f), new Color(0.87f, 0.93f, 0.92f), new Color(0.16f, 0.68f, 0.22f), new Color(0.99f, 0.78f, 0.54f) },
                new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Condensation", new Color[] { new Color(0.75f, 0.75f, 0.75f), new Color(0.4f, 0.4f, 0.4f),
                new Color(1f, 1f, 0.28f), new Color(0.66f, 0.67f, 0.23f), new Color(0.24f, 0.08f, 0.04f), new Color(0.36f, 0.30f, 0.05f),
                new Color(0.53f, 0.53f, 0.53f), new Color(0.35f, 0.32f, 0.50f), new Color(0.35f, 0.32f, 0.50f), new Color(0.99f, 0.78f, 0.54f) },
                new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Strawberry", new Color[] { new Color(0.74f, 0.17f, 0.24f), new Color(0.96f, 0.96f, 0.96f),
                new Color(0.94f, 0.48f, 0.01f), new Color(0.77f, 0.33f, 0.01f), new Color(0.98f, 0.95f, 0.91f), new Color(0.96f, 0.96f, 0.96f),
                new Color(0.99f, 0.77f, 0.59f), new Color(0.04f, 0.04f, 0.04f), new Color(0.16f, 0.16f, 0.19f), new Color(0.99f, 0.78f, 0.54f) },
                new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Feudal", new Color[] { new Color(0.52f, 0.40f, 0.42f), new Color(0.76f, 0.76f, 0.76f),
                new Color(0.9f, 0.96f, 0.98f), new Color(0.6f, 0.65f, 0.84f), new Color(0.97f, 0.71f, 0.43f), new Color(0.99f, 0.78f, 0.54f),
                new Color(0.99f, 0.77f, 0.59f), new Color(0.85f, 0.19f, 0.16f), new Color(0.85f, 0.19f, 0.16f), new Color(0.99f, 0.78f, 0.54f) },
                new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Monk", new Color[] { new Color(0.73f, 0.61f, 0.49f), new Color(0.49f, 0.91f, 0.41f),
                new Color(0.66f, 0.53f, 0.45f), new Color(0.55f, 0.35f, 0.3f), new Color(0.5f, 0.5f, 0.5f), new Color(0.03f, 0.03f, 0.04f),
                new Color(0.99f, 0.77f, 0.59f), new Color(0.16f, 0.15f, 0.17f), new Color(0.29f, 0.18f, 0.12f), new Color(0.99f, 0.78f, 0.54f) },
                new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Beast Hunter", new Color[] { new Color(0.92f, 0f, 0.02f), new Color(0.62f, 1f, 1f),
                new Color(0.92f, 0f, 0.02f), new Color(0.78f, 0.47f, 0f), new Color(0.91f, 0.82f, 0.09f), new Color(1f, 1f, 1f),
                new Color(1f, 1f, 1f), new Color(0.22f, 0.26f, 0.31f), new Color(0.47f, 0.55f, 0.64f), new Color(0.99f, 0.78f, 0.54f) },
                new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Ares", new Color[] { new Color(0.23f, 0.20f, 0.66f), new Color(0.99f, 1f, 1f),
                new Color(0.27f, 0.25f, 0.69f), new Color(0.36f, 0.34f, 0.58f), new Color(1f, 1f, 0.3f), new Color(0.62f, 0.47f, 0.22f),
                new Color(0.99f, 0.77f, 0.59f), new Color(0.99f, 0.78f, 0.54f), new Color(0.63f, 0.86f, 0.91f), new Color(0.99f, 0.78f, 0.54f) },
                new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Dark Swordsman", new Color[] { new Color(0.39f, 0.39f, 0.45f), new Color(0.47f, 0.29f, 0.27f),
                new Color(0.03f, 0.03f, 0.02f), new Color(0f, 0f, 0f), new Color(0.76f, 0.77f, 0.76f), new Color(0f, 0f, 0.02f),
                new Color(0.76f, 0.69f, 0.73f), new Color(0.40f, 0.30f, 0.20f), new Color(0.23f, 0.22f, 0.25f), new Color(0.99f, 0.78f, 0.54f) },
                new string[] { }, new string[] { }));

            // From here on the palettes hold 13 colours. If there are fewer default materials, the
            // extra colours are ignored, because only the shorter length is used.
            allCostumes.Add(new AltCostume("Spear Into The Unknown", new Color[] { new Color(1f, 0.83f, 0f), new Color(0.83f, 0.55f, 0f),
                new Color(0.85f, 0.91f, 1f), new Color(0.85f, 0.91f, 1f), new Color(0.85f, 0.91f, 1f), new Color(0.85f, 0.91f, 1f),
                new Color(0.85f, 0.91f, 1f), new Color(0.45f, 0.25f, 0.11f), new Color(0.17f, 0.06f, 0.03f), new Color(0.21f, 0.09f, 0.05f),
                new Color(0.90f, 0.74f, 0.27f), new Color(0.93f, 0f, 0.55f), new Color(0.99f, 0.78f, 0.54f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Roy", new Color[] { new Color(0.88f, 0.34f, 0f), new Color(0.73f, 0.23f, 0f),
                new Color(1f, 0f, 0f), new Color(1f, 0.5f, 0f), new Color(1f, 1f, 0f), new Color(1f, 0.67f, 0f), new Color(1f, 0.33f, 0f),
                new Color(0f, 0f, 0f), new Color(0.47f, 0.18f, 0), new Color(0f, 0f, 0f), new Color(0.69f, 0.69f, 0.69f),
                new Color(1f, 0f, 0f), new Color(0.99f, 0.78f, 0.54f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("G.", new Color[] { new Color(0.24f, 0.72f, 0.47f), new Color(0.16f, 0.48f, 0.39f),
                new Color(0.84f, 1f, 0f), new Color(0.17f, 1f, 0f), new Color(0f, 1f, 0.5f), new Color(0f, 1f, 0.05f), new Color(0.38f, 1f, 0f),
                new Color(0f, 0.50f, 0f), new Color(0.01f, 0.01f, 0.01f), new Color(0.67f, 0.83f, 0.45f), new Color(0.64f, 0.83f, 0.61f),
                new Color(0.67f, 1f, 0f), new Color(0.99f, 0.78f, 0.54f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Biv", new Color[] { new Color(0.50f, 0f, 0.6f), new Color(0.42f, 0f, 0.4f), new Color(0f, 0.33f, 0.65f),
                new Color(0.18f, 0.19f, 0.57f), new Color(0.93f, 0.08f, 0.36f), new Color(0.4f, 0.11f, 0.4f), new Color(0.57f, 0.15f, 0.56f),
                new Color(0.34f, 0.45f, 0.73f), new Color(0.05f, 0f, 0.3f), new Color(0.48f, 0f, 0.27f), new Color(0.49f, 0.65f, 0.85f),
                new Color(0f, 0f, 0.9f), new Color(0.99f, 0.78f, 0.54f) }, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Opal", new Color[] { new Color(0.85f, 0.86f, 1f), new Color(0.56f, 0.57f, 0.83f),
                new Color(1f, 0.67f, 0.67f), new Color(1f, 1f, 0.67f), new Color(0.67f, 1f, 0.67f), new Color(0.67f, 0.67f, 1f), new Color(0.75f, 0.57f, 0.75f),
                new Color(1f, 0.75f, 0.86f), new Color(0.6f, 0.8f, 0.73f), new Color(0.63f, 0.53f, 0.75f), new Color(0.9f, 0.9f, 0.9f),
                new Color(1f, 0.5f, 0.8f), new Color(0.99f, 0.88f, 0.76f)}, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Twilight", new Color[] { new Color(0.5f, 0.5f, 0.5f), new Color(0.44f, 0.44f, 0.44f), new Color(0.5f, 0.5f, 0.5f),
                new Color(0.5f, 0.5f, 0.5f), new Color(0.5f, 0.5f, 0.5f), new Color(0.5f, 0.5f, 0.5f), new Color(0.5f, 0.5f, 0.5f),
                new Color(0.37f, 0.37f, 0.37f), new Color(0.01f, 0.01f, 0.01f), new Color(0.53f, 0.53f, 0.53f), new Color(0.9f, 0.9f, 0.9f),
                new Color(0.47f, 0.47f, 0.47f), new Color(0.77f, 0.77f, 0.77f)}, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Midas", new Color[] { new Color(0.89f, 0.74f, 0.24f), new Color(0.77f, 0.62f, 0.13f),
                new Color(0.62f, 0.49f, 0.05f), new Color(0.96f, 0.82f, 0.34f), new Color(0.78f, 0.63f, 0.14f), new Color(0.5f, 0.4f, 0.04f),
                new Color(0.64f, 0.50f, 0.05f), new Color(0.77f, 0.62f, 0.13f), new Color(0.44f, 0.35f, 0.04f), new Color(0.73f, 0.59f, 0.11f),
                new Color(0.87f, 0.74f, 0.29f), new Color(0.65f, 0.51f, 0.05f), new Color(0.92f, 0.78f, 0.3f)}, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("CMYK", new Color[] { new Color(0, 0.73f, 1f), new Color(0, 0.49f, 0.83f),
                new Color(1f, 1f, 0.33f), new Color(1f, 1f, 0.33f), new Color(1f, 1f, 0.33f), new Color(1f, 1f, 0.33f), new Color(1f, 1f, 0.33f),
                new Color(1f, 0.1f, 0.64f), new Color(0.01f, 0.01f, 0.01f), new Color(0.22f, 0.72f, 0.9f), new Color(1f, 1f, 0.67f),
                new Color(1f, 1f, 0.1f), new Color(0.99f, 0.77f, 0.53f)}, new string[] { }, new string[] { }));

            allCostumes.Add(new AltCostume("Photonegative", new Color[] { new Color(0.0f, 0.17f, 1f), new Color(0.17f, 0.45f, 1f),
                new Color(0.00f, 1f, 1f), new Color(0.00f, 0.17f, 1f), new Color(1f, 0.00f, 1f), new Color(0.95f, 0.95f, 0.00f),
                new Color(0.43f, 0.85f, 0.44f), new Color(0.30f, 0.42f, 1f), new Color(0.99f, 0.99f, 0.99f), new Color(0.73f, 0.45f, 0.2f),
                new Color(0.31f, 0.31f, 0.31f), new Color(0.07f, 1f, 0.45f), new Color(0.01f, 0.23f, 0.47f)}, new string[] { }, new string[] { }));
        }
    }






    /// <summary>
    /// Applies costume number index from myCostumes, or restores the defaults when index is outside
    /// 0 to myCostumes.Count - 1 (for example -1). The work depends on the pair of worn and
    /// requested costumes. Going from the defaults to a costume matches materials by colour. Going
    /// from a costume to another costume or back to the defaults matches by the names of the
    /// previous copies. Going from the defaults to the defaults leaves the renderers untouched.
    /// </summary>
    public void setAltCostume(int index)
    {
        // Makes sure myCostumes exists, so the range check below never reads a null list.
        initializeMyCostumes();

        AltCostume nextCostume = null;
        // Both stay null for an out-of-range index, and that selects the revert branch in the
        // walk.
        Material[] nextMats = null;

        // For normal usage:
        if (index >= 0 && index < myCostumes.Count)
        {
            // Only in-range indices get here, so nextCostume is never null inside this block.
            nextCostume = myCostumes[index];
            // One copy for each slot that both lists cover. For example, 12 defaults and a
            // 10-colour palette give 10 copies, numbered 0 to 9.
            nextMats = new Material[Mathf.Min(defaultColors.Length, nextCostume.altColors.Length)];

            for (int i = 0; i < nextMats.Length; i++)
            {
                // Each copy is a new material, so tinting it leaves the shared default asset as it
                // was.
                nextMats[i] = Instantiate(defaultColors[i]);
                nextMats[i].color = nextCostume.altColors[i];
                // Tags the copy with the costume index. Instantiate already gives a name like
                // Body(Clone), so copy 0 for index 3 becomes Body(Clone)3. Later calls look for
                // this text inside renderer material names.
                nextMats[i].name += index;
            }
        }

        // For reverting back to the default costume, where nextCostume = null ...

        Queue nextQueue = new Queue();
        // Starting at the parent means every object under it is visited once.
        nextQueue.Enqueue(transform.parent.gameObject);

        while (nextQueue.Count > 0)      // BFS to traverse transform hierarchy of characters
        {
            GameObject obj = (GameObject)nextQueue.Dequeue();


            // Revert: the requested index was out of range.
            if (nextCostume == null)
            {
                // The defaults are already showing, so there is nothing to undo and the walk stops
                // before it visits any object.
                if (currentCostume == null){
                    break;
                }

                // Objects the outgoing costume hid are shown again. Only the first matching name
                // is acted on, and then the loop ends.
                foreach (string modelFrom in currentCostume.modelsFrom)
                {
                    if (obj.name.Equals(modelFrom)) // Handles modelsFrom
                    {
                        // An object may have a MeshRenderer, a SkinnedMeshRenderer, both or
                        // neither; each one found is switched and the rest are skipped.
                        if (obj.GetComponent<MeshRenderer>() != null)
                        {
                            obj.GetComponent<MeshRenderer>().enabled = true;
                        }
                        if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                        {
                            obj.GetComponent<SkinnedMeshRenderer>().enabled = true;
                        }
                        break;
                    }
                }

                // Objects the outgoing costume showed are hidden again.
                foreach (string modelTo in currentCostume.modelsTo)
                {
                    if (obj.name.Equals(modelTo))   // Handles modelsTo
                    {
                        if (obj.GetComponent<MeshRenderer>() != null)
                        {
                            obj.GetComponent<MeshRenderer>().enabled = false;
                        }
                        if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                        {
                            obj.GetComponent<SkinnedMeshRenderer>().enabled = false;
                        }
                        break;
                    }
                }

                // A slot whose material name contains the name of copy j gets back
                // defaultColors[j], the material that copy was made from.
                if (obj.GetComponent<MeshRenderer>() != null)
                {
                    Material[] objMats = obj.GetComponent<MeshRenderer>().materials;

                    for (int i = 0; i < objMats.Length; i++)
                    {
                        for (int j = 0; j < currentMats.Length; j++)
                        {
                            // Contains rather than Equals is used, so a name with extra text after
                            // the copy's name still matches.
                            if (objMats[i].name.Contains(currentMats[j].name))
                            {
                                objMats[i] = defaultColors[j];
                            }
                        }
                    }
                    // Writing the array back is what changes the renderer; editing the returned
                    // array alone does not.
                    obj.GetComponent<MeshRenderer>().materials = objMats;
                }

                // Skinned renderers get the same name-based restore as mesh renderers.
                if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    Material[] objMats = obj.GetComponent<SkinnedMeshRenderer>().materials;
                    for (int i = 0; i < objMats.Length; i++)
                    {
                        for (int j = 0; j < currentMats.Length; j++)
                        {
                            if (objMats[i].name.Contains(currentMats[j].name))
                            {
                                objMats[i] = defaultColors[j];
                            }
                        }
                    }
                    obj.GetComponent<SkinnedMeshRenderer>().materials = objMats;
                }

            }
            else if (currentCostume == null)
            {
                // Going from the defaults to a costume: objects in the new costume's modelsFrom
                // are hidden and those in its modelsTo are shown.
                foreach (string modelFrom in nextCostume.modelsFrom)
                {
                    if (obj.name.Equals(modelFrom))     // Handles modelsFrom
                    {
                        if (obj.GetComponent<MeshRenderer>() != null)
                        {
                            obj.GetComponent<MeshRenderer>().enabled = false;
                        }
                        if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                        {
                            obj.GetComponent<SkinnedMeshRenderer>().enabled = false;
                        }
                        break;
                    }
                }

                // Only the first matching name counts, as in the loop above.
                foreach (string modelTo in nextCostume.modelsTo)
                {
                    if (obj.name.Equals(modelTo))       // Handles modelsTo
                    {
                        if (obj.GetComponent<MeshRenderer>() != null)
                        {
                            obj.GetComponent<MeshRenderer>().enabled = true;
                        }
                        if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                        {
                            obj.GetComponent<SkinnedMeshRenderer>().enabled = true;
                        }
                        break;
                    }
                }

                if (obj.GetComponent<MeshRenderer>() != null)
                {
                    // Here the defaults carry no index in their names, so colour is the only link
                    // between a slot and its default.
                    Material[] objMats = obj.GetComponent<MeshRenderer>().materials;
                    for (int i = 0; i < objMats.Length; i++)
                    {
                        for (int j = 0; j < nextMats.Length; j++)
                        {
                            // The first switch away from the default look matches slots by exact
                            // colour equality against the defaults that have a copy. A material
                            // whose colour equals none of them is left alone, and if two defaults
                            // share a colour the later index wins.
                            if (objMats[i].color.Equals(defaultColors[j].color))
                            {
                                objMats[i] = nextMats[j];
                            }
                        }
                    }
                    // The array is assigned back so the renderer takes up the swapped copies.
                    obj.GetComponent<MeshRenderer>().materials = objMats;
                }

                if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    // Skinned renderers follow the same colour rule as mesh renderers.
                    Material[] objMats = obj.GetComponent<SkinnedMeshRenderer>().materials;
                    for (int i = 0; i < objMats.Length; i++)
                    {
                        for (int j = 0; j < nextMats.Length; j++)
                        {
                            if (objMats[i].color.Equals(defaultColors[j].color))
                            {
                                objMats[i] = nextMats[j];
                            }
                        }
                    }
                    obj.GetComponent<SkinnedMeshRenderer>().materials = objMats;
                }
            }
            else
            {
                // Going from one costume to another: the new costume's switches run first and the
                // outgoing costume's undo runs after them. If one object name appears in both
                // costumes, the outgoing costume's setting is the one left in place.
                foreach (string modelFrom in nextCostume.modelsFrom)
                {
                    if (obj.name.Equals(modelFrom))     // Handles from models for the newly applied costume (nextCostume)
                    {
                        if (obj.GetComponent<MeshRenderer>() != null)
                        {
                            obj.GetComponent<MeshRenderer>().enabled = false;
                        }
                        if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                        {
                            obj.GetComponent<SkinnedMeshRenderer>().enabled = false;
                        }
                        break;
                    }
                }

                foreach (string modelTo in nextCostume.modelsTo)
                {
                    if (obj.name.Equals(modelTo))   // Handles To models for the newly applied costume (nextCostume)
                    {
                        if (obj.GetComponent<MeshRenderer>() != null)
                        {
                            obj.GetComponent<MeshRenderer>().enabled = true;
                        }
                        if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                        {
                            obj.GetComponent<SkinnedMeshRenderer>().enabled = true;
                        }
                        break;
                    }
                }

                // Objects the outgoing costume hid are shown again.
                foreach (string modelFrom in currentCostume.modelsFrom)
                {
                    if (obj.name.Equals(modelFrom))     // Handles from models for costume being replaced (currentCostume)
                    {
                        if (obj.GetComponent<MeshRenderer>() != null)
                        {
                            obj.GetComponent<MeshRenderer>().enabled = true;
                        }
                        if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                        {
                            obj.GetComponent<SkinnedMeshRenderer>().enabled = true;
                        }
                        break;
                    }
                }

                // Objects the outgoing costume showed are hidden again.
                foreach (string modelTo in currentCostume.modelsTo)
                {
                    if (obj.name.Equals(modelTo))   // Handles To models for costume being replaced (currentCostume)
                    {
                        if (obj.GetComponent<MeshRenderer>() != null)
                        {
                            obj.GetComponent<MeshRenderer>().enabled = false;
                        }
                        if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                        {
                            obj.GetComponent<SkinnedMeshRenderer>().enabled = false;
                        }
                        break;
                    }
                }

                if (obj.GetComponent<MeshRenderer>() != null)
                {
                    Material[] objMats = obj.GetComponent<MeshRenderer>().materials;
                    for (int i = 0; i < objMats.Length; i++)
                    {
                        for (int j = 0; j < currentMats.Length; j++)
                        {
                            // Going from one alternate costume to another matches on the name of
                            // the previous copy. currentMats lines up index for index with nextMats
                            // and defaultColors; a slot the new palette does not cover goes back
                            // to its default.
                            if (objMats[i].name.Contains(currentMats[j].name))
                            {
                                // Example: a 13-colour costume replaced by a 10-colour one. Slots
                                // holding copies 0 to 9 take the new copies 0 to 9, and slots
                                // holding copies 10 to 12 go back to defaultColors[10] to
                                // defaultColors[12]. j stays within defaultColors because
                                // currentMats was never longer than it.
                                objMats[i] = j < nextMats.Length ? nextMats[j] : defaultColors[j];
                            }
                        }
                    }
                    obj.GetComponent<MeshRenderer>().materials = objMats;
                }

                if (obj.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    // Same name-based swap for skinned renderers. The loop bound reads the
                    // renderer's materials again, and that array has the same length as objMats.
                    Material[] objMats = obj.GetComponent<SkinnedMeshRenderer>().materials;
                    for (int i = 0; i < obj.GetComponent<SkinnedMeshRenderer>().materials.Length; i++)
                    {
                        for (int j = 0; j < currentMats.Length; j++)
                        {
                            // The text matched is the outgoing copy's name, so the index tag
                            // appended on the earlier call is what identifies the slot.
                            if (objMats[i].name.Contains(currentMats[j].name))
                            {
                                objMats[i] = j < nextMats.Length ? nextMats[j] : defaultColors[j];
                            }
                        }
                    }
                    obj.GetComponent<SkinnedMeshRenderer>().materials = objMats;
                }
            }
            

            // Children are queued after their parent is handled, so objects are processed level by
            // level, each parent before its children.
            foreach (Transform child in obj.transform)
            {
                nextQueue.Enqueue(child.gameObject);
            }
        }
        
        // These two values are saved only after the whole tree has been walked, because every
        // branch above still needs the outgoing costume and its copies. A revert sets both back to
        // null. The outgoing copies are no longer worn, so they are released.
        if (currentMats != null)
        {
            // Unity's Destroy takes effect later in the frame, after the renderers already point
            // at other materials.
            foreach (Material mat in currentMats)
            {
                Destroy(mat);
            }
        }
        currentCostume = nextCostume;
        currentMats = nextMats;
    }

}
