/*
 * Loads the base rune schemas into Texturizer's runeSchemas field.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public partial class Texturizer : MonoBehaviour
{
	#region Initializer
	void InitializeRuneColors()
	{
		// Assignment replaces any earlier schemas rather than merging with them.
		runeSchemas = GetBaseRuneSchemas();
	}
	#endregion
}
