/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
using UnityEngine;

public class Motion {
	

	
	public Motion()
	{

	}
}
