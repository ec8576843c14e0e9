/// <summary>
/// A persisted flag, stored as 1 or 0 through SecurePlayerPrefs.SetInt and written the same way
/// in the cloud save.
/// </summary>
public class PrefBool : Pref
{
	public bool content
	{
		get
		{
			if(!loaded)
			{
				m_content = SecPlayerPrefs.SecurePlayerPrefs.GetInt(key, defaultContent ? 1 : 0) != 0;
				loaded = true;
			}
			return m_content;
		}
	}

	public bool defaultContent;
	private bool m_content;

	public PrefBool(string _key, MergeType _merge, bool _default, bool _preload = false)
	{
		key = _key;
		checkedKey = false;
		loaded = false;
		defaultContent = _default;

		merge = _merge;

		if(_preload)
		{
			bool a = content;
		}
	}

	public override void Save()
	{
		if(deferred)
		{
			deferred = false;
			SecPlayerPrefs.SecurePlayerPrefs.SetInt(key, m_content ? 1 : 0);
		}
	}

	public void SetValue(bool _value, bool _deferred = false)
	{
		if(!loaded)
		{
			bool a = content;
		}

		if(_value != m_content || !checkedKey || !hasKey)
		{
			hasKey = true;
			checkedKey = true;
			m_content = _value;
			deferred = _deferred;
			if(!_deferred)
			{
				SecPlayerPrefs.SecurePlayerPrefs.SetInt(key, m_content ? 1 : 0);
			}
		}
	}

	public override string ToSaveString()
	{
		return key + "\n" + (content ? "1" : "0") + "\n";
	}

	/// <summary>
	/// Greater keeps true if either side has it, Lower keeps false if either side has it.
	/// </summary>
	public override int Merge(int _cursor, string[] _save, bool _override = false)
	{
		int i = 0;
		int.TryParse(_save[_cursor+1], out i);
		bool v = i != 0;

		if(_override || merge == MergeType.Server)
		{
			SetValue(v, true);
		}
		else if(merge == MergeType.Greater)
		{
			SetValue(content || v, true);
		}
		else if(merge == MergeType.Lower)
		{
			SetValue(content && v, true);
		}
		else if(merge == MergeType.Local && !HasKey())
		{
			SetValue(v, true);
		}

		return 2;
	}

	public override void Erase()
	{
		m_content = false;
		base.Erase();
	}
}
