/*
 * Makes an object bob along an animation curve for two seconds after it is enabled. While the
 * results screen shows missions, it plays the curve backwards at double speed.
 */
using UnityEngine;

public class PescaFX : MonoBehaviour 
{
	private const float maxt = 2f;
	public AnimationCurve curve;
	
	private float t;
	private float pos, posx;
	
	void OnEnable()
	{
		// The enable-time position is the rest point that offsets are added to and that OnDisable
		// restores.
		pos = transform.position.y;
		posx = transform.position.x;
		
		t = maxt;
	}
	
	void OnDisable()
	{
		transform.position = 
			new Vector3(posx, pos, transform.position.z);
	}
	
	void Update()
	{
		bool showmissions = true;
		if (StoreGeneral.instance.m_results != null)
			if (StoreGeneral.instance.results_C.isActiveAndEnabled)
			{
				showmissions = !StoreGeneral.instance.results_C.showMissions;
			}
		
		// t counts down from 2, so the curve is read from 0 up to 2 seconds.
		if (t > 0 && showmissions)
		{
			float offset = curve.Evaluate(maxt - t);
			
			t -= Time.deltaTime;
			
			transform.position = 
				new Vector3(posx, pos + offset, transform.position.z);
		}
		else if (!showmissions)
		{
			float offset = curve.Evaluate(maxt - t);
			
			// Rewinding is clamped to [0, 2], so the object settles at the curve's value at time
			// 0.
			t = Mathf.Clamp(t + Time.deltaTime * 2f, 0, maxt);
			
			transform.position = 
				new Vector3(posx, pos + offset, transform.position.z);
		}
	}
}
