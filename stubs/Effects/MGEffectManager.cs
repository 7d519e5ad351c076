// Stand-in for the effect renderer: there is nothing to draw here, so Init only reports ready.
using UnityEngine;

namespace TordeFen
{
    public static class MGEffectManager
    {
        public static void Init()
        {
            Debug.Log("[Effects] ready");
        }
    }
}
