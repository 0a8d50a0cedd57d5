/*
 * A non-generic comparer that orders Transforms by name using string CompareTo.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameObjectNameComparer : IComparer
{
	int IComparer.Compare(object a, object b)
	{
		return ((Transform)a).name.CompareTo(((Transform)b).name);
	}
}
