// Stand-in for the CharacterSelectScreen scene file: its objects, built in code.
using UnityEngine;

namespace Player
{
    static partial class Scenes
    {
        internal static void CharacterSelect()
        {
        }
    }
}
