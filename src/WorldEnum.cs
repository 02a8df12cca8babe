/*
 * Names three worlds; their values run 0 to 2 in declaration order.
 */
using UnityEngine;

public enum WorldEnum
{
	WORLD1,
	WORLD2,
	WORLD3
}
