/*
 * Start and Update are empty, so adding this component changes no behavior.
 */
using UnityEngine;

public class OrbController : MonoBehaviour {

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
