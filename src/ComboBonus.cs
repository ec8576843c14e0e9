using UnityEngine;
using UnityEngine.UI;

// Floating combo-points label: like MiniCombo it drifts down at a quarter of the run speed and
// fades out over its last quarter second, then goes back to the pool.
public class ComboBonus : Entity
{
	const float timeFadeMax = 1f;

	public string text = string.Empty;
	public string prefix = string.Empty;

	float timeFade = timeFadeMax;
	Text label;

	public override void OnEnable ()
	{
		base.OnEnable ();
		timeFade = timeFadeMax;
	}

	public override Vector3 MoveUpdate (float _delta, Vector3 _base)
	{
		if(label == null)
		{
			label = transform.Find("text").GetComponent<Text>();
		}
		label.text = prefix + text;

		timeFade -= Time.deltaTime;
		Color nColor = label.color;
		nColor.a = Mathf.Clamp01((timeFade / timeFadeMax) / 0.25f);
		label.color = nColor;

		if(timeFade <= 0)
		{
			PoolMaster.Despawn(gameObject);
		}

		return transform.position + Vector3.up * -1 * (Control.speed * 0.25f) * _delta;
	}
}
