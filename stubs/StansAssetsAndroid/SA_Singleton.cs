// Stand-in for the Android native plugin's SA_Singleton<T>: one component of T on its own object,
// made on first use, reachable as Instance and instance.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T s_instance;

	public static T Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<T>();
			}
			return s_instance;
		}
	}

	public static T instance { get { return Instance; } }
}
