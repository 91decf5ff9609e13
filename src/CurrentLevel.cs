/*
 * Holds one LevelModle behind a static instance set in Awake.
 */
using UnityEngine;

public class CurrentLevel : MonoBehaviour
{
	public static CurrentLevel _instance;

	public LevelModle level;

	private void Awake()
	{
		_instance = this;
	}
}
