/*
 * Declares one method, Attract, that receives a ninja position vector.
 */
using UnityEngine;

public interface IAttract
{
	void Attract(Vector3 ninjaPosition);
}
