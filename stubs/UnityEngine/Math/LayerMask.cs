// Stand-in for UnityEngine.LayerMask (Unity engine): layer names to numbers and bit masks.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers, then the project's own layer names at fixed slots
        // (the project's settings are not here; 22 and 24 are set by number in the code).
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "cubes", 8 }, { "BoomResidual", 9 }, { "MoneyLib", 10 }, { "EndCube", 11 },
            { "PLaneBoss", 12 }, { "Boss", 13 }, { "FuDai", 14 }, { "Boom", 15 }, { "hammer", 16 },
        };

        // Layer number for a name, -1 when unknown.
        public static int NameToLayer(string layerName) =>
            layerName != null && layers.TryGetValue(layerName, out int l) ? l : -1;

        public static int GetMask(params string[] layerNames)
        {
            if (layerNames == null) return 0;
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l != -1) mask |= 1 << l;
            }
            return mask;
        }
    }
}
