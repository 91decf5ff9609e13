/*
 * Turns this object every frame so its forward axis faces the target's transform.
 */
using UnityEngine;

public class LookRotate : MonoBehaviour
{
	public GameObject target;
	
	void Start()
	{

	}
	void Update()
	{
		transform.LookAt(target.transform);
	}
}
