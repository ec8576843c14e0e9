/*
 * Shows a signed number as digit sprites that drift downward and fade out. After each enable, the
 * first MoveUpdate calls Create. Create grows or hides the digit children to match text, takes
 * sprites from the set picked by set, and lays the digits out centred after the sign child "p".
 * Each later MoveUpdate returns a position lowered at a quarter of Control.speed and fades every
 * sprite during the last quarter second of a one-second life. When that life ends, it despawns the
 * object through PoolMaster.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniCombo : Entity 
{
	const float timeFadeMax = 1f;
	public Sprite[] sprites1;
	public Sprite[] sprites2;
	public Sprite[] sprites3;
	public int set;

	bool setup;

	float timeFade = timeFadeMax;
	List<Transform> cifras;

	string m_text = string.Empty;
	string m_prefix = string.Empty;
	Color m_color = Color.red;
	Color m_color2 = Color.red;
	string p_text = string.Empty;
	string p_prefix = string.Empty;
	Color p_color = Color.red;
	Color p_color2 = Color.red;

	/// <summary>
	/// Each setter copies the old value into its p_ field before storing the new one.
	/// </summary>
	public string text
	{
		set
		{
			p_text = m_text;
			m_text = value;
		}
		get
		{
			return m_text;
		}
	}

	public string prefix
	{
		set
		{
			p_prefix = m_prefix;
			m_prefix = value;
		}
		get
		{
			return m_prefix;
		}
	}

	public Color color
	{
		set
		{
			p_color = m_color;
			m_color = value;
		}
		get
		{
			return m_color;
		}
	}

	public Color color2
	{
		set
		{
			p_color2 = m_color2;
			m_color2 = value;
		}
		get
		{
			return m_color2;
		}
	}

	/// <summary>
	/// Restarts the one-second lifetime and clears setup, so the next MoveUpdate rebuilds the
	/// layout for the current text.
	/// </summary>
	public override void OnEnable ()
	{
		base.OnEnable ();
		timeFade = timeFadeMax;
		setup = text == p_text && prefix == p_prefix && color == p_color && color2 == p_color2;
		setup = false;
	}

	void Create()
	{
		if(cifras == null)
		{
			cifras = new List<Transform>();
			cifras.Add(transform.Find("0"));
			cifras.Add(transform.Find("1"));
		}

		// Extra digits are clones of child "1", named after their index in cifras.
		if(text.Length > cifras.Count)
		{
			int newNeed = text.Length - cifras.Count;
			Transform ogN = transform.Find("1");
			for (int i = 0; i < newNeed; i++)
			{
				GameObject clone = Instantiate(ogN.gameObject);
				Transform onClone = clone.GetComponent<Transform>();
				onClone.SetParent(ogN.parent);
				onClone.name = (cifras.Count).ToString();
				onClone.SetSiblingIndex(cifras.Count + 1);
				
				onClone.localScale = ogN.localScale;
				onClone.position = ogN.position;
				
				cifras.Add(onClone);
			}
		}
		
		// Surplus digits are only hidden, never destroyed; the layout loop below reactivates the
		// ones it needs.
		if(text.Length < cifras.Count)
		{
			int excess = cifras.Count - text.Length;
			for (int i = 0; i < excess; i++)
			{
				Transform clone = cifras[(cifras.Count - 1 - i)];
				clone.gameObject.SetActive(false);
			}
		}
		
		float spacing = 0.362f;
		float height1 = -0.055f;
		float height2 = 0.075f;
		// The width of sprites1[5] is the reference: each digit's gap is 0.362 scaled by that
		// digit's width over this width.
		int barScale = sprites1[5].texture.width;
		Sprite[] board = new Sprite[0];
		switch (set)
		{
		case 1: board = sprites1; break;
		case 2: board = sprites2; break;
		case 3: board = sprites3; break;
		}
		// The sign gets startOrder and the digits take the orders above it, starting at either 0
		// or 8 at random.
		int startOrder = Random.value < 0.5f ? 0 : 8;
		for (int i = 0; i < text.Length; i++)
		{
			// text must hold only decimal digits; each one picks sprite 0 to 9 of the board, while
			// sprites 10 and 11 are the sign.
			Sprite cSprite = board[int.Parse(text[i].ToString())];
			float space = spacing * ((float)cSprite.texture.width / (float)barScale);
			Transform clone = cifras[i];
			clone.gameObject.SetActive(true);
			// Centres prefix and digits as one row. For example, with text "25" and prefix "+",
			// the slots sit at -1, 0 and 1 times space, so the digits land at 0 and space and the
			// sign takes the first slot.
			float preSpace = (float)(text.Length + prefix.Length - 1) * -0.5f * space + (float)(i + prefix.Length) * space;
			float height = i % 2 == 0 ? height2 : height1;
			clone.localPosition = new Vector3(preSpace, height, clone.localPosition.z);
			clone.GetComponent<SpriteRenderer>().sprite = board[int.Parse(text[i].ToString())];
			clone.GetComponent<SpriteRenderer>().sortingOrder = startOrder + 1 + i;
		}
		
		Transform signal = transform.Find("p");
		float preSpaceSig = (float)(text.Length + prefix.Length - 1) * -0.5f * spacing + 0f * spacing;
		float heightSig = height1;
		signal.localPosition = new Vector3(preSpaceSig, heightSig, signal.localPosition.z);
		signal.GetComponent<SpriteRenderer>().sprite = board[prefix == "+" ? 10 : 11];
		signal.GetComponent<SpriteRenderer>().sortingOrder = startOrder;
	}

	public override Vector3 MoveUpdate (float _delta, Vector3 _base)
	{
		if(!setup)
		{
			Create();
			setup = true;
		}

		timeFade -= Time.deltaTime;

		Vector3 nPos = transform.position + Vector3.up * -1 * (Control.speed * 0.25f) * _delta;
		
		foreach(Transform sp in cifras)
		{
			Color nColor = sp.GetComponent<SpriteRenderer>().color;
			// Lerp clamps its factor, so the sprites stay white until timeFade falls to 0.25, then
			// fade to clear by 0.
			nColor = Color.Lerp(Color.clear, Color.white, (timeFade / timeFadeMax) / 0.25f);
			sp.GetComponent<SpriteRenderer>().color = nColor;
		}
		
		Transform sig = transform.Find("p");
		Color nC = sig.GetComponent<SpriteRenderer>().color;
		nC = Color.Lerp(Color.clear, Color.white, (timeFade / timeFadeMax) / 0.25f);
		sig.GetComponent<SpriteRenderer>().color = nC;
		
		if(timeFade <= 0)
		{
			PoolMaster.Despawn(gameObject);
		}
		
		return nPos;
	}
}
