/*
 * Keeps single saved values with lazy reads from SecPlayerPrefs.SecurePlayerPrefs and optional
 * deferred writes, and combines each local value with a value read from a cloud save string. Pref
 * holds the shared state: the storage key, the cached key existence, the load and pending-write
 * flags, and the merge rule. PrefInt, PrefLong and PrefFloat load from storage on the first read
 * of content, and their SetValue, Save and Merge keep that cache and storage in step. An
 * Incremental value is stored as a base under "base_" plus the key and a local delta under the key
 * itself, and content reports their sum. Merge reads one key line and one value line of the save
 * string and returns 2 so the caller can move its cursor.
 */
using UnityEngine;

public class Pref {
	/// <summary>
	/// A type applies only the rules its Merge checks. PrefInt handles all six. PrefLong has no
	/// SpecialUnlock branch. PrefFloat handles only Server, Greater, Incremental and Local. For any
	/// other kind the local value stays as it is unless the entry is an override.
	/// </summary>
	public enum MergeType{Greater, Incremental, Local, Lower, SpecialUnlock, Server}

	public string key;
	/// <summary>
	/// Set once HasKey has queried storage or SetValue has written, so from then on hasKey is taken
	/// as known; Erase clears it.
	/// </summary>
	protected bool checkedKey;

	public bool hasKey;
	public bool modified;
	/// <summary>
	/// False until content first reads storage; Erase clears it so the next read loads from storage
	/// again.
	/// </summary>
	protected bool loaded;
	public MergeType merge;
	/// <summary>
	/// True while a value waits for Save to write it; Erase sets it so the next Save writes the
	/// cleared value.
	/// </summary>
	protected bool deferred;

	public Pref(){

	}

	public virtual void Save(){}
	
	/// <summary>
	/// Storage is queried only on the first call; later calls return the cached answer until Erase
	/// or SetValue changes it.
	/// </summary>
	public bool HasKey(){
		if(!checkedKey){
			hasKey = SecPlayerPrefs.SecurePlayerPrefs.HasKey(key);
			checkedKey = true;
		}
		return hasKey;
	}


	public virtual string ToSaveString(){
		return string.Empty;
	}

	/// <summary>
	/// The returned count is the number of save-string lines consumed, the key line and its value
	/// line, and the caller adds it to its cursor.
	/// </summary>
	public virtual int Merge(int _cursor, string[] _save, bool _override = false){
		return 2;
	}

	/// <summary>
	/// The next content read reloads from storage and the next HasKey queries storage again.
	/// </summary>
	public virtual void Erase(){
		checkedKey = false;
		loaded = false;
		modified = false;
		deferred = true;
	}
}

public class PrefInt : Pref{
	/// <summary>
	/// On the first read this loads the stored value, or defaultContent when nothing is stored, and
	/// for Incremental also the stored base, or 0. Incremental reports base plus delta, so base 100
	/// and delta 5 read as 105.
	/// </summary>
	public int content{
		get{
			if(!loaded){
				m_content = SecPlayerPrefs.SecurePlayerPrefs.GetInt(key, defaultContent);
				if(merge == MergeType.Incremental){
					m_base = SecPlayerPrefs.SecurePlayerPrefs.GetInt("base_" + key, 0);
				}
				loaded = true;
			}
		
			return (merge == MergeType.Incremental) ? (m_content + m_base) : m_content;
		}
	}

	public int defaultContent;
	private int m_content;
	/// <summary>
	/// Used only for Incremental: the total agreed at the last merge, while m_content holds the
	/// change made locally since then.
	/// </summary>
	private int m_base;


	public PrefInt(string _key, MergeType _merge, int _default, bool _preload = false){
		key = _key;
		checkedKey = false;
		loaded = false;
		defaultContent = _default;

		merge = _merge;
		
		// The value read is discarded; the read is done only to trigger the load.
		if(_preload){
			int a = content;
		}
	}

	/// <summary>
	/// Only the key's own value is written here; Merge writes an Incremental base itself.
	/// </summary>
	public override void Save(){
		if(deferred){
			deferred = false;
			SecPlayerPrefs.SecurePlayerPrefs.SetInt(key, m_content);
		}
	}

	public void SetValue(int _value, bool _deferred = false){
		if(!loaded){
			int a = content;
		}

		// A write happens when the value changes, and also when the key is not yet known to exist,
		// so setting a value equal to the default still creates the stored key.
		if(_value != ((merge == MergeType.Incremental) ? (m_content + m_base) : m_content) || !checkedKey || !hasKey){
			hasKey = true;
			checkedKey = true;
			// For Incremental the caller passes the total and only the part above the base is
			// stored: with base 100, a value of 110 stores 10.
			m_content = (merge == MergeType.Incremental) ? (_value - m_base) : (_value);
			// An immediate SetValue clears an earlier pending flag, because its value is written
			// at once.
			deferred = _deferred;
			if(!_deferred){
				SecPlayerPrefs.SecurePlayerPrefs.SetInt(key, m_content);
			}
		}

	}

	public override string ToSaveString(){
		return key + "\n" + content.ToString() + "\n";
	}

	public override int Merge(int _cursor, string[] _save, bool _override = false){
		// The value line follows the key line at the cursor. TryParse leaves v at 0 when the text
		// is not a number.
		string val = _save[_cursor+1];
		int v = 0;

		int.TryParse(val, out v);

		// An override entry or a Server pref takes the cloud value outright. For Incremental, that
		// value becomes the new base with a zero delta, and both are written at once.
		if(_override || merge == MergeType.Server){
			if(merge == MergeType.Incremental){
				m_base = v;
				m_content = 0;
				SecPlayerPrefs.SecurePlayerPrefs.SetInt("base_" + key, m_base);
				SecPlayerPrefs.SecurePlayerPrefs.SetInt(key, m_content);
			} else {
				SetValue(v, true);
			}
		} else if(merge == MergeType.Greater){
			SetValue(Mathf.Max(content, v), true);
		} else if(merge == MergeType.Lower){
			SetValue(Mathf.Min(content, v), true);
		} else if(merge == MergeType.SpecialUnlock) {
			// Both negative keeps the lower value (-3 and -5 give -5), and both positive keeps the
			// higher. A positive value wins over a negative one. If either value is 0 nothing
			// changes. Results are written immediately, not deferred.
			if(content < 0 && v < 0){
				SetValue((content < v) ? (content) : (v), false);
			} else if(content > 0 && v > 0){
				SetValue((content > v) ? (content) : (v), false);
			} else if(content > 0 && v < 0){
				SetValue(content, false);
			} else if(content < 0 && v > 0){
				SetValue(v, false);
			}
		} else if(merge == MergeType.Incremental){

			if(!loaded){
				int a = content;
			}


			// If the local save count is ahead, the cloud value is ignored and the local delta is
			// folded into the base. Otherwise the base becomes the cloud total plus the local
			// delta. With base 100, delta 5 and cloud 120, a local count of 3 against a server
			// count of 4 gives base 125; with counts of 5 and 4 it gives base 105. Either way the
			// delta becomes 0.
			if(SaveCentral.saveCount.content > SaveCentral.saveCountServer.content){
				//valor + sumatorio anterior goes to base
				m_base = m_base + m_content;
			} else if(SaveCentral.saveCount.content <= SaveCentral.saveCountServer.content){
				//valor en cloud goes to base 
				m_base = v + m_content;
			}

			// Clamps a negative base to 0 before both values are written.
			if(m_base < 0){
				m_base = 0;
			}
			m_content = 0;

			SecPlayerPrefs.SecurePlayerPrefs.SetInt("base_" + key, m_base);
			SecPlayerPrefs.SecurePlayerPrefs.SetInt(key, m_content);
		} else if(merge == MergeType.Local && !HasKey()){
			SetValue(v, true);
		}

		return 2;
	}

	/// <summary>
	/// Clearing the fields first means the deferred write set by base.Erase stores 0.
	/// </summary>
	public override void Erase(){
		if(merge == MergeType.Incremental){
			m_base = 0;
		}
		m_content = 0;
		base.Erase();
	}
}

public class PrefLong : Pref{
	/// <summary>
	/// Uses the same lazy load and Incremental sum as PrefInt.content, with long storage.
	/// </summary>
	public long content{
		get{
			if(!loaded){
				m_content = SecPlayerPrefs.SecurePlayerPrefs.GetLong(key, defaultContent);
				if(merge == MergeType.Incremental){
					m_base = SecPlayerPrefs.SecurePlayerPrefs.GetLong("base_" + key, 0);
				}
				loaded = true;
			}
			
			return (merge == MergeType.Incremental) ? (m_content + m_base) : m_content;
		}
	}
	
	public long defaultContent;
	private long m_content;
	private long m_base;
	
	
	public PrefLong(string _key, MergeType _merge, long _default, bool _preload = false){
		key = _key;
		checkedKey = false;
		loaded = false;
		defaultContent = _default;
		
		merge = _merge;
		
		if(_preload){
			long a = content;
		}
	}
	
	public override void Save(){
		if(deferred){
			deferred = false;
			SecPlayerPrefs.SecurePlayerPrefs.SetLong(key, m_content);
		}
	}
	
	public void SetValue(long _value, bool _deferred = false){
		if(!loaded){
			long a = content;
		}
		
		if(_value != ((merge == MergeType.Incremental) ? (m_content + m_base) : m_content) || !checkedKey || !hasKey){
			hasKey = true;
			checkedKey = true;
			m_content = (merge == MergeType.Incremental) ? (_value - m_base) : (_value);
			deferred = _deferred;
			if(!_deferred){
				SecPlayerPrefs.SecurePlayerPrefs.SetLong(key, m_content);
			}
		}
		
	}
	
	public override string ToSaveString(){
		return key + "\n" + content.ToString() + "\n";
	}
	
	public override int Merge(int _cursor, string[] _save, bool _override = false){
		string val = _save[_cursor+1];

		// Unlike PrefInt, text that is not a number or is outside the long range throws here
		// instead of becoming 0.
		long v = System.Convert.ToInt64(val);


		if(_override || merge == MergeType.Server){
			if(merge == MergeType.Incremental){
				m_base = v;
				m_content = 0;
				SecPlayerPrefs.SecurePlayerPrefs.SetLong("base_" + key, m_base);
				SecPlayerPrefs.SecurePlayerPrefs.SetLong(key, m_content);
			} else {
				SetValue(v, true);
			}
		} else if(merge == MergeType.Greater){
			// Greater keeps the larger of the local and cloud values, written deferred.
			long contentLong = (content < v) ? (v) : (content);
			SetValue(contentLong, true);
		} else if(merge == MergeType.Lower){
			long contentLong = (content > v) ? (v) : (content);
			SetValue(contentLong, true);
		} else if(merge == MergeType.Incremental){
			
			if(!loaded){
				long a = content;
			}
			
			
			if(SaveCentral.saveCount.content > SaveCentral.saveCountServer.content){
				//valor + sumatorio anterior goes to base
				m_base = m_base + m_content;
			} else if(SaveCentral.saveCount.content <= SaveCentral.saveCountServer.content){
				//valor en cloud goes to base 
				m_base = v + m_content;
			}
			m_content = 0;
			
			// The base is clamped after the delta has been zeroed; the stored total cannot go
			// below 0.
			if(m_base < 0){
				m_base = 0;
			}
			
			SecPlayerPrefs.SecurePlayerPrefs.SetLong("base_" + key, m_base);
			SecPlayerPrefs.SecurePlayerPrefs.SetLong(key, m_content);
		} else if(merge == MergeType.Local && !HasKey()){
			SetValue(v, true);
		}
		
		return 2;
	}
	
	public override void Erase(){
		if(merge == MergeType.Incremental){
			m_base = 0;
		}
		m_content = 0;
		base.Erase();
	}
}


public class PrefFloat : Pref{
	public float content{
		get{
			if(!loaded){
				m_content = SecPlayerPrefs.SecurePlayerPrefs.GetFloat(key, defaultContent);
				if(merge == MergeType.Incremental){
					m_base = SecPlayerPrefs.SecurePlayerPrefs.GetFloat("base_" + key, 0);
				}
				loaded = true;
			}
			
			return (merge == MergeType.Incremental) ? (m_content + m_base) : m_content;
		}
	}
	
	public float defaultContent;
	private float m_content;
	private float m_base;
	
	
	public PrefFloat(string _key, MergeType _merge, float _default, bool _preload = false){
		key = _key;
		checkedKey = false;
		loaded = false;
		defaultContent = _default;
		
		merge = _merge;
		
		if(_preload){
			float a = content;
		}
	}
	
	public override void Save(){
		if(deferred){
			deferred = false;
			SecPlayerPrefs.SecurePlayerPrefs.SetFloat(key, m_content);
		}
	}
	
	public void SetValue(float _value, bool _deferred = false){
		if(!loaded){
			float a = content;
		}
		
		if(_value != ((merge == MergeType.Incremental) ? (m_content + m_base) : m_content) || !checkedKey || !hasKey){
			hasKey = true;
			checkedKey = true;
			m_content = (merge == MergeType.Incremental) ? (_value - m_base) : (_value);
			deferred = _deferred;
			if(!_deferred){
				SecPlayerPrefs.SecurePlayerPrefs.SetFloat(key, m_content);
			}
		}
		
	}
	
	public override string ToSaveString(){
		// Written with five decimals in the current culture; Merge below accepts either a comma
		// or a dot as the decimal separator.
		return key + "\n" + content.ToString("0.00000") + "\n";
	}
	
	public override int Merge(int _cursor, string[] _save, bool _override = false){
		string val = _save[_cursor+1];
		// Commas are turned into dots and the text is parsed in the invariant culture, so "1,5"
		// and "1.5" both give 1.5. Text that is not a number throws.
		float v = float.Parse(val.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
		
		if(_override || merge == MergeType.Server){
			if(merge == MergeType.Incremental){
				m_base = v;
				m_content = 0;
				SecPlayerPrefs.SecurePlayerPrefs.SetFloat("base_" + key, m_base);
				SecPlayerPrefs.SecurePlayerPrefs.SetFloat(key, m_content);
			} else {
				SetValue(v, true);
			}
		} else if(merge == MergeType.Greater){
			// Only Greater is handled here; a Lower or SpecialUnlock float keeps its local value.
			SetValue(Mathf.Max(content, v), true);
		} else if(merge == MergeType.Incremental){
			
			if(!loaded){
				float a = content;
			}
			
			
			// The same count comparison as in PrefInt applies, but no clamp follows, so a float
			// base can stay negative.
			if(SaveCentral.saveCount.content > SaveCentral.saveCountServer.content){
				//valor + sumatorio anterior goes to base
				m_base = m_base + m_content;
			} else if(SaveCentral.saveCount.content <= SaveCentral.saveCountServer.content){
				//valor en cloud goes to base 
				m_base = v + m_content;
			}
			m_content = 0;
			
			
			SecPlayerPrefs.SecurePlayerPrefs.SetFloat("base_" + key, m_base);
			SecPlayerPrefs.SecurePlayerPrefs.SetFloat(key, m_content);
		} else if(merge == MergeType.Local && !HasKey()){
			SetValue(v, true);
		}
		
		return 2;
	}
	
	public override void Erase(){
		if(merge == MergeType.Incremental){
			m_base = 0;
		}
		m_content = 0;
		base.Erase();
	}
}
