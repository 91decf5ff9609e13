// The prefab list beside the scenes: prefabs are art that is not here; where the code reads a prefab's
// project component or child, the prefab is built here with just those.
using UnityEngine;

static class Prefabs
{
    static void Add(string path, System.Func<GameObject> build)
    {
        Resources.Prefabs[path] = build;
    }

    public static void Register()
    {
        // Ground pieces: the track lays them end to end by their mesh length.
        foreach (SceneEnvironment env in GameDefaultDataManager.Instance.SceneEnvData)
            Add("Prefabs/AllPLayerPrefabs/AllGround/Scenario_" + env.ID, () =>
            {
                GameObject ground = new GameObject("Scenario");
                ground.AddComponent<MeshRenderer>();
                return ground;
            });
    }
}
