/*
 * Runs the character-select home screen, where nine characters sit on two rotating wheels that are
 * turned by dragging, arrow keys or the step methods. The character being browsed is kept in the
 * characterPref preference, and realcharacter holds the last unlocked or bought choice, which Hide
 * copies back. Show caches child objects on its first call, then Init snaps the wheels and Refresh
 * decides which buttons, prices and messages appear for the current character. Update runs every
 * frame to handle input, ease the wheels toward their target, pulse buttons that need attention,
 * tint and bob the chibis, and bob the pets. Confirm buys a locked character through Stats, then
 * CharacterPopup writes the showitem and showskill preferences that make the items and skills
 * buttons pulse.
 */
using UnityEngine;
using System.Linq;

public class Home : Section
{
	public Transform wheel;
	public Transform wheel2;
	public enum Character
	{
		Wrath,
		Greed,
		Envy,
		Lust,
		Sloth,
		Pride,
		Gluttony,
		Luci,
		Gabrielle
    }

	public static PrefInt characterPref;
	/// <summary>
	/// The browsed character is stored as an int in characterPref. While browsing it can point at a
	/// locked character; only unlocked or bought picks are also copied into realcharacter.
	/// </summary>
	public static Character character
	{
		get { return (Character) characterPref.content; }
		set { characterPref.SetValue ((int)value); }
	}
	/// <summary>
	/// Holds the last character the player owns and selected. Hide writes it back into character,
	/// so a locked character being previewed is not kept after leaving the screen.
	/// </summary>
	public static Character realcharacter;

	public GameObject runa;
	public GameObject petObject;

	/// <summary>
	/// These four arrays are indexed by Character value. poses and local drive the z angle and x
	/// offset of wheel, while poses2 and local2 drive wheel2. Luci and Gabrielle reuse the angles
	/// of Wrath and Greed and are told apart only by their x offsets.
	/// </summary>
	readonly float[] poses = new float[] {/*Wrath*/0, /*Greed*/50.8f, /*Envy*/102.7621f, /*Lust*/154.0329f, /*Sloth*/206.0108f, /*Pride*/257.5866f, /*Gluttony*/308.8949f, /*Luci*/0, /*Gabrielle*/50.8f};
	readonly float[] poses2 = new float[] {/*Wrath*/90, /*Greed*/270, /*Envy*/270, /*Lust*/270, /*Sloth*/270, /*Pride*/270, /*Gluttony*/90, /*Luci*/90, /*Gabrielle*/270};
	readonly float[] local = new float[]  {/*Wrath*/0, /*Greed*/0, /*Envy*/0, /*Lust*/0, /*Sloth*/0, /*Pride*/0, /*Gluttony*/0, /*Luci*/20, /*Gabrielle*/-20};
	readonly float[] local2 = new float[] {/*Wrath*/-20, /*Greed*/20, /*Envy*/-20, /*Lust*/-20, /*Sloth*/-20, /*Pride*/-20, /*Gluttony*/-20, /*Luci*/0, /*Gabrielle*/0};
	/// <summary>
	/// Maps a browse position to a Character value: position 0 is Wrath, positions 1 and 2 are Luci
	/// and Gabrielle, and positions 3 to 8 are Greed to Gluttony. GetIndex does the reverse lookup.
	/// </summary>
	readonly int[] charOrder = new int[] {/*Wrath*/0, /*Luci*/7, /*Gabrielle*/8, /*Greed*/1, /*Envy*/2, /*Lust*/3, /*Sloth*/4, /*Pride*/5, /*Gluttony*/6};

	private int prevChar = -1;
	
	private GameObject playbutton;
	private GameObject buybutton;
	private GameObject confirmbutton;
	public Color[] textColors;
	public Color[] textColorsClear;

	public PrefBoolArray didShare;
	public PrefBoolArray didPopup;

	private Vector3[] positions;
	private Camera cam;
	private bool dragging;
	/// <summary>
	/// originalPos is the cursor x, relative to the wheel parent, at the moment a drag starts.
	/// Every drag distance is measured from it.
	/// </summary>
	private float offset, originalPos;

    /// <summary>
    /// Holds one random phase in [0, π) per chibi, so the chibis bob out of step with each other.
    /// </summary>
    private float[] floatingRand;
	private float tapTiming;
	
	/// <summary>
	/// Stores the horizontal axis from the previous frame. A held key therefore steps only once, on
	/// the frame the axis leaves zero.
	/// </summary>
	private float lastHorizontal;

	/// <summary>
	/// Accumulates deltaTime and drives the sine bobbing of the chibis and pets.
	/// </summary>
	private float movementTime;

	Transform itemsButton, petButton, editorButton, skillsButton, shareButton;

	public GameObject[] chibisObj;
	private Transform petObj;
	private Transform petObj2;
	private Transform petObj3;

	public override void Show()
	{
		Show(true);
	}

	/// <summary>
	/// On the first call, detected by playbutton being null, this caches child transforms and
	/// records the chibi rest positions, so chibisObj must hold at least nine entries. _register
	/// controls whether StoreGeneral records this section as shown. Init runs before Refresh so
	/// that runa is active and the wheels are snapped before the buttons are set.
	/// </summary>
	public void Show(bool _register) {
		if(playbutton == null)
		{
			playbutton = transform.Find("play_button").gameObject;
			confirmbutton = transform.Find("confirm_button").gameObject;
			buybutton = transform.Find("buy_button").gameObject;
			itemsButton = transform.Find ("items_button");
			petObj = wheel.parent.Find ("pet");
			petObj2 = wheel.parent.Find ("pet2");
			petObj3 = wheel.parent.Find ("pet3");
			petButton = transform.Find ("pet_button");
			editorButton = transform.Find ("editor_button");
			skillsButton = transform.Find ("skills_button");
			shareButton = transform.Find ("pic_button");
            
			// The rest positions are captured once. Update adds the bob offset to these values
			// each frame, so the offsets never build up.
			positions = new Vector3[9];
			for(int i=0; i<9; i++)
			{
				positions[i] = chibisObj[i].transform.localPosition;
			}

			floatingRand = new float[9];
			for(int i=0; i<9; i++)
			{
				floatingRand[i] = Random.Range(0, Mathf.PI);
			}
		}

		if(didShare == null)
			didShare = SaveCentral.GetPref("didShare") as PrefBoolArray;
		
		if(didPopup == null)
			didPopup = SaveCentral.GetPref("didPopup") as PrefBoolArray;

		// The "new" badge on the editor button shows only while Purchases.OfferDays() is above
		// zero.
		transform.Find("editor_button/new").gameObject.SetActive(Purchases.OfferDays() > 0);
		
		StoreGeneral.instance.general.Show(false);

		gameObject.SetActive(true);

		if(_register)
			StoreGeneral.instance.Shown(this);

		Init();
		Refresh();
		RefreshPetButton();
		RefreshItemsButton();
    }

	/// <summary>
	/// Opens the meemos_C section only if it exists and is not already active, hiding the current
	/// section first.
	/// </summary>
	public void PetButton()
	{
		Audio.instance.Play(Audio.Clips.Button);
		Section _s = StoreGeneral.instance.meemos_C;
		if(_s != null && !_s.isActiveAndEnabled)
		{
			StoreGeneral.instance.currentSection.Hide();
			_s.Show();
		}

		AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Pet);
	}
	
	/// <summary>
	/// Pulses the items button whenever the "showitem" preference is not -1. The backing pref is
	/// fetched in Refresh.
	/// </summary>
	private bool itemsParpadeo
	{
		get { return m_itemsParpadeo.content != -1; }
	}
	private PrefInt m_itemsParpadeo;
	/// <summary>
	/// The children are named "items_button/ij", where i is a slot count from 1 to 3 and j runs
	/// from 0 to i-1. Only the group whose i equals the equipped count is shown. For example, with
	/// 2 boosts equipped, "20" and "21" show the sprites of equip[0] and equip[1], and "10", "30",
	/// "31" and "32" are hidden. With 0 boosts, or more than 3, every child is hidden.
	/// </summary>
	public void RefreshItemsButton()
	{
		int _count = BoostsStats.equip.Count;
		for(int i=1; i<=3; i++)
		{
			for(int j=0; j<i; j++)
			{
				transform.Find("items_button/" + i.ToString() + j.ToString()).gameObject.SetActive(i == _count);
				if(i == _count)
				{
                    transform.Find("items_button/" + i.ToString() + j.ToString()).GetComponent<UnityEngine.UI.Image>().sprite = StoreGeneral.instance.items[(int)BoostsStats.equip[j]];
                }
			}
		}
	}

	/// <summary>
	/// While fewer than 7 characters are unlocked, this counts one notification per 10000 souls,
	/// using integer division, so 25000 souls gives 2. Powerup and upgrade notifications are added
	/// on top.
	/// </summary>
	public int Notifications()
	{
		return (Stats.UnlockedCharacterCount() < 7 ? Stats.souls / 10000 : 0) + PowerupsSection.Notifications() + UpgradeSection.Notifications();
	}
	
	/// <summary>
	/// Reverts a previewed locked character to the owned one and clears dragging, so a
	/// half-finished drag does not resume when the screen comes back. Init turns runa on again.
	/// </summary>
	public override void Hide()
	{
		character = realcharacter;
		Stats.CharacterSelected();
		base.Hide ();
		dragging = false;
        runa.SetActive(false);
	}

	/// <summary>
	/// Hide runs first, so the character is reverted before the powerups section opens.
	/// </summary>
	public void Powerups()
	{
		Hide();
		StoreGeneral.instance.powerups_C.Show();
		Audio.instance.Play(Audio.Clips.Button);
		AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Items);
	}
	
	public void Upgrades()
	{
		Hide();
		StoreGeneral.instance.upgrades_C.Show();
		Audio.instance.Play(Audio.Clips.Button);
		AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Skills);
	}
	
	private bool skillsParpadeo
	{
		get { return m_skillsParpadeo.content != -1; }
	}
	private PrefInt m_skillsParpadeo;

	/// <summary>
	/// True while the "tutorial" preference is false. While it is true, most buttons stay hidden
	/// and the play button pulses.
	/// </summary>
	private bool tuto
	{
		get { return !m_tuto.content; }
	}
	private PrefBool m_tuto;
	
	void Start()
	{
		Init();
	}

	/// <summary>
	/// Caches the main camera, which GetMouse needs, and calls SetupRunes(true) so the wheels jump
	/// straight to the current character with a lerp factor of 1.
	/// </summary>
	void Init()
	{
        runa.SetActive(true);
        cam = Camera.main;
		SetupRunes(true);
	}

	/// <summary>
	/// Starts a drag. It records the real time of the press, used for tap detection, and the cursor
	/// x, used as the drag origin.
	/// </summary>
	public void OnMouseDownCollider()
	{
		prevChar = GetIndex();
		dragging = true;
		tapTiming = Time.realtimeSinceStartup;
        originalPos = GetMouse().x;
		offset = wheel.rotation.eulerAngles.z;

		Refresh();
	}

	/// <summary>
	/// While dragging, each 6 units of horizontal cursor movement moves the wheel by one character.
	/// For example, from Wrath (position 0) a delta of 9 gives _deltaAng 1.5, so _chars is 1 and _t
	/// is 0.5. _ind1 is position 8 (Gluttony) and _ind2 is position 7 (Pride), so the angle lerps
	/// halfway from 308.89 to 257.59.
	/// </summary>
	void SetupRunes(bool _set = false)
	{
		if(dragging)
		{
			Vector2 _mouse = GetMouse();
			int _index = GetIndex();

			float _deltaAng = (originalPos - _mouse.x) / 6;

			bool _posDelta = _deltaAng > 0;
			float _t = Mathf.Abs(_deltaAng) % 1;
			int _chars = Mathf.FloorToInt(Mathf.Abs(_deltaAng)) % 9;
			int _ind1 = (((_index + (_posDelta ? -_chars : _chars)) % 9) + 9) % 9;
			int _ind2 = (((_index + (_posDelta ? -_chars-1 : _chars+1)) % 9) + 9) % 9;

			_ind1 = charOrder[_ind1];
			_ind2 = charOrder[_ind2];
			float _a1 = poses[_ind1];
			float _a2 = poses[_ind2];
			// Between Wrath (0) and Gluttony (308.89), Wrath is treated as 360. This makes the
			// lerp cross the short gap instead of sweeping back around the whole wheel.
			if(_ind1 == 0 && _ind2 == 6)
			{
				_a1 = 360;
			}

			if(_ind1 == 6 && _ind2 == 0)
			{
				_a2 = 360;
			}

			// wheel is hidden while the drag is between Luci and Gabrielle, and wheel2 is hidden
			// while it is between Greed and Envy.
			wheel.gameObject.SetActive(!(_ind1 == 7 && _ind2 == 8) && !(_ind1 == 8 && _ind2 == 7));
			wheel2.gameObject.SetActive(!(_ind1 == 1 && _ind2 == 2) && !(_ind1 == 2 && _ind2 == 1));

			Quaternion _r1 = Quaternion.Euler(80, 0, Mathf.Lerp(_a1, _a2, _t));
			Quaternion _r2 = Quaternion.Euler(80, 0, Mathf.Lerp(poses2[_ind1], poses2[_ind2], _t));
            Vector3 _p1 = new Vector3(Mathf.Lerp(local[_ind1], local[_ind2], _t), wheel.localPosition.y, wheel.localPosition.z);
			Vector3 _p2 = new Vector3(Mathf.Lerp(local2[_ind1], local2[_ind2], _t), wheel2.localPosition.y, wheel2.localPosition.z);

			// The drag target is not applied directly. The wheels ease toward it at deltaTime*10
			// per frame.
			wheel.rotation = Quaternion.Lerp(wheel.rotation, _r1, Time.deltaTime * 10);
			wheel.localPosition = Vector3.Lerp (wheel.localPosition, _p1, Time.deltaTime * 10);
			wheel2.rotation = Quaternion.Lerp(wheel2.rotation, _r2, Time.deltaTime * 10);
			wheel2.localPosition = Vector3.Lerp (wheel2.localPosition, _p2, Time.deltaTime * 10);
		}
		else
		{
			// When not dragging, the wheels ease toward the current character's pose at
			// deltaTime*5, or snap to it when _set is true.
			wheel.rotation = Quaternion.Lerp(wheel.rotation, Quaternion.Euler(80, 0, poses[(int) character]), _set ? 1 : Time.deltaTime * 5);
			wheel.localPosition = Vector3.Lerp (wheel.localPosition, new Vector3(local[(int) character], wheel.localPosition.y, wheel.localPosition.z), _set ? 1 : Time.deltaTime * 5);
			wheel2.rotation = Quaternion.Lerp(wheel2.rotation, Quaternion.Euler(80, 0, poses2[(int) character]), _set ? 1 : Time.deltaTime * 5);
			wheel2.localPosition = Vector3.Lerp (wheel2.localPosition, new Vector3(local2[(int) character], wheel2.localPosition.y, wheel2.localPosition.z), _set ? 1 : Time.deltaTime * 5);
		}
	}

	/// <summary>
	/// Finds the browse position of the current character by linear search. It returns -1 if the
	/// value is not in charOrder; the step methods then go to position 0 or 8.
	/// </summary>
	int GetIndex()
	{
		int _return = -1;
		for(int i=0; i<charOrder.Length; i++)
		{
			if((int)character == charOrder[i])
			{
				_return = i;
			}
		}
		return _return;
	}

	void Update()
	{
		// Acts only on the frame the axis leaves zero, so one key press moves one character.
		if(Input.GetAxisRaw("Horizontal") != 0 && lastHorizontal == 0)
		{
			if(Input.GetAxisRaw("Horizontal") < 0)
			{
				PrevCharacter();
			}
			else
			{
				NextCharacter();
			}
		}
		lastHorizontal = Input.GetAxisRaw("Horizontal");

		if(Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire3"))
		{
			Play();
		}
		
		movementTime += Time.deltaTime;
		Vector2 _mouse = GetMouse();
		SetupRunes();

		// On release, a drag of more than 1 unit either way steps exactly one character, however
		// long the drag was. For example, a delta of -8 calls NextCharacter once.
		if(Input.GetMouseButtonUp(0) && dragging)
		{
			float dt = Time.realtimeSinceStartup - tapTiming;
			
			if(originalPos - _mouse.x < -1)
			{
				NextCharacter();
			}
			else if(originalPos - _mouse.x > 1)
			{
				PrevCharacter();
			}
			else if(dt < 0.2f)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				Plane xy = new Plane (Vector3.forward, petObj.transform.position);
				float distance = 0;
				xy.Raycast (ray, out distance);
				Vector3 point = ray.GetPoint (distance);

				Vector3 _petPos = petObj.transform.position;
				bool _petJob = Vector3.Distance(_petPos, point) < 0.2f;
				if(_petJob && PetStats.GetPetCount() > 0)
				{
					PetSelector(0);
				}

				if(BoostsStats.equip.Contains(BoostsStats.Boost.TriplePet))
				{
					Vector3 _petPos2 = petObj2.transform.position;
					bool _petJob2 = Vector3.Distance(_petPos2, point) < 0.2f;
					if(_petJob2 && PetStats.GetPetCount() > 0)
					{
						PetSelector(1);
					}

					Vector3 _petPos3 = petObj3.transform.position;
					bool _petJob3 = Vector3.Distance(_petPos3, point) < 0.2f;
					if(_petJob3 && PetStats.GetPetCount() > 0)
					{
						PetSelector(2);
					}
				}
			}
			
			dragging = false;
		}

		// Pulsing buttons scale between 0.9 and 1.1. PingPong(t*2, 1) goes from 0 to 1 and back
		// once per second.
		itemsButton.localScale = Vector3.one * (PowerupsSection.Parpadeo() || itemsParpadeo ? Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1)) : 1);

		shareButton.localScale = Vector3.one * (!didShare.prefs[(int)character].content ? Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1)) : 1);
		
		skillsButton.localScale = Vector3.one * (skillsParpadeo ? Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1)) : 1);
		
		petButton.localScale = Vector3.one * (PetStats.announcePetNew ? Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1)) : 1);

		editorButton.localScale = Vector3.one * (Achievements.colorAnnounceHome ? Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1)) : 1);

		playbutton.transform.localScale = Vector3.one * (tuto ? Mathf.Lerp(0.9f, 1.1f, Mathf.PingPong(Time.timeSinceLevelLoad * 2, 1)) : 1);

		// The tint is (1 - cos Δ)/2, where Δ is the difference between the wheel angle and the
		// chibi's angle. Δ = 0 gives 0 (white), Δ = 90 gives 0.5, and Δ = 180 gives 1 (0.6 grey).
		for(int i=0; i<9; i++)
		{
			float _scale = Mathf.Cos(Mathf.Abs((wheel.transform.localRotation.eulerAngles.z % 360) - poses[i]) * Mathf.Deg2Rad);
			_scale *= -1f;
			_scale++; _scale /= 2f;
			chibisObj[i].GetComponent<SpriteRenderer> ().color = 
				Color.Lerp(Color.white, new Color(0.6f, 0.6f, 0.6f, 1), _scale);
			// Each chibi bobs along z by ±0.025 around its stored rest position.
			chibisObj[i].transform.localPosition = positions[i] + Vector3.forward * Mathf.Sin(floatingRand[i] + movementTime * 1.75f) * 0.025f;
		}

		// The three pets bob vertically by ±0.1, with phase offsets of 0, π/4 and 3π/4.
		petObj.localPosition = new Vector3(1.056f, 0.205f, -6.37f) + Vector3.up * Mathf.Sin (movementTime * 1) * 0.1f;
		petObj2.localPosition = new Vector3(-1.056f, -0.205f, -6.37f) + Vector3.up * Mathf.Sin (movementTime * 1 + Mathf.PI / 4) * 0.1f;
		petObj3.localPosition = new Vector3(0.056f, -0.505f, -6.37f) + Vector3.up * Mathf.Sin (movementTime * 1 + Mathf.PI * 3 / 4) * 0.1f;

		// Enables the cloud save and checks it on every frame.
		CloudSave.enabledS = true;
		CloudSave.Check();
	}

	/// <summary>
	/// Wraps from position 8 back to 0. Only an unlocked character becomes realcharacter; a locked
	/// one is just previewed.
	/// </summary>
	void NextCharacter()
	{
		int _charIndex = (GetIndex() + 1) % 9;
		character = (Character)charOrder[_charIndex];
		if(Stats.CharacterUnlocked((int)character))
		{
			realcharacter = character;
			Stats.CharacterSelected();
		}
		Refresh();
	}

	/// <summary>
	/// Wraps from position 0 to 8. A -1 index also ends at 8.
	/// </summary>
	void PrevCharacter()
	{
		int _charIndex = GetIndex();
		_charIndex--;
		if(_charIndex < 0)
			_charIndex = 8;
		character = (Character)charOrder[_charIndex];
		if(Stats.CharacterUnlocked((int)character))
		{
			realcharacter = character;
			Stats.CharacterSelected();
		}
		Refresh();
	}

	/// <summary>
	/// The editor flag is set before Refresh so that the play, buy and side buttons are hidden
	/// while the editor is open.
	/// </summary>
	public void GoEditor(bool _fr = true)
	{
		EditorSection.fromHome = _fr;
		editor = true;
		Refresh();
		StoreGeneral.instance.editor_C.Show();
		Audio.instance.Play(Audio.Clips.Button);
		AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Editor);
	}

	public bool editor;

	GameObject buy;

	/// <summary>
	/// Shows the offer for the Sins product only when all of these hold: the tutorial is finished,
	/// the store product is initialized, fewer than 7 characters are unlocked, the current
	/// character is locked or already shared, and the editor is not open. The shown price text
	/// comes from the store product.
	/// </summary>
	public void PurchaseSins()
	{
		if(buy == null)
		{
			buy = transform.Find("purchase").gameObject;
		}

		PetStats.PetProductInfo _product = SinsProduct();
		if( 
		   !tuto && 
		   _product.product.initialized && 
		   Stats.UnlockedCharacterCount() < 7 && 
		   (!Stats.CharacterUnlocked((int)character) || didShare.prefs[(int)character].content) &&
		   !editor)
		{
			buy.SetActive(true);
			buy.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text = _product.product.price;
		}
		else
		{
			buy.SetActive(false);
		}
	}

	public void BuySins()
	{
		Audio.instance.Play(Audio.Clips.Button);
		
		PetStats.PetProductInfo _pInfo = SinsProduct();
		
		Purchases.Purchase(_pInfo.prProduct);
	}

	/// <summary>
	/// Builds a new product wrapper for the Sins product on every call.
	/// </summary>
	private PetStats.PetProductInfo SinsProduct()
	{
		return new PetStats.PetProductInfo() { iap = true, product = Purchases.products[Purchases.Products.Sins], prProduct = Purchases.Products.Sins };
	}

	/// <summary>
	/// Loads the tutorial pref on first use. There are three branches: the editor hides the action
	/// buttons, an unlocked character shows play and fires any pending popup, and a locked
	/// character shows buy and confirm. The sign of the price picks the currency: a positive price
	/// means souls with a star, and a negative price means feathers with a rune, so -30 shows "30"
	/// with the rune icon. Gabrielle never gets buy or confirm.
	/// </summary>
	public void Refresh()
	{
		if(m_tuto == null)
			m_tuto = SaveCentral.GetPref("tutorial") as PrefBool;

		PurchaseSins();
        if(editor)
        {
			playbutton.SetActive(false);
			buybutton.SetActive(false);
			confirmbutton.SetActive(false);
			
			transform.Find ("mes").gameObject.SetActive(false);
		}
		else if(Stats.CharacterUnlocked((int)character))
		{
			playbutton.SetActive(true);
			buybutton.SetActive(false);
			confirmbutton.SetActive(false);

			// A true didPopup flag means a popup is still pending. CharacterPopup clears it, so
			// the popup appears only once.
			if(didPopup.prefs[(int)character].content)
				CharacterPopup(character);
		}
		else
		{
			playbutton.SetActive(false);
			buybutton.transform.Find("text").GetComponent<UnityEngine.UI.Text>().text = Mathf.Abs(Stats.CharacterPrice((int)character)).ToString();
			buybutton.transform.Find("star").gameObject.SetActive(Stats.CharacterPrice((int)character) > 0);
			buybutton.transform.Find("rune").gameObject.SetActive(Stats.CharacterPrice((int)character) < 0);
			buybutton.SetActive(character != Home.Character.Gabrielle);
            confirmbutton.SetActive(character != Home.Character.Gabrielle);
		}
        // A locked character gets the message panel, and the share button is hidden.
        if(Stats.CharacterUnlocked((int)character))
		{
			transform.Find ("mes").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("pic_button").gameObject.SetActive(false);
			FillMessage();
			transform.Find ("mes").gameObject.SetActive(true);
		}
		itemsButton.gameObject.SetActive(!tuto && !editor);
		// The showitem and showskill prefs are fetched again on every refresh, so the pulse checks
		// in Update read the latest values.
		m_itemsParpadeo = SaveCentral.GetPref("showitem") as PrefInt;

		petButton.gameObject.SetActive(!tuto && !editor && Stats.CharacterUnlocked((int)character));
		editorButton.gameObject.SetActive(!tuto && !editor && Stats.CharacterUnlocked((int) character));
		m_skillsParpadeo = SaveCentral.GetPref("showskill") as PrefInt;

		skillsButton.gameObject.SetActive(!tuto && !editor);

		shareButton.gameObject.SetActive(!tuto && Stats.CharacterUnlocked((int)character));
		// Child 1 of the share button marks a character that has not been shared yet.
		shareButton.GetChild(1).gameObject.SetActive(!didShare.prefs[(int)character].content);
    }

	/// <summary>
	/// Localization ids for character names are the enum value plus 1. Template 138 has {0}
	/// replaced by the colored name, and {1} by the matching boost name or, failing that, the skill
	/// title. When several match, the last index checked wins, and if none match, {1} stays in the
	/// text. Gabrielle uses text 423 instead of the template.
	/// </summary>
	private void FillMessage()
	{
		string _text = "";
		
		transform.Find ("mes/title").GetComponent<UnityEngine.UI.Text>().text = Localization.GetText((int)character + 1);
		
		_text = Localization.GetText(138);
		Color _c = textColors[(int)character];
		_text = _text.Replace("{0}", "<color=#" + RGBToHex(_c) + ">" + Localization.GetText((int)character + 1) + "</color>");
		
		int _skillChar = -1;
		int _boostChar = -1;
		
		for (int i = 0; i < 5; i++) {
			if((int)BoostsStats.GetCharacter((BoostsStats.Boost)i) == (int)character)
			{
				_boostChar = i;
			}
		}

		for (int i = 0; i < 12; i++) {
			if((int)Skills.SkillCharacter((Skills.Skill)i) == (int)character)
			{
				_skillChar = i;
			}
		}
		
		if(_boostChar != -1)
		{
			_text = _text.Replace("{1}", "<color=#" + RGBToHex(_c) + ">" + BoostsStats.GetName((BoostsStats.Boost)_boostChar) + "</color>");
		}
		else if(_skillChar != -1)
		{
			_text = _text.Replace("{1}", "<color=#" + RGBToHex(_c) + ">" + Skills.GetInfo((Skills.Skill)_skillChar).title + "</color>");
		}

		if(character == Character.Gabrielle)
		{
			_text = Localization.GetText(423);
		}

		transform.Find ("mes/text").GetComponent<UnityEngine.UI.Text>().text = _text;
	}

	/// <summary>
	/// Uses the same currency rule as Refresh, but only hides the buy button when the player can
	/// afford the character; the purchase itself happens in Confirm.
	/// </summary>
	public void Buy()
	{
		Audio.instance.Play(Audio.Clips.Button);
		if(Stats.CharacterPrice((int)character) > 0)
		{
			if(Stats.souls >= Stats.CharacterPrice((int)character))
			{
				buybutton.SetActive(false);
			}
		}
		else
		{
			if(Stats.feathers >= Mathf.Abs(Stats.CharacterPrice((int)character)))
			{
				buybutton.SetActive(false);
			}
		}
	}

	/// <summary>
	/// When the editor is open, PetSection.CheckExitPet runs before play starts.
	/// </summary>
	public void Play()
	{
		if(editor)
			PetSection.CheckExitPet();

		StoreGeneral.instance.GoPlay();
		AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Game);
	}

	/// <summary>
	/// Checks affordability with the same sign rule, then calls Stats.BuyCharacter. On success the
	/// character becomes realcharacter, the skill and powerup lists restart, the popup shows, and a
	/// cloud save is forced. Refresh runs after any affordable attempt, even if the purchase fails.
	/// </summary>
	public void Confirm()
	{
		bool _buy = false;
		if(Stats.CharacterPrice((int)character) > 0)
		{
			if(Stats.souls >= Stats.CharacterPrice((int)character))
			{
				_buy = true;
			}
		}
		else
		{
			if(Stats.feathers >= Mathf.Abs(Stats.CharacterPrice((int)character)))
			{
				_buy = true;
			}
		}
		if(_buy)
		{
			if(Stats.BuyCharacter((int)character))
			{
				Audio.instance.Play(Audio.Clips.ButtonBuy);
		        realcharacter = character;
		        Stats.CharacterSelected();

				if(SkillList.instance)
					SkillList.instance.Restart();
				if(PowerupList.instance)
					PowerupList.instance.Restart();

                CharacterPopup(character);

				CloudSave.Check(true);
			}
			Refresh();
		}
	}

	/// <summary>
	/// Clears the pending-popup flag. Envy, Sloth, Pride and Luci set showitem to a non -1 value,
	/// which makes the items button pulse. A character with a skill also sets showskill and opens
	/// the item popup for that character.
	/// </summary>
	void CharacterPopup(Character _character)
	{
		didPopup.prefs[(int) _character].SetValue(false);

		if(_character == Character.Envy)
		{
			SaveCentral.SetInt("showitem", 2);
		}
		else if(_character == Character.Sloth)
		{
			SaveCentral.SetInt("showitem", 1);
		}
		else if(_character == Character.Pride)
		{
			SaveCentral.SetInt("showitem", 3);
		}
		else if(_character == Character.Luci)
		{
			SaveCentral.SetInt("showitem", 4);
		}
		
		if(Skills.CharacterSkill((int) _character) != -1)
		{
			SaveCentral.SetInt("showskill", Skills.CharacterSkill((int) _character));
			GetItemPopup.lastPurchased = (int) _character;
	        StoreGeneral.instance.getItemPopup_C.Show ();
		}
	}

	/// <summary>
	/// The selector is the pet slot from 0 to 2. RefreshPetButton runs afterwards so that
	/// duplicates are resolved and the sprites are updated.
	/// </summary>
	public void PetSelector(int _selector)
	{
		Refresh();
		if(_selector == 0)
		{
			PetStats.pet = PetStats.GetNextPetSelector(_selector);
		}
		else if(_selector == 1)
		{
			PetStats.pet2 = PetStats.GetNextPetSelector(_selector);
		}
		else if(_selector == 2)
		{
			PetStats.pet3 = PetStats.GetNextPetSelector(_selector);
		}
		RefreshPetButton();

		Audio.instance.Play(Audio.Clips.Button);
	}

	/// <summary>
	/// On the first share of a character, true is passed to HomePic and the shared flag is saved,
	/// which hides the not-shared marker.
	/// </summary>
	public void Pic()
	{
		Audio.instance.Play(Audio.Clips.Button);
		SocialSins.instance.HomePic(!didShare.prefs[(int)character].content, gameObject);
		
		if(!didShare.prefs[(int)character].content)
		{
			didShare.prefs[(int)character].SetValue(true);
			shareButton.GetChild(1).gameObject.SetActive(false);
		}
		AnalyticsSS.InitFlowCase(AnalyticsSS.InitFlow.Share);
	}
	
	public void DoneShare()
	{
		Refresh();
	}

	/// <summary>
	/// The logo is shown exactly when the interface is hidden, and the reverse.
	/// </summary>
	public void SetInterfaceVisible(bool _visible)
	{
		StoreGeneral.instance.transform.Find("logo").gameObject.SetActive(!_visible);
		
		gameObject.SetActive(_visible);
		
		StoreGeneral.instance.general.gameObject.SetActive(_visible);
	}

	#region Pets
	/// <summary>
	/// Fills empty slots and removes duplicates: pet2 is picked again if it equals pet, and pet3 if
	/// it equals either one. A slot holding -1 gets a null sprite.
	/// </summary>
	private void RefreshPetButton()
	{
		if(PetStats.pet < 0)
			PetStats.pet = PetStats.GetNextPetSelector(0);
		
		if(PetStats.pet2 < 0 || PetStats.pet == PetStats.pet2)
		{
			PetStats.pet2 = PetStats.GetNextPetSelector(1);
		}
		if(PetStats.pet3 < 0 || PetStats.pet3 == PetStats.pet || PetStats.pet3 == PetStats.pet2)
		{
			PetStats.pet3 = PetStats.GetNextPetSelector(2);
		}

		petObj.GetComponent<SpriteRenderer>().sprite = PetStats.pet != -1 ? StoreGeneral.instance.pets[PetStats.pet] : null;

		// Without TriplePet, the second slot only shows the partner of a paired pet (19 with 20,
		// 33 with 34), and the third slot is cleared.
		if (!BoostsStats.equip.Contains (BoostsStats.Boost.TriplePet)) {
			if(PetStats.pet == 19/*Child*/ && PetStats.PetAvailable(20)/*Young*/)
			{
				petObj2.GetComponent<SpriteRenderer>().sprite = StoreGeneral.instance.pets[20];
			}
			else if(PetStats.pet == 20/*Young*/ && PetStats.PetAvailable(19)/*Child*/)
			{
				petObj2.GetComponent<SpriteRenderer>().sprite = StoreGeneral.instance.pets[19];
			}
			
            else if(PetStats.pet == 34/*Bat*/ && PetStats.PetAvailable(33)/*Chubby*/)
            {
                petObj2.GetComponent<SpriteRenderer>().sprite = StoreGeneral.instance.pets[33];
            }
            else if(PetStats.pet == 33/*Chubby*/ && PetStats.PetAvailable(34)/*Bat*/)
            {
                petObj2.GetComponent<SpriteRenderer>().sprite = StoreGeneral.instance.pets[34];
            }
			else
			{
				petObj2.GetComponent<SpriteRenderer>().sprite = null;
			}
			petObj3.GetComponent<SpriteRenderer>().sprite = null;
		} else {
			petObj2.GetComponent<SpriteRenderer>().sprite = PetStats.pet2 != -1 ? StoreGeneral.instance.pets[PetStats.pet2] : null;
			petObj3.GetComponent<SpriteRenderer>().sprite = PetStats.pet3 != -1 ? StoreGeneral.instance.pets[PetStats.pet3] : null;
		}
	}
	#endregion

	#region Directions
	/// <summary>
	/// Projects the cursor onto the world plane z = 0 and returns x and y relative to the wheel
	/// parent. It relies on cam, which is set by Init.
	/// </summary>
	Vector2 GetMouse()
	{
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		Plane xy = new Plane (Vector3.forward, Vector3.zero);
		float distance = 0;
		xy.Raycast (ray, out distance);
		Vector3 point = ray.GetPoint (distance) - wheel.parent.position;
		return new Vector2(point.x, point.y);
	}

	/// <summary>
	/// Both vectors share x = -wheel.position.z and take y from the inputs. When the z of their
	/// cross product is positive, the unsigned angle becomes 360 - angle, so the result covers 0 to
	/// 360 in one direction.
	/// </summary>
	float Ang(float _a, float _b)
	{
		Vector2 a = new Vector2(-1 * wheel.position.z, _a);
		Vector2 b = new Vector2(-1 * wheel.position.z, _b);
		float angle = Vector2.Angle (a, b);
		Vector3 cross = Vector3.Cross (a, b);
		if (cross.z > 0) {
			angle = 360 - angle;
		}
		return angle;
	}

	/// <summary>
	/// Returns one hex digit for a value from 0 to 15. Any other value indexes outside the string
	/// and throws IndexOutOfRangeException.
	/// </summary>
	public static string GetHex(int _decimal)
	{
		string hex = "0123456789ABCDEF";
		string v = "" +
			hex[_decimal];
		return v;
	}

	/// <summary>
	/// Accepts uppercase digits only. Lowercase and any other character return 0.
	/// </summary>
	public static int HexToInt(char hexChar){
		var hex = "" + hexChar;
		switch (hex) {
			case "0":
				return 0;
			case "1":
				return 1;
			case "2":
				return 2;
			case "3":
				return 3;
			case "4":
				return 4;
			case "5":
				return 5;
			case "6":
				return 6;
			case "7":
				return 7;
			case "8":
				return 8;
			case "9":
				return 9;
			case "A":
				return 10;
			case "B":
				return 11;
			case "C":
				return 12;
			case "D":
				return 13;
			case "E":
				return 14;
			case "F":
				return 15;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Expects channels in the range 0 to 1. Each channel is scaled to 0 to 255 and split into high
	/// and low digits, so 1.0 gives "FF" and 0.2 gives 51, which is "33". Alpha is dropped, and the
	/// result is used in rich-text color tags.
	/// </summary>
	public static string RGBToHex(Color color)
	{
		int r = Mathf.RoundToInt(color.r * 255f);
		int g = Mathf.RoundToInt(color.g * 255f);
		int b = Mathf.RoundToInt(color.b * 255f);
		
		string rHigh = GetHex(Mathf.FloorToInt(r/16));
		string rLow = GetHex(Mathf.RoundToInt(r%16));
		
		string gHigh = GetHex(Mathf.FloorToInt(g/16));
		string gLow = GetHex(Mathf.RoundToInt(g%16));
		
		string bHigh = GetHex(Mathf.FloorToInt(b/16));
		string bLow = GetHex(Mathf.RoundToInt(b%16));
		
		string hex = "" +
			rHigh + rLow +
			gHigh + gLow +
			bHigh + bLow;
		
		return hex;
	}
	#endregion
}
