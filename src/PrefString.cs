/// <summary>
/// A persisted text value. The cloud save is line based, so the text must hold no line break.
/// </summary>
public class PrefString : Pref
{
	public string content
	{
		get
		{
			if(!loaded)
			{
				m_content = SecPlayerPrefs.SecurePlayerPrefs.GetString(key, defaultContent);
				loaded = true;
			}
			return m_content;
		}
	}

	public string defaultContent;
	private string m_content;

	public PrefString(string _key, MergeType _merge, string _default, bool _preload = false)
	{
		key = _key;
		checkedKey = false;
		loaded = false;
		defaultContent = _default;

		merge = _merge;

		if(_preload)
		{
			string a = content;
		}
	}

	public override void Save()
	{
		if(deferred)
		{
			deferred = false;
			SecPlayerPrefs.SecurePlayerPrefs.SetString(key, m_content);
		}
	}

	public void SetValue(string _value, bool _deferred = false)
	{
		if(!loaded)
		{
			string a = content;
		}

		if(_value != m_content || !checkedKey || !hasKey)
		{
			hasKey = true;
			checkedKey = true;
			m_content = _value;
			deferred = _deferred;
			if(!_deferred)
			{
				SecPlayerPrefs.SecurePlayerPrefs.SetString(key, m_content);
			}
		}
	}

	public override string ToSaveString()
	{
		return key + "\n" + content + "\n";
	}

	/// <summary>
	/// Text has no order, so only the override, Server and Local rules apply.
	/// </summary>
	public override int Merge(int _cursor, string[] _save, bool _override = false)
	{
		string v = _save[_cursor+1];

		if(_override || merge == MergeType.Server)
		{
			SetValue(v, true);
		}
		else if(merge == MergeType.Local && !HasKey())
		{
			SetValue(v, true);
		}

		return 2;
	}

	public override void Erase()
	{
		m_content = string.Empty;
		base.Erase();
	}
}
