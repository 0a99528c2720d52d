// Stand-in for the ZebuguDiningRoom scene file: its objects, built in code.
using UnityEngine;

namespace Player
{
    static partial class Scenes
    {
        internal static void Battle()
        {
        }
    }
}
