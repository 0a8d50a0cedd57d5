/*
 * Holds no state and offers nothing beyond a public parameterless constructor.
 */
using UnityEngine;

public class ParserUtil{

	public ParserUtil ()
	{
	}
}
