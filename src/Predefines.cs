/*
 * Holds two object arrays set in the inspector; Start does nothing with them.
 */
using UnityEngine;

public class Predefines : MonoBehaviour 
{
	public GameObject[] objects;
	public GameObject[] objects2;
	
	void Start () 
	{
	
	}
}
