using System.Collections.Generic;

/// <summary>
/// A growable list of distinct ints, appended to in order. The count is stored under the key
/// itself and entry i as key + "#" + i ("#" is in no registered key, so "colorannounce#2" never
/// meets "colorannounce2"). Add, Remove and Clear stay in memory until Save.
/// </summary>
public class PrefIntIncrementalUniqueList : Pref
{
	public List<PrefInt> prefs
	{
		get
		{
			if(!loaded)
			{
				m_prefs = new List<PrefInt>();
				int count = SecPlayerPrefs.SecurePlayerPrefs.GetInt(key, 0);
				for(int i = 0; i < count; i++)
				{
					m_prefs.Add(new PrefInt(key + "#" + i, MergeType.Local, 0, true));
				}
				loaded = true;
			}
			return m_prefs;
		}
	}

	private List<PrefInt> m_prefs;

	public PrefIntIncrementalUniqueList(string _key, MergeType _merge, bool _preload = false)
	{
		key = _key;
		checkedKey = false;
		loaded = false;

		merge = _merge;

		if(_preload)
		{
			List<PrefInt> a = prefs;
		}
	}

	public bool Contains(int _value)
	{
		for(int i = 0; i < prefs.Count; i++)
		{
			if(prefs[i].content == _value)
			{
				return true;
			}
		}
		return false;
	}

	public void Add(int _value)
	{
		if(!Contains(_value))
		{
			prefs.Add(Entry(prefs.Count, _value));
			deferred = true;
		}
	}

	public void Remove(int _value)
	{
		for(int i = prefs.Count - 1; i >= 0; i--)
		{
			if(prefs[i].content == _value)
			{
				prefs.RemoveAt(i);
				deferred = true;
			}
		}
	}

	public void Clear()
	{
		prefs.Clear();
		deferred = true;
	}

	/// <summary>
	/// Entries that moved down after a Remove are stored again under the key of their new index.
	/// </summary>
	public override void Save()
	{
		if(deferred)
		{
			deferred = false;
			hasKey = true;
			checkedKey = true;
			SecPlayerPrefs.SecurePlayerPrefs.SetInt(key, prefs.Count);
			for(int i = 0; i < prefs.Count; i++)
			{
				if(prefs[i].key != key + "#" + i)
				{
					prefs[i] = Entry(i, prefs[i].content);
				}
				prefs[i].Save();
			}
		}
	}

	public override string ToSaveString()
	{
		string[] values = new string[prefs.Count];
		for(int i = 0; i < prefs.Count; i++)
		{
			values[i] = prefs[i].content.ToString();
		}
		return key + "\n" + string.Join(",", values) + "\n";
	}

	/// <summary>
	/// A list has no order to compare, so the cloud list replaces the local one only on override,
	/// Server, or Local with nothing stored here.
	/// </summary>
	public override int Merge(int _cursor, string[] _save, bool _override = false)
	{
		if(_override || merge == MergeType.Server || (merge == MergeType.Local && !HasKey()))
		{
			Clear();
			string[] values = _save[_cursor+1].TrimEnd().Split(',');
			for(int i = 0; i < values.Length; i++)
			{
				int v = 0;
				if(int.TryParse(values[i], out v))
				{
					Add(v);
				}
			}
		}
		return 2;
	}

	public override void Erase()
	{
		m_prefs = null;
		base.Erase();
	}

	/// <summary>
	/// The value is set deferred, so a stale value left under that key is replaced on Save.
	/// </summary>
	private PrefInt Entry(int _index, int _value)
	{
		PrefInt p = new PrefInt(key + "#" + _index, MergeType.Local, _value);
		p.SetValue(_value, true);
		return p;
	}
}
