// Stand-in for the PoolMaster object pool: named pools of prefabs loaded from Resources/<pool>/<name>,
// reusing despawned instances and instantiating new ones under the pool object.
using System.Collections.Generic;
using UnityEngine;

public class PoolMaster
{
	internal static readonly Dictionary<string, hamsterbyte.PoolMaster.ObjectPool> pools = new Dictionary<string, hamsterbyte.PoolMaster.ObjectPool>();

	public static void Spawn(string _pool, string _name, Vector3 _position)
	{
		SpawnReference(_pool, _name, _position);
	}

	public static void Spawn(string _pool, string _name, Vector3 _position, Quaternion _rotation)
	{
		SpawnReference(_pool, _name, _position, _rotation);
	}

	public static GameObject SpawnReference(string _pool, string _name, Vector3 _position)
	{
		return Take(_pool, _name, _position, null);
	}

	public static GameObject SpawnReference(string _pool, string _name, Vector3 _position, Quaternion _rotation)
	{
		return Take(_pool, _name, _position, _rotation);
	}

	public static void Despawn(GameObject _obj)
	{
		foreach (hamsterbyte.PoolMaster.ObjectPool pool in pools.Values)
			if (pool.Give(_obj))
				return;
		_obj.SetActive(false);
	}

	static GameObject Take(string _pool, string _name, Vector3 _position, Quaternion? _rotation)
	{
		hamsterbyte.PoolMaster.ObjectPool pool;
		if (!pools.TryGetValue(_pool, out pool) || !pool)
		{
			Debug.LogError("PoolMaster: no pool " + _pool);
			return null;
		}
		return pool.Take(_name, _position, _rotation);
	}
}

namespace hamsterbyte.PoolMaster
{
	public class ObjectPool : MonoBehaviour
	{
		public string poolName = "Entities";

		public static float loadProgress { get; private set; }

		readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		readonly Dictionary<string, Stack<GameObject>> free = new Dictionary<string, Stack<GameObject>>();
		readonly Dictionary<GameObject, string> names = new Dictionary<GameObject, string>();
		readonly HashSet<GameObject> idle = new HashSet<GameObject>();

		public void DoAwake()
		{
			global::PoolMaster.pools[poolName] = this;
			loadProgress = 1f;
		}

		internal GameObject Take(string _name, Vector3 _position, Quaternion? _rotation)
		{
			GameObject prefab;
			if (!prefabs.TryGetValue(_name, out prefab))
			{
				prefab = Resources.Load(poolName + "/" + _name) as GameObject;
				if (prefab == null)
				{
					Debug.LogError("PoolMaster: no prefab " + _name + " in pool " + poolName);
					return null;
				}
				prefabs[_name] = prefab;
			}
			Stack<GameObject> stack;
			GameObject go = null;
			if (free.TryGetValue(_name, out stack))
				while (stack.Count > 0 && go == null)
				{
					go = stack.Pop();
					idle.Remove(go);
				}
			Quaternion rotation = _rotation ?? prefab.transform.rotation;
			if (go == null)
			{
				go = (GameObject)Instantiate(prefab, _position, rotation);
				go.name = _name;
				go.transform.SetParent(transform);
				names[go] = _name;
			}
			go.transform.position = _position;
			go.transform.rotation = rotation;
			go.SetActive(true);
			return go;
		}

		internal bool Give(GameObject _obj)
		{
			string name;
			if (!names.TryGetValue(_obj, out name))
				return false;
			if (idle.Add(_obj))
			{
				_obj.SetActive(false);
				if (_obj.transform.parent != transform)
					_obj.transform.SetParent(transform);
				if (!free.ContainsKey(name))
					free[name] = new Stack<GameObject>();
				free[name].Push(_obj);
			}
			return true;
		}
	}
}
