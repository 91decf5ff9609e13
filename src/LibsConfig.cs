/*
 * Asset holding an array of prefabs, creatable from the Assets menu.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu]
public class LibsConfig : SerializedScriptableObject
{
    public GameObject[] LowPrefabs;
}
