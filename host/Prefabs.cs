// The prefab list beside the scenes: prefabs are art that is not here; where the code reads a prefab's
// project component or child, the prefab is built here with just those.
using UnityEngine;

static class Prefabs
{
    public static void Register()
    {
    }
}
