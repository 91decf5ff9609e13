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
        // Track pieces (libraries): the code reads each one's PrefabLib and lays it by its children's z.
        for (int n = 0; n < 40; n++)
            Add("CreatPrefab/Library/NewLibrary/" + n, () =>
            {
                GameObject lib = new GameObject("Library");
                lib.AddComponent<PrefabLib>();
                new GameObject("Front").transform.SetParent(lib.transform, false);
                GameObject back = new GameObject("Back");
                back.transform.SetParent(lib.transform, false);
                back.transform.localPosition = new Vector3(0, 0, 20);
                return lib;
            });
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
