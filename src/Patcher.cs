/*
 * Holds a data version constant of 1; the Patch method has no body.
 */
using UnityEngine;

public static class Patcher {

	public const int dataVersion = 1;

	public static void Patch(){
	}
}
