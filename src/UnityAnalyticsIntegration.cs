/*
 * Component whose Start is empty, so it does nothing at run time.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsIntegration : MonoBehaviour {


	void Start() {
	}


}
