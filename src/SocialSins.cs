/*
 * Builds shareable picture cards and social-page visits, and grants the matching rewards once the
 * player comes back from sharing. Public entry methods only set flags and settings. LateUpdate
 * turns those flags into capture coroutines, which lay out one of three card roots, render it
 * through an off-screen camera into a 756×378 texture, flash the screen and pass the image and a
 * caption to the native share sheet. Each pending attempt is stored both in fields and in
 * SaveCentral. OnApplicationFocus pays out from the fields when focus is lost with internet
 * available, and CheckStart pays out from the saved flags when the five-second recheck timer runs
 * out or when it is called from elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using NLBSocialChain;
using System.Collections.Generic;
using System.Collections;
using System;

public class SocialSins : MonoBehaviour {
		/// <summary>
		/// Length of the white flash in seconds; Update sets alpha to fotofade / 2, so one second
		/// after a capture the overlay is at alpha 0.5.
		/// </summary>
		private const float fotofadeMax = 2f;
		/// <summary>
		/// Every card capture uses this 756×378 size, a 2:1 ratio, for both the render texture and
		/// the Texture2D it reads into, so the card layout must fit that frame.
		/// </summary>
		private const int resWidth = 756;
		private const int resHeight = 378;
		public Texture2D temptex;
	/// <summary>
	/// Seconds left before CheckStart runs; -1 or any value at or below zero means no recheck is
	/// pending.
	/// </summary>
	private float rtime = -1;

		/// <summary>
		/// Set in Awake. The capture coroutines write fotofade and temptex through it, and the
		/// static pause capture reaches instance members only through it.
		/// </summary>
		public static SocialSins instance;

		public Text record;
		public Text newrecord;

		public SpriteRenderer chibi_chibi;
		public SpriteRenderer chibi_pet;
		public SpriteRenderer chibi_pet2;
		public Image chibi_rune;
		public Text chibi_desc;
		public Renderer chibi_background;
		public Transform chibi_web;
		public Transform chibi_record;
		public Image chibi_bar1;
		public Image chibi_bar2;
		public Color[] chibi_backgrounds;
		public Color[] chibi_bars1;
		public Color[] chibi_bars2;
		public Color[] chibi_tesels;
		public Renderer[] tesel_chibi;

		public SpriteRenderer pet_pet;
		public SpriteRenderer pet_petH;
		public SpriteRenderer pet_petHalloween;
		public Text pet_desc;
		public Image pet_circle;
		public Renderer pet_background;
		public Color[] pet_backgrounds;
		public Color[] pet_circles;
		public Color[] pet_tesels;
		public Color[] pet_tesels2;
		public Renderer[] tesel_pet;

		public Camera cam;

		public GameObject sh_stats;
		public GameObject sh_chibi;
		public GameObject sh_pet;

		/// <summary>
		/// Starting world x of the two pet sprites, saved once in Awake, so the per-pet -0.09 shift
		/// in the pet card is applied from a fixed base and never builds up over repeated shares.
		/// </summary>
		private float meemoX1;
		private float meemoX2;

		void Awake () {
				instance = this;
				this.meemoX1 = this.pet_pet.transform.position.x;
				this.meemoX2 = this.pet_petH.transform.position.x;
		}

		/// <summary>
		/// These settings are written by the entry methods and read by LateUpdate when it starts a
		/// capture, so they must be set together with the matching takeHiRes flag.
		/// </summary>
		private bool giveRune;
		private bool doRecord;
		private bool doNewRecord;
		/// <summary>
		/// Object that receives the "DoneShare" message once a share is counted; a later request
		/// replaces it.
		/// </summary>
		private GameObject callback;

		/// <summary>
		/// Queues a plain character card for the next LateUpdate. The request is dropped while a
		/// previous flash is still fading, so two captures can't start on top of each other.
		/// </summary>
		public void HomePic(bool _rune, GameObject _callback){
			if (this.fotofade > 0) return;
				this.callback = _callback;
				this.giveRune = _rune;
				this.takeHiResShot = true;
				this.doRecord = false;
				this.doNewRecord = false;
		}
		/// <summary>
		/// Queues the score-record version of the character card; unlike HomePic it doesn't check
		/// fotofade, so it can start again mid-flash. _newRecord picks which heading text is shown.
		/// </summary>
		public void RecordPic(bool _rune, GameObject _callback, bool _newRecord){
				this.callback = _callback;
				this.giveRune = _rune;
				this.takeHiResShot = true;
				this.doRecord = true;
				this.doNewRecord = _newRecord;
		}

		private bool newPet;

		/// <summary>
		/// Stores the pet id in memory and in SaveCentral ("lastSharePet") so GiveShare can still
		/// report which pet was shared after a restart.
		/// </summary>
		public void PetPic(bool _rune, int _pet, bool _newPet, GameObject _callback){
				this.newPet = _newPet;
				this.sharePet = _pet;
				SaveCentral.SetInt("lastSharePet",_pet);
				this.callback = _callback;
				this.giveRune = _rune;
				this.takeHiResPet = true;
		}

		/// <summary>
		/// Fixed suffix added to the end of every caption. It starts with a space so that it stays
		/// apart from the trimmed caption text. The setter ignores any value.
		/// </summary>
		private static string queue {
				get {
						string o = " ";
		o += "https://play.google.com/store/apps/details?id=com.examplestudio.sweetsins";
						o += " | gamesite.example";
						return o;
				}
				set {}
		}

		/// <summary>
		/// Marks a rating attempt both in the save and in memory before leaving the app; GiveRate
		/// runs when focus is lost with internet available.
		/// </summary>
		public void Rate(){
				SaveCentral.SetBool("tryingRate",true);
				tryingRate = true;
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.sweetsins");
		}

		private bool tryingRate;

		public float fotofade;
		public Image fotofadetex;

		/// <summary>
		/// fotofade counts down in unscaled time, so the flash still fades while the game is
		/// paused. rtime uses scaled time, so the recheck is held while timeScale is 0.
		/// </summary>
		void Update () {
			if (this.fotofade > 0) {
					this.fotofade -= Time.unscaledDeltaTime;
					this.fotofadetex.color = new Color (1, 1, 1, this.fotofade / fotofadeMax);
			}

			if (rtime > 0) {
				rtime -= Time.deltaTime;
				if(rtime <= 0){
					CheckStart ();
				}
			}
		}

		/// <summary>
		/// Captures the live screen from the pause menu unless a flash is still fading; it grants
		/// no reward and arms no recheck.
		/// </summary>
		public void PausePic (){
				if (this.fotofade > 0) return;
				StartCoroutine (CaptureScreenPause ());
		}

		public void StatsPic(bool _rune, GameObject _callback){
				this.callback = _callback;
				this.giveRune = _rune;
				this.takeHiResStats = true;
		}

		public void ShareText(string _text){
				AndroidSocialGate.StartShareIntent(_text, _text, string.Empty);
		}

		/// <summary>
		/// Snapshots whether the Twitter reward was already given; OpenTwitterPage arms a reward
		/// attempt only if it was not.
		/// </summary>
		public void TryTwitter(){
				this.preTwitter = Stats.doneTwitter;
				StartCoroutine(OpenTwitterPage());
		}
		/// <summary>
		/// Only sets the flag. GiveHH runs at the next focus loss, with no internet check.
		/// </summary>
		public void TryHappyHop(){
				this.tryingHH = true;
		}
		public void TryFacebook(){
				this.preFacebook = Stats.doneFacebook;
				StartCoroutine(OpenFacebookPage());
		}
		
		private bool tryingFB;
		private bool preTwitter = true;
		private bool preFacebook = true;
		private bool tryingHH;
		private bool tryingSH;
		private bool tryingShare;
		private bool tryingTW;
		
		/// <summary>
		/// Starts a five-second wait, after which Update calls CheckStart to pay out any attempt
		/// still saved.
		/// </summary>
		void RecheckAfter(){
			this.rtime = 5f;
		}
		
		/// <summary>
		/// Each flag is cleared inside its coroutine before the first yield, so a request starts
		/// exactly one coroutine even though LateUpdate runs every frame.
		/// </summary>
		void LateUpdate () {
			if (this.takeHiResShot) {
					StartCoroutine (TakeBaseScreenShot(this.giveRune, this.doRecord, this.doNewRecord));
			}
			if(this.takeHiResPet){
					StartCoroutine (TakeBaseScreenPetShot (this.giveRune));
			}
			if(this.takeHiResStats){
				StartCoroutine (TakeScreenShotStats (this.giveRune));
			}
		}

		private bool takeHiResShot;
		private bool takeHiResStats;
		private bool takeHiResPet;

		/// <summary>
		/// Character card capture. It cancels any pending recheck, arms the share attempt, lays out
		/// the card, renders it at the end of the frame, then waits two seconds before opening the
		/// share sheet and restarting the recheck timer.
		/// </summary>
		private IEnumerator TakeBaseScreenShot (bool _giveRune, bool _record = false, bool _newrecord = false) {
				rtime = -1;
				this.tryingShare = true;
				this.takeHiResShot = false;

				// A share that offers a rune reward is also saved as "tryingSH" and shows the
				// veil; GiveSH pays one feather and hides the prompt when the attempt completes.
				if (_giveRune) {
						SaveCentral.SetBool("tryingSH",true);
						this.tryingSH = true;
						this.leftApp = false;
						StoreGeneral.instance.veil2.SetActive (true);
				}

				// shareType is read back by GiveShare: 0 character card, 1 record card, 2 pet
				// card, 3 stats card.
				SaveCentral.SetBool("tryingShare",true);
				SaveCentral.SetInt ("shareType", _record ? 1 : 0);

				this.sh_chibi.SetActive (true);
				this.sh_pet.SetActive (false);
				this.sh_stats.SetActive (false);

				if (_record) {
						this.newrecord.text = _newrecord ? Localization.GetText (360) : Localization.GetText (78);
						this.record.text = Results.points.ToString ();
				}

				// The record layout moves the web, rune and character left (for example the
				// character from x 0 to -103.2), which leaves room for the score block that
				// replaces the description.
				this.chibi_web.localPosition = _record ? new Vector3 (289, -113.7f, 0) : new Vector3 (-11.7f, -113.7f, 0);
				this.chibi_rune.transform.localPosition = _record ? new Vector3 (-104.4f, 2.2f, 0) : new Vector3 (-0.7f, 2.2f, 0);
				this.chibi_chibi.transform.localPosition = _record ? new Vector3 (-103.2f, 0.1f, 0) : new Vector3 (0, 0.1f, 0);
				this.chibi_pet.transform.localPosition = !_record ? new Vector3 (94.4f, -37f, 0) : new Vector3 (-9.3f, -37, 0);
				this.chibi_pet2.transform.localPosition = !_record ? new Vector3 (-91.4f, -22f, 0) : new Vector3 (-194.5f, -22, 0);
				this.chibi_desc.gameObject.SetActive (!_record);
				this.chibi_record.gameObject.SetActive (_record);

				// Character sprites come in blocks of four per character, and the card uses the
				// first of each block; character 2 uses chibis[8].
				this.chibi_chibi.sprite = Texturizer.instance.chibis [4 * (int)Home.character];
				this.chibi_rune.sprite = Texturizer.instance.runes [(int)Home.character];
				this.chibi_pet.gameObject.SetActive (PetStats.pet != -1);
				// Pets 19 and 20 form a pair, and the second slot shows the partner: with pet 19
				// active, chibi_pet2 shows pets[20]. PetStats.pet == -1 means no pet, and both
				// slots are hidden.
				this.chibi_pet2.gameObject.SetActive (PetStats.pet != -1 && (PetStats.pet == 19 || PetStats.pet == 20));
				this.chibi_pet.sprite = (PetStats.pet != -1) ? StoreGeneral.instance.pets [PetStats.pet] : null;
				this.chibi_pet2.sprite = (PetStats.pet == 19 || PetStats.pet == 20) ? StoreGeneral.instance.pets [PetStats.pet == 19 ? 20 : 19] : null;

				// Random.Range with ints excludes the upper bound, so rd is 0–4 and each card
				// color array needs at least five entries.
				int rd = UnityEngine.Random.Range (0, 5);
				this.chibi_background.material.SetColor ("_Color", this.chibi_backgrounds [rd]);
				this.chibi_bar1.color = this.chibi_bars1 [rd];
				this.chibi_bar2.color = this.chibi_bars2 [rd];

				// One of the three texture overlays is chosen at random; it is tinted with the
				// palette rd picked, and the other two are hidden.
				int rd2 = UnityEngine.Random.Range (0, 3);
				this.tesel_chibi [rd2].material.SetColor ("_Color", this.chibi_tesels [rd]);
				for (int i=0; i < 3; i ++) {
						this.tesel_chibi [i].gameObject.SetActive (i == rd2);
				}

				// Description text is the character name (text id 1 + character), followed by " &
				// " and the pet name with the "Miimo " prefix removed.
				this.chibi_desc.text = Localization.GetText (1 + (int)Home.character);
				if (PetStats.pet != -1) {
						this.chibi_desc.text += " & " + PetStats.GetName (PetStats.pet).Replace ("Miimo ", string.Empty);
				}

				this.cam.gameObject.SetActive (true);

				// Pointing the camera at this texture keeps the card off the player's screen; the
				// texture is destroyed once its pixels are copied into screenShot.
				RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
				this.cam.targetTexture = rt;
				Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
				
				// Rendering and ReadPixels wait for the end of the frame, so the layout changes
				// above are in place before the camera draws.
				yield return new WaitForEndOfFrame();
				this.cam.Render();
				RenderTexture.active = rt;
				screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
				screenShot.Apply();
				this.cam.targetTexture = null;
				RenderTexture.active = null; // added to avoid errors
				Destroy(rt);

				this.cam.gameObject.SetActive (false);
				
				// Starts the two-second white flash that Update fades out.
				SocialSins.instance.fotofade = fotofadeMax;
				string caption = Localization.GetText (202);
				// The {0} in the character template is replaced by the name with trailing line
				// breaks removed. A record share instead uses text 200 and drops the character
				// template.
				caption = caption.Replace ("{0}", Localization.GetText (1 + (int)Home.character).TrimEnd (new char [] {'\r', '\n'}));
				if (_record) {
						caption = Localization.GetText (200).TrimEnd (new char [] {'\r', '\n'});
				}
				caption = caption.TrimEnd (new char [] {'\r', '\n'}) + queue;
				Debug.Log (caption);

				Audio.instance.Play (Audio.Clips.Photo);

				// The share sheet opens only after the flash and sound play. screenShot is also
				// kept in temptex, so it stays referenced after the coroutine ends.
				yield return new WaitForSeconds (2f);

				NativeShare.instance.ShareScreenshotWithText(caption,screenShot);
				SocialSins.instance.temptex = screenShot;
				RecheckAfter ();
		}

		private int sharePet = -1;
		private IEnumerator TakeBaseScreenPetShot (bool _giveRune) {
				this.tryingShare = true;
				this.takeHiResPet = false;
				
				if (_giveRune) {
						SaveCentral.SetBool("tryingSH",true);
						this.tryingSH = true;
						this.leftApp = false;
						StoreGeneral.instance.veil2.SetActive (true);
				}
				SaveCentral.SetBool("tryingShare",true);
				SaveCentral.SetInt ("shareType",2);

				this.sh_chibi.SetActive (false);
				this.sh_stats.SetActive (false);
				this.sh_pet.SetActive (true);

				// Pet card capture, like the character card. The pet sprite is copied into three
				// frames, and exactly one is shown: the very-vertical frame, then the horizontal
				// frame, then the default.
				bool horiz = PetStats.IsHorizontal((PetStats.PetEnum)sharePet);

				this.pet_pet.sprite = (sharePet != -1) ? StoreGeneral.instance.pets [sharePet] : null;
				this.pet_petH.sprite = (sharePet != -1) ? StoreGeneral.instance.pets [sharePet] : null;
				this.pet_petHalloween.sprite = (sharePet != -1) ? StoreGeneral.instance.pets [sharePet] : null;

				bool halloween = PetStats.IsVeryVertical((PetStats.PetEnum)sharePet);

				// Right-aligned pets move 0.09 left of the x saved in Awake. The very-vertical
				// sprite is based on pet_petH's saved x, not pet_pet's.
				this.pet_petHalloween.transform.position = new Vector3(this.meemoX2 + ((PetStats.IsVeryRightAligned((PetStats.PetEnum)sharePet)) ? -0.09f : 0), this.pet_petHalloween.transform.position.y, this.pet_petHalloween.transform.position.z);
				this.pet_pet.transform.position = new Vector3(this.meemoX1 + ((PetStats.IsVeryRightAligned((PetStats.PetEnum)sharePet)) ? -0.09f : 0), this.pet_pet.transform.position.y, this.pet_pet.transform.position.z);

				this.pet_petHalloween.gameObject.SetActive(halloween);
				this.pet_pet.gameObject.SetActive (!horiz && !halloween);
				this.pet_petH.gameObject.SetActive (horiz && !halloween);
			
				int rd = UnityEngine.Random.Range (0, 5);
				this.pet_background.material.SetColor ("_Color", this.pet_backgrounds [rd]);
				this.pet_circle.color = this.pet_circles [rd];
				this.pet_circle.transform.GetChild (0).GetComponent<Image> ().color = this.pet_circles[rd];

				int rd2 = UnityEngine.Random.Range (0, 3);
				// Overlay index 2 takes its tint from pet_tesels2 instead of pet_tesels, so both
				// arrays need at least five entries.
				this.tesel_pet [rd2].material.SetColor ("_Color", (rd2 == 2) ? this.pet_tesels2 [rd] : this.pet_tesels [rd]);
				for (int i=0; i < 3; i ++) {
						this.tesel_pet [i].gameObject.SetActive (i == rd2);
				}
				
				this.pet_desc.text = PetStats.GetName (sharePet);
				
				this.cam.gameObject.SetActive (true);
				
				RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
				this.cam.targetTexture = rt;
				Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
				
				yield return new WaitForEndOfFrame();
				this.cam.Render();
				RenderTexture.active = rt;
				screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
				screenShot.Apply();
				this.cam.targetTexture = null;
				RenderTexture.active = null; // added to avoid errors
				Destroy(rt);
				
				this.cam.gameObject.SetActive (false);
				
				SocialSins.instance.fotofade = fotofadeMax;
				// Text 201 is used for a newly obtained pet and text 203 otherwise. Both fill {1}
				// with the pet name.
				string caption = Localization.GetText (201);
				caption = caption.Replace ("{1}", PetStats.GetName (sharePet).TrimEnd (new char [] {'\r', '\n'}));
				if (!newPet) {
						caption = Localization.GetText (203).Replace ("{1}", PetStats.GetName (sharePet).TrimEnd (new char [] {'\r', '\n'}));
				}
				caption = caption.TrimEnd (new char [] {'\r', '\n'}) + queue;

				Audio.instance.Play (Audio.Clips.Photo);
				
				yield return new WaitForSeconds (2f);
				NativeShare.instance.ShareScreenshotWithText(caption,screenShot);
				SocialSins.instance.temptex = screenShot;
				RecheckAfter ();
		}

		/// <summary>
		/// Builds every caption variant into one string and writes it to the log: two fixed texts,
		/// the character template for seven characters, then both pet templates for pet ids 0–18.
		/// </summary>
		private void PasteAll () {
				string data = string.Empty;
				data += Localization.GetText (199) + queue + "\n\n";
				data += Localization.GetText (200) + queue + "\n\n";

				for (int i=0; i<7; i++) {
						string caption = Localization.GetText (202);
						caption = caption.Replace ("{0}", Localization.GetText (1 + i).TrimEnd (new char [] {'\r', '\n'}));
						caption = caption.TrimEnd (new char [] {'\r', '\n'}) + queue;
						data += caption + "\n";
				}
				data += "\n";
				for (int i=0; i<19; i++) {
						string caption = Localization.GetText (201);
						caption = caption.Replace ("{1}", PetStats.GetName (i).TrimEnd (new char [] {'\r', '\n'}));
						caption = caption.TrimEnd (new char [] {'\r', '\n'}) + queue;
						data += caption + "\n";
				}
				data += "\n";
				for (int i=0; i<19; i++) {
						string caption = Localization.GetText (203);
						caption = caption.Replace ("{1}", PetStats.GetName (i).TrimEnd (new char [] {'\r', '\n'}));
						caption = caption.TrimEnd (new char [] {'\r', '\n'}) + queue;
						data += caption + "\n";
				}

				Debug.Log (data);
		}

		/// <summary>
		/// Stats card capture. It fills the single-run and lifetime panels from Achievements and
		/// Stats, with distances floored or rounded to whole metres and given an "m" suffix.
		/// </summary>
		private IEnumerator TakeScreenShotStats (bool _giveRune) {
				this.rtime = -1;
				this.tryingShare = true;
				this.takeHiResStats = false;

				if (_giveRune) {
						SaveCentral.SetBool("tryingSH",true);
						this.tryingSH = true;
						this.leftApp = false;
						StoreGeneral.instance.veil2.SetActive (true);
				}
				SaveCentral.SetBool("tryingShare",true);
				SaveCentral.SetInt ("shareType",3);

				this.sh_chibi.SetActive (false);
				this.sh_stats.SetActive (true);
				this.sh_pet.SetActive (false);

				// Each value label is looked up by child path under ttr, such as "single/vl1", so
				// renaming those children in the scene breaks this lookup.
				this.ttr.Find ("single/vl1").GetComponent<Text> ().text = Achievements.GetValue(MissionManagement.Values.Points, MissionManagement.Specific.None).ToString ();
				this.ttr.Find ("single/vl2").GetComponent<Text> ().text = Achievements.GetValue (MissionManagement.Values.Points, MissionManagement.Specific.NoSavemes).ToString ();
				this.ttr.Find ("single/vl3").GetComponent<Text> ().text = Mathf.FloorToInt (Achievements.GetValue (MissionManagement.Values.Metros, MissionManagement.Specific.None)).ToString () + "m";
				this.ttr.Find ("single/vl4").GetComponent<Text> ().text = Achievements.GetValue (MissionManagement.Values.OpenPortal, MissionManagement.Specific.None).ToString ();
				this.ttr.Find ("single/vl5").GetComponent<Text> ().text = Achievements.GetValue (MissionManagement.Values.Souls, MissionManagement.Specific.None).ToString ();
		
				this.ttr.Find ("lifetime/vl1").GetComponent<Text> ().text = Achievements.GetValue (MissionManagement.Values.LifetimeGames, MissionManagement.Specific.None).ToString ();
				this.ttr.Find ("lifetime/vl2").GetComponent<Text> ().text = Achievements.GetValue (MissionManagement.Values.LifetimeMetros, MissionManagement.Specific.None).ToString () + "m";
				this.ttr.Find ("lifetime/vl3").GetComponent<Text> ().text = Achievements.GetValue (MissionManagement.Values.LifetimeSouls, MissionManagement.Specific.None).ToString ();
				this.ttr.Find ("lifetime/vl4").GetComponent<Text> ().text = Achievements.GetValue (MissionManagement.Values.LifetimeFeathers, MissionManagement.Specific.None).ToString ();
				this.ttr.Find ("lifetime/vl5").GetComponent<Text> ().text = Stats.averageMetros.ToString ("0") + "m";

				this.cam.gameObject.SetActive (true);

				RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
				this.cam.targetTexture = rt;
				Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
				
				// Unlike the other two card captures, the camera renders at once, in the same
				// frame as the layout, with no wait for the end of the frame.
				this.cam.Render();
				RenderTexture.active = rt;
				screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
				screenShot.Apply();
				this.cam.targetTexture = null;
				RenderTexture.active = null; // added to avoid errors
				Destroy(rt);

				this.cam.gameObject.SetActive (false);

				SocialSins.instance.fotofade = fotofadeMax;
				string caption = Localization.GetText (139);
				caption = caption.TrimEnd (new char [] {'\r', '\n'}) + queue;
				
				Audio.instance.Play (Audio.Clips.Photo);

				yield return new WaitForSeconds (2f);
				
				NativeShare.instance.ShareScreenshotWithText(caption,screenShot);
				SocialSins.instance.temptex = screenShot;
				RecheckAfter ();
		}

		public Transform ttr;


		private IEnumerator OpenFacebookPage () {
				// yield return null only delays by one frame; the coroutine still goes on even
				// when another attempt is pending.
				if (this.tryingFB || this.tryingTW) {
						yield return null;
				}
				// The reward attempt is armed only when preFacebook is false, meaning the page had
				// not been rewarded when TryFacebook ran. NormalFacebook sets it to true,
				// so it never arms a reward.
				if (!this.preFacebook) {
						SaveCentral.SetBool("tryingFB",true);
						this.tryingFB = true;
				}
				// OnApplicationFocus(true) sets leftApp, so once focus returns during the wait the
				// browser fallback is skipped.
				this.leftApp = false;
				Application.OpenURL("fb://page/000000000000000");
				yield return new WaitForSeconds (2f);
				if (!this.leftApp) {
						Application.OpenURL ("https://www.facebook.com/000000000000000/");
				}
				this.leftApp = false;
		}
		/// <summary>
		/// Same flow as the Facebook page, with a one-second wait and the reward armed only when
		/// preTwitter is false.
		/// </summary>
		private IEnumerator OpenTwitterPage () {
				if (this.tryingFB || this.tryingTW) {
						yield return null;
				}
				if (!this.preTwitter) {
						SaveCentral.SetBool("tryingTW",true);
						this.tryingTW = true;
				}
				this.leftApp = false;
				Application.OpenURL("twitter:///user?screen_name=ExampleStudio");
				yield return new WaitForSeconds (1f);
				if (!this.leftApp) {
						Application.OpenURL ("https://www.twitter.com/ExampleStudio/");
				}
				this.leftApp = false;
		}

		public void NormalWeb(){
			Application.OpenURL("http://gamesite.example");
		}

		public void NormalTwitter(){
				// Forcing preTwitter true opens the page without arming a Twitter reward.
				this.preTwitter = true;
				StartCoroutine (OpenTwitterPage());
		}
		
		public void NormalFacebook(){
				this.preFacebook = true;
				StartCoroutine(OpenFacebookPage());
		}
		
		/// <summary>
		/// Plain app-then-browser page opening with a one-second wait; it cancels the recheck timer
		/// and never arms a reward.
		/// </summary>
		private IEnumerator OpenFacebookPageNormal () {
			this.rtime = -1;
				this.leftApp = false;
				Application.OpenURL("fb://page/000000000000000");
				yield return new WaitForSeconds (1f);
				if (!this.leftApp) {
						Application.OpenURL ("https://www.facebook.com/000000000000000/");
				}
				this.leftApp = false;
		}
		private IEnumerator OpenTwitterPageNormal () {
			this.rtime = -1;
				this.leftApp = false;
				Application.OpenURL("twitter:///user?screen_name=ExampleStudio");
				yield return new WaitForSeconds (1f);
				if (!this.leftApp) {
						Application.OpenURL("https://twitter.com/ExampleStudio");
				}
				this.leftApp = false;
		}
		
		private bool leftApp;
		
		void OnApplicationPause(bool status) {
		}
		
		/// <summary>
		/// Regaining focus only sets leftApp. Losing focus is where the pending rewards are paid;
		/// the social, share, rate and rune rewards also need internet access.
		/// </summary>
		void OnApplicationFocus(bool status) {
				if (status) {
						this.leftApp = true;
				} else {
						bool internet = Application.internetReachability != NetworkReachability.NotReachable;

						if (this.tryingFB && !this.preFacebook && internet) {
								GiveFB ();
						}
						if (this.tryingTW && !this.preTwitter && internet) {
								GiveTW ();
						}
						if (this.tryingShare && internet) {
								GiveShare ();
						}
						if (this.tryingRate && internet) {
								GiveRate ();
						}
						if (this.tryingSH && internet) {
								GiveSH ();
						}
						if (this.tryingHH) {
								GiveHH ();
						}
						// All in-memory attempt flags are cleared either way, and the recheck is
						// cancelled. A reward that was skipped for lack of internet keeps its
						// saved flag, so a later CheckStart can still pay it.
						this.tryingRate = false;
						this.tryingFB = false;
						this.tryingTW = false;
						this.tryingSH = false;
						this.tryingHH = false;
						this.tryingShare = false;
						this.rtime = -1;
				}
		}


		/// <summary>
		/// Clears the saved rating flag and records that the game has been rated.
		/// </summary>
		private void GiveRate (){
				SaveCentral.SetBool("tryingRate",false);
				Stats.alreadyRated = true;
				AnalyticsSS.Event("Social:endrate");
		}

		/// <summary>
		/// Grants the Facebook reward and its pet egg, clears the saved flag, and shows the reward
		/// panel in its false mode.
		/// </summary>
		private void GiveFB(){
				Stats.GiveFacebook();
				SaveCentral.SetBool("tryingFB",false);
				StoreGeneral.instance.shareReward_C.Show(false);
				PetStats.PurchaseEgg((int)PetStats.PetEnum.Facebook);
				// The pet counter label is refreshed only when that screen exists and is active.
				if (StoreGeneral.instance.m_meemos != null && StoreGeneral.instance.meemos_C.isActiveAndEnabled){
						StoreGeneral.instance.meemos_C.UpdateLabel(true);
				}
				AnalyticsSS.Event("Social:endfacebook");
		}
		private void GiveTW(){
				Stats.GiveTwitter();
				SaveCentral.SetBool("tryingTW",false);
				StoreGeneral.instance.shareReward_C.Show(false);
				PetStats.PurchaseEgg((int)PetStats.PetEnum.Twitter);
				if (StoreGeneral.instance.m_meemos != null && StoreGeneral.instance.meemos_C.isActiveAndEnabled){
						StoreGeneral.instance.meemos_C.UpdateLabel(true);
				}
				AnalyticsSS.Event("Social:endtwitter");
		}

		/// <summary>
		/// Runs a cloud save check; it has no saved flag, so it is paid only from
		/// OnApplicationFocus.
		/// </summary>
		private void GiveHH(){
				CloudSave.Check(true);
		}

		/// <summary>
		/// Pays one feather for a rune share, clears the saved flag and giveRune, and shows the
		/// reward panel in its true mode.
		/// </summary>
		private void GiveSH(){
				Stats.AddFeathers (1);
				SaveCentral.SetBool("tryingSH",false);
				StoreGeneral.instance.shareReward_C.Show (true);
				this.giveRune = false;
				AnalyticsSS.Event("Social:endsharerune");
		}
		
		/// <summary>
		/// Counts a finished share. It tells the callback if that object is still active, sends
		/// analytics events and adds one to MissionManagement.extraShares.
		/// </summary>
		private void GiveShare(){
				SaveCentral.SetBool("tryingShare",false);
				if(this.callback != null && callback.activeSelf){
						this.callback.SendMessage("DoneShare");
				}
				string t = "chibi";
				int v = 0;
				// The analytics label and value come from the saved shareType, so they stay right
				// even after a restart. Pet shares report the saved lastSharePet, record shares
				// report Results.points, and stats shares report 0.
				switch(SaveCentral.GetInt ("shareType")){
				case 0:
						t = "chibi";
						v = (int) Home.character;
						break;
				case 1:
						t = "record";
						v = Results.points;
						break;
				case 2:
						t = "pet";
						v = SaveCentral.GetInt("lastSharePet");
						break;
				case 3:
						t = "stats";
						v = 0;
						break;
				}
				
				AnalyticsSS.DoEvent ("firstshare", v);
				AnalyticsSS.DoEvent ("firstshare_" + t, v);
				AnalyticsSS.Share(t, v);
				MissionManagement.extraShares++;
		}

		/// <summary>
		/// Pays out from the saved flags, so it doesn't depend on field state or internet. A rate
		/// attempt is not paid here.
		/// </summary>
		public void CheckStart(){
			if (SaveCentral.GetBool("tryingFB")) {
					GiveFB ();
			}
			if (SaveCentral.GetBool("tryingTW")) {
					GiveTW ();
			}
			if (SaveCentral.GetBool("tryingShare")) {
					GiveShare ();
			}
			if (SaveCentral.GetBool("tryingSH")) {
					GiveSH ();
			}
				// The in-memory flags are cleared and the timer stopped, so a later focus loss
				// doesn't pay the same attempt twice. The daily achievement check runs last.
				this.tryingRate = false;
				this.tryingFB = false;
				this.tryingTW = false;
				this.tryingSH = false;
				this.tryingShare = false;
				rtime = -1f;
				Achievements.CheckDay ();
		}

		#region TESTING PURPOSES
		/// <summary>
		/// Reads the whole screen at the end of the frame and shares it with the stats caption
		/// after a one-second delay, with no off-screen camera and no reward.
		/// </summary>
		private static IEnumerator CaptureScreenStats()
		{
				Debug.Log ("CAPTURING SCREEN...");

				yield return new WaitForEndOfFrame();
				
				Vector3 sc1 = Vector3.zero;
				Vector3 sc2 = new Vector3(Screen.width, Screen.height, 0);
				int width = Mathf.RoundToInt(sc2.x- sc1.x);
				int height = Mathf.RoundToInt(sc2.y - sc1.y); 
				Texture2D tex = new Texture2D(width,height, TextureFormat.RGB24, false);
				tex.ReadPixels(new Rect(sc1.x,sc1.y,width,height), 0,0);
				tex.Apply();
				
				SocialSins.instance.fotofade = fotofadeMax;
				string caption = Localization.GetText (139);
				Audio.instance.Play (Audio.Clips.Photo);
				yield return new WaitForSeconds (1f);
				caption = caption.TrimEnd (new char [] {'\r', '\n'}) + queue;
				NativeShare.instance.ShareScreenshotWithText(caption,tex);
		}

		/// <summary>
		/// Hides the pause interface and shows the logo for one frame, captures the full screen at
		/// the end of that frame, then restores both before sharing.
		/// </summary>
		private static IEnumerator CaptureScreenPause()
		{
			Debug.Log ("CAPTURING SCREEN...");
			StoreGeneral.instance.pause_C.SetInterfaceVisible (false);
			StoreGeneral.instance.hud.logo.SetActive (true);
			yield return new WaitForEndOfFrame();
			int width = Screen.width;
			int height = Screen.height; 
			Texture2D tex = new Texture2D(width,height, TextureFormat.RGB24, false);
			tex.ReadPixels(new Rect(0, 0, width, height), 0,0);
			tex.Apply();
			
			SocialSins.instance.fotofade = fotofadeMax;
			string caption = Localization.GetText (374);
			caption = caption.TrimEnd (new char [] {'\r', '\n'}) + queue;
			StoreGeneral.instance.pause_C.SetInterfaceVisible (true);
			StoreGeneral.instance.hud.logo.SetActive (false);
			Audio.instance.Play (Audio.Clips.Photo);
			NativeShare.instance.ShareScreenshotWithText(caption,tex);
		}
		#endregion
}
