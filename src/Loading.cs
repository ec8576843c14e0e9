/*
 * Spins the assigned graphic clockwise at 500 degrees per second.
 */
using UnityEngine;

public class Loading : Section
{
	public Transform graphic;

	void Update()
	{
		graphic.Rotate(0, 0, -500 * Time.smoothDeltaTime);
	}
}
