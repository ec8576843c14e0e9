/// <summary>
/// A fixed number of PrefBool slots under one key (see PrefArray).
/// </summary>
public class PrefBoolArray : PrefArray<PrefBool>
{
	public PrefBoolArray(string _key, MergeType _merge, bool _default, int _count, bool _preload = false)
	{
		key = _key;
		merge = _merge;

		prefs = new PrefBool[_count];
		for(int i = 0; i < _count; i++)
		{
			prefs[i] = new PrefBool(_key + "#" + i, _merge, _default, _preload);
		}
	}
}
