/*
 * Jitters the local position while the shake timer runs, and returns it to zero once both shake
 * and continuousShake are spent. Does nothing while paused.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
	public static Shake instance;
	private float shake = 0f;
	private float continuousShake = 0f;
	private float shakeAmount = 0.5f;
	private float decreaseFactor = 1f;

	void Start () {
		instance = this;
	}
	
	/// <summary>
	/// Keeps the larger request, so a weaker call never shortens a stronger shake.
	/// </summary>
	public void DoShake (float _amount) {
		if (shake < _amount)
			shake = _amount;
	}

	void Update()
	{
		if (Control.instance.paused)
			return;

		if (continuousShake>0) {
			transform.localPosition = Random.insideUnitSphere * continuousShake;
		}

		if (shake > 0)
		{
			// The radius is always 0.5 × 0.1 = 0.05, so the amount only sets the duration in
			// seconds.
			transform.localPosition = Random.insideUnitSphere * shakeAmount * Mathf.Clamp01((0.1f));
			shake -= Time.deltaTime * decreaseFactor;
		}
		else if (continuousShake<=0) {
			shake = 0f;
			transform.localPosition = Vector3.zero;
		}
	}
}
