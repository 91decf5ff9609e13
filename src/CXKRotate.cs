/*
 * Component whose Start, Update and public CXK method all have empty bodies.
 */
using UnityEngine;

public class CXKRotate : MonoBehaviour
{ 
	void Start()
	{

	}
	void Update()
	{

	}
	public void CXK()
	{
	
	}

}
