/// <summary>
/// A fixed number of slots under one key. Each slot is stored on its own as key + "#" + index
/// ("#" is in no registered key, so "m#1" can never meet another pref), and loads on its own. The
/// cloud save holds all slots on one line, each slot's value as it writes it, comma separated.
/// </summary>
public class PrefArray<T> : Pref where T : Pref
{
	public T[] prefs;

	public override void Save()
	{
		for(int i = 0; i < prefs.Length; i++)
		{
			prefs[i].Save();
		}
	}

	public override string ToSaveString()
	{
		string[] values = new string[prefs.Length];
		for(int i = 0; i < prefs.Length; i++)
		{
			values[i] = prefs[i].ToSaveString().Split('\n')[1];
		}
		return key + "\n" + string.Join(",", values) + "\n";
	}

	/// <summary>
	/// Each slot merges by the array's MergeType; slots missing on either side are left alone.
	/// </summary>
	public override int Merge(int _cursor, string[] _save, bool _override = false)
	{
		string[] values = _save[_cursor+1].TrimEnd().Split(',');
		for(int i = 0; i < prefs.Length && i < values.Length; i++)
		{
			prefs[i].Merge(0, new string[]{prefs[i].key, values[i]}, _override);
		}
		return 2;
	}

	public override void Erase()
	{
		for(int i = 0; i < prefs.Length; i++)
		{
			prefs[i].Erase();
		}
		base.Erase();
	}
}
