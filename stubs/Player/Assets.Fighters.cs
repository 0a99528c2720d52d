// Stand-in for the fighter prefabs (Resources/Prefabs/Playable) and their projectiles and effects.
using UnityEngine;

namespace Player
{
    static partial class Assets
    {
        static void RegisterFighters()
        {
        }
    }
}
