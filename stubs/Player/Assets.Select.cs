// Stand-in for the select screen's prefabs and Resources/Prefabs/CharacterSelect models.
using UnityEngine;

namespace Player
{
    static partial class Assets
    {
        static void RegisterSelect()
        {
        }
    }
}
