/// <summary>
/// A fixed number of PrefInt slots under one key (see PrefArray).
/// </summary>
public class PrefIntArray : PrefArray<PrefInt>
{
	public PrefIntArray(string _key, MergeType _merge, int _default, int _count, bool _preload = false)
	{
		key = _key;
		merge = _merge;

		prefs = new PrefInt[_count];
		for(int i = 0; i < _count; i++)
		{
			prefs[i] = new PrefInt(_key + "#" + i, _merge, _default, _preload);
		}
	}
}
