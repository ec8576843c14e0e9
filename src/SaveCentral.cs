/*
 * Holds every saved game value in one dictionary keyed by name and routes typed get and set calls
 * to the Pref objects in it. Initialize must run before any other call: it creates the dictionary,
 * registers the two save counters and then all game values, forces a few values and grants pets.
 * Merge reconciles local values with the cloud save string, whose lines alternate key and value
 * and whose keys may start with a "!" override mark. It then flushes deferred writes, advances the
 * save counters, grants unlocks and writes the combined string back to the cloud save.
 * GetAllString builds that same key and value format from every registered pref.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SaveCentral {
	
	/// <summary>
	/// Holds a save-string key with its leading "!" removed, and whether the mark was present;
	/// Merge passes that flag to the pref as its override argument.
	/// </summary>
	public struct keyTrim{
		public string key;
		public bool over;
	}
	/// <summary>
	/// Identifier passed to the last Merge, kept in secure storage under "currentID".
	/// </summary>
	public static string currentID = string.Empty;
	/// <summary>
	/// Read from the plain PlayerPrefs key "mmigrated" before Initialize sets that key to 1, so it
	/// is false only when Initialize runs while the key is absent or 0.
	/// </summary>
	public static bool migrated = true;
	
	/// <summary>
	/// Stays null until Initialize, so every accessor below throws before then. Keys must be
	/// unique, because Dictionary.Add throws ArgumentException on a duplicate.
	/// </summary>
	private static Dictionary<string, Pref> prefs;
	public static bool initialized;

	/// <summary>
	/// Uses the Local rule, so a cloud value is adopted only when no local key exists. After each
	/// cloud merge it is set to one more than the larger of the two counters.
	/// </summary>
	public static PrefLong saveCount;
	/// <summary>
	/// Uses the Server rule, so it always takes the cloud value. Incremental merges compare it with
	/// saveCount.
	/// </summary>
	public static PrefLong saveCountServer;

	public static void Initialize(){
		currentID = SecPlayerPrefs.SecurePlayerPrefs.GetString("currentID", string.Empty);

		prefs = new Dictionary<string, Pref>();
		migrated = (PlayerPrefs.GetInt("mmigrated", 0) != 0);

		// Both counters are registered before everything else because Incremental merges read both
		// of them.
		saveCount = new PrefLong("saveCount", Pref.MergeType.Local, 0, false);
		prefs.Add ("saveCount", saveCount);
		saveCountServer = new PrefLong("saveCountServer", Pref.MergeType.Server, 0, false);
		prefs.Add ("saveCountServer", saveCountServer);

		// Registration has to come first, since CheckValuesEnd and CheckAfterFirst go through the
		// accessors, which throw on unknown keys.
		GameInitialize();
		CheckValuesEnd();
		CheckAfterFirst();

		initialized = true;
		// Written to plain PlayerPrefs, not secure storage, so SecurePlayerPrefs.DeleteAll in
		// Clear leaves it in place.
		PlayerPrefs.SetInt("mmigrated", 1);

	}
	private static void GameInitialize(){

		//Decretos
		prefs.Add ("version", new PrefInt("version", Pref.MergeType.Greater, 1));

		// With preload on, the stored value is read at registration; entries registered with it
		// off, such as firstPinataPopup, load on first access.
		prefs.Add ("achievement_lastDay", new PrefInt("achievement_lastDay", Pref.MergeType.Local, 1, true));
	
		prefs.Add ("colorannounce", new PrefIntIncrementalUniqueList("colorannounce", Pref.MergeType.Local, true));
		prefs.Add ("colorannounce2", new PrefIntIncrementalUniqueList("colorannounce2", Pref.MergeType.Local, true));
		prefs.Add ("extra1", new PrefBool("extra1", Pref.MergeType.Greater, false, true));
		prefs.Add ("extra2", new PrefBool("extra2", Pref.MergeType.Greater, false, true));
		prefs.Add ("boost0", new PrefInt("boost0", Pref.MergeType.Local, -1, true));
		prefs.Add ("boost1", new PrefInt("boost1", Pref.MergeType.Local, -1, true));
		prefs.Add ("boost2", new PrefInt("boost2", Pref.MergeType.Local, -1, true));
		prefs.Add ("daily", new PrefInt("daily", Pref.MergeType.Local, 0, true));
		prefs.Add ("days", new PrefInt("days", Pref.MergeType.Local, 0, true));
		prefs.Add ("fpsWarned", new PrefBool("fpsWarned", Pref.MergeType.Local, false, true));
		prefs.Add ("didShare", new PrefBoolArray("didShare", Pref.MergeType.Greater, false, 9, true));
		prefs.Add ("didPopup", new PrefBoolArray("didPopup", Pref.MergeType.Lower, true, 9, true));
		prefs.Add ("showitem", new PrefInt("showitem", Pref.MergeType.Local, -1, true));
		prefs.Add ("showskill", new PrefInt("showskill", Pref.MergeType.Local, -1, true));
		prefs.Add ("lastlrwd", new PrefInt("lastlrwd", Pref.MergeType.Greater, 0, true));
		prefs.Add ("piratepopup_partis", new PrefInt("piratepopup_partis", Pref.MergeType.Local, 0, true));

		prefs.Add ("rate_lastday", new PrefInt("rate_lastday", Pref.MergeType.Local, -1, true));
		prefs.Add ("rate_never", new PrefBool("rate_never", Pref.MergeType.Local, false, true));

		prefs.Add ("extraRunes", new PrefInt("extraRunes", Pref.MergeType.Local, 0, true));
		prefs.Add ("extraPinatas", new PrefInt("extraPinatas", Pref.MergeType.Local, 0, true));
		prefs.Add ("extraShare", new PrefInt("extraShare", Pref.MergeType.Local, 0, true));
		prefs.Add ("currentDailyMindex", new PrefInt("currentDailyMindex", Pref.MergeType.Local, -1, true));
		prefs.Add ("currentDailyMday", new PrefInt("currentDailyMday", Pref.MergeType.Local, -1, true));
		prefs.Add ("lastDayDailyShown", new PrefInt("lastDayDailyShown", Pref.MergeType.Local, -1, true));

		//OfferManager
		prefs.Add ("m_daily", new PrefInt("m_daily", Pref.MergeType.Local, 0, true));
		prefs.Add ("mLast_daily", new PrefInt("mLast_daily", Pref.MergeType.Local, 0, true));
		prefs.Add ("m", new PrefIntArray("m", Pref.MergeType.Greater, 0, 80, true));
		prefs.Add ("mLast", new PrefIntArray("mLast", Pref.MergeType.Greater, 0, 80, true));

		//NotifSS
		prefs.Add ("notifIDay", new PrefInt("notifIDay", Pref.MergeType.Local, PetStats.NowSeconds(), true));
		prefs.Add ("n_id_", new PrefIntArray("n_id_", Pref.MergeType.Local, -1, NotifSS.NotifArray().Length, true));
		prefs.Add ("n_setprize_", new PrefBoolArray("n_setprize_", Pref.MergeType.Greater, false, 14, true));

		//PetStats
		prefs.Add ("pet", new PrefIntArray("pet", Pref.MergeType.Greater, 0, PetStats.petNum, true));
		prefs.Add ("petLevel", new PrefIntArray("petLevel", Pref.MergeType.Greater, 0, PetStats.petNum, true));
		prefs.Add ("pet_cur", new PrefInt("pet_cur", Pref.MergeType.Local, -1, true));
		prefs.Add ("pet_cur2", new PrefInt("pet_cur2", Pref.MergeType.Local, -1, true));
		prefs.Add ("pet_cur3", new PrefInt("pet_cur3", Pref.MergeType.Local, -1, true));
		prefs.Add ("currentPetNotif", new PrefInt("currentPetNotif", Pref.MergeType.Local, -1, true));
		prefs.Add ("currentPetNotifT", new PrefInt("currentPetNotifT", Pref.MergeType.Local, -1, true));
		prefs.Add ("announcepet", new PrefInt("announcepet", Pref.MergeType.Local, -1, true));
		prefs.Add ("announcepetnew", new PrefBool("announcepetnew", Pref.MergeType.Local, false, true));


		//Purchases
		prefs.Add ("AN_googleAnalytics", new PrefBool("AN_googleAnalytics", Pref.MergeType.Greater, false, true));
		prefs.Add ("seenVideosP", new PrefInt("seenVideosP", Pref.MergeType.Incremental, 0, true));
		prefs.Add ("firstPinataPopup", new PrefInt("firstPinataPopup", Pref.MergeType.Lower, 15, false));
		prefs.Add ("firstPinataVideo", new PrefInt("firstPinataVideo", Pref.MergeType.Lower, 16, false));
		prefs.Add ("seenVideos", new PrefInt("seenVideos", Pref.MergeType.Local, 0, true));
		prefs.Add ("vdDate", new PrefInt("vdDate", Pref.MergeType.Local, 0, true));
		prefs.Add ("initDay", new PrefInt("initDay", Pref.MergeType.Local, 0, true));
		prefs.Add ("offerDay", new PrefInt("offerDay", Pref.MergeType.Local, 0, true));


		// Each SKU becomes its own bool entry; a SKU equal to any other key registered here would
		// make Add throw.
		string[] skus = Purchases.SkuList();
		for (int i = 0; i < skus.Length; i++){
			prefs.Add(skus[i], new PrefBool(skus[i], Pref.MergeType.Greater, false, true));
		}


		//Skilltree
		prefs.Add ("sappl", new PrefBool("sappl", Pref.MergeType.Greater, false, true));
		prefs.Add ("sklevel", new PrefIntArray("sklevel", Pref.MergeType.Greater, 0, 12, true));


		//Sharing
		prefs.Add ("tryingRate", new PrefBool("tryingRate", Pref.MergeType.Local, false, true));
		prefs.Add ("tryingShare", new PrefBool("tryingShare", Pref.MergeType.Local, false, true));
		prefs.Add ("tryingFB", new PrefBool("tryingFB", Pref.MergeType.Local, false, true));
		prefs.Add ("tryingTW", new PrefBool("tryingTW", Pref.MergeType.Local, false, true));
		prefs.Add ("tryingSH", new PrefBool("tryingSH", Pref.MergeType.Local, false, true));
		prefs.Add ("lastSharePet", new PrefInt("lastSharePet", Pref.MergeType.Local, -1, true));
		prefs.Add ("shareType", new PrefInt("shareType", Pref.MergeType.Local, 0, true));

		//Das Stats
		prefs.Add ("navidadColores", new PrefBool("navidadColores", Pref.MergeType.Greater, false, true));
		prefs.Add ("alreadyRated", new PrefBool("alreadyRated", Pref.MergeType.Greater, false, true));
		prefs.Add ("sessions", new PrefInt("sessions", Pref.MergeType.Incremental, 0, true));
		prefs.Add ("averageM", new PrefFloat("averageM", Pref.MergeType.Incremental, 0f, true));
		prefs.Add ("lastRoundM", new PrefFloat("lastRoundM", Pref.MergeType.Local, 0f, true));
		prefs.Add ("recordPointsRK", new PrefInt("recordPointsRK", Pref.MergeType.Greater, 0, true));
		prefs.Add ("recordDistanceRK", new PrefInt("recordDistanceRK", Pref.MergeType.Greater, 0, true));
		
		prefs.Add ("allColors", new PrefBool("allColors", Pref.MergeType.Greater, false, true));
		prefs.Add ("allSins", new PrefBool("allSins", Pref.MergeType.Greater, false, true));
		prefs.Add ("dPack1", new PrefBool("dPack1", Pref.MergeType.Greater, false, true));
		prefs.Add ("dPack2", new PrefBool("dPack2", Pref.MergeType.Greater, false, true));
		prefs.Add ("dPackYT", new PrefBool("dPackYT", Pref.MergeType.Greater, false, true));
		prefs.Add ("doneTwitter", new PrefBool("doneTwitter", Pref.MergeType.Greater, false, true));
		prefs.Add ("doneFacebook", new PrefBool("doneFacebook", Pref.MergeType.Greater, false, true));
		prefs.Add ("souls", new PrefInt("souls", Pref.MergeType.Incremental, 0, true));
		prefs.Add ("feathers", new PrefInt("feathers", Pref.MergeType.Incremental, 0, true));
		prefs.Add ("pinatas", new PrefInt("pinatas", Pref.MergeType.Incremental, 0, true));
		prefs.Add ("selectedChar", new PrefInt("selectedChar", Pref.MergeType.Local, 0, true));
		prefs.Add ("char", new PrefIntArray("char", Pref.MergeType.Greater, -1, 9, true));
		prefs.Add ("checkedCredits", new PrefBool("checkedCredits", Pref.MergeType.Greater, false, true));
		prefs.Add ("tutorial", new PrefBool("tutorial", Pref.MergeType.Greater, false, true));

		prefs.Add ("lastNavidad", new PrefBool("lastNavidad", Pref.MergeType.Local, false, true));

		prefs.Add ("colob_", new PrefIntArray("colob_", Pref.MergeType.Local, 0, 27, false));
		// The array is registered with preload off, and each element's default is set before its
		// content is read, so an element with nothing stored takes its colour from
		// Texturizer.IColors. That list needs at least 27 entries.
		PrefIntArray prefColor = GetPref("colob_") as PrefIntArray;
		for(int i = 0; i < 27; i++){
			prefColor.prefs[i].defaultContent = Texturizer.IColors()[i];
			int a = prefColor.prefs[i].content;
		}


		prefs.Add ("mamgicPinataNumber", new PrefInt("mamgicPinataNumber", Pref.MergeType.Incremental, 0, true));

		prefs.Add ("prevboughtchibis", new PrefString("prevboughtchibis", Pref.MergeType.Local, string.Empty, false));

		prefs.Add ("initFlowDone", new PrefBool("initFlowDone", Pref.MergeType.Greater, false, true));
		prefs.Add ("notifFire", new PrefBool("notifFire", Pref.MergeType.Greater, false, true));
		prefs.Add ("wheelShowarrow", new PrefBool("wheelShowarrow", Pref.MergeType.Greater, false, true));

		prefs.Add ("showFSExit", new PrefBool("showFSExit", Pref.MergeType.Greater, false, true));

		prefs.Add ("music", new PrefBool("music", Pref.MergeType.Local, true, true));
		prefs.Add ("sound", new PrefBool("sound", Pref.MergeType.Local, true, true));
		prefs.Add ("language", new PrefInt("language", Pref.MergeType.Local, -1, true));


		//medallas		
		prefs.Add ("firstTimePets", new PrefBool("firstTimePets", Pref.MergeType.Greater, false, true));
		prefs.Add ("firstTimeItems", new PrefBool("firstTimeItems", Pref.MergeType.Greater, false, true));
		prefs.Add ("notifGFire", new PrefBool("notifGFire", Pref.MergeType.Greater, false, true));
		prefs.Add ("wrathFire", new PrefBool("wrathFire", Pref.MergeType.Local, false, true));
		prefs.Add ("last_unlocks", new PrefIntArray("last_unlocks", Pref.MergeType.Local, -1, 5, true));
		prefs.Add ("f_unlocks", new PrefInt("f_unlocks", Pref.MergeType.Local, 0, true));


		//verions
		prefs.Add ("cloudSeq_miimos", new PrefInt("cloudSeq_miimos", Pref.MergeType.Local, 0, true));
		prefs.Add ("cloudSeq_characters", new PrefInt("cloudSeq_characters", Pref.MergeType.Local, 0, true));

		// Achievement prefs are registered under their own key field, under the same uniqueness
		// rule.
		List<PrefInt> prefsAchievements = Achievements.GetPrefs();
		for(int i = 0; i < prefsAchievements.Count; i++){
			prefs.Add (prefsAchievements[i].key, prefsAchievements[i]);
		}

	}

	public static Pref GetPref(string _key){
		// An unregistered key throws KeyNotFoundException.
		return prefs[_key];
	}

	public static int GetInt(string _key){
		// The as cast yields null when the pref is of another type, so a type mismatch surfaces as
		// a NullReferenceException.
		PrefInt pInt = prefs[_key] as PrefInt;
		return pInt.content;
	}
	public static int GetInt(string _key, int _index){
		PrefIntArray pInt = prefs[_key] as PrefIntArray;
		// The index must fall inside the array's element list.
		return pInt.prefs[_index].content;
	}

	/// <summary>
	/// A deferred value reaches storage only at the next Save.
	/// </summary>
	public static void SetInt(string _key, int _value, bool _deferred = false){
		PrefInt pInt = prefs[_key] as PrefInt;
		pInt.SetValue(_value, _deferred);
	}
	public static void SetInt(string _key, int _index, int _value, bool _deferred = false){
		PrefIntArray pInt = prefs[_key] as PrefIntArray;
		pInt.prefs[_index].SetValue(_value, _deferred);
	}

	public static float GetFloat(string _key){
		PrefFloat pFloat = prefs[_key] as PrefFloat;
		return pFloat.content;
	}

	public static void SetFloat(string _key, float _value, bool _deferred = false){
		PrefFloat pFloat = prefs[_key] as PrefFloat;
		pFloat.SetValue(_value, _deferred);
	}

	public static bool GetBool(string _key){
		PrefBool pBool = prefs[_key] as PrefBool;
		return pBool.content;
	}
	public static bool GetBool(string _key, int _index){
		PrefBoolArray pBool = prefs[_key] as PrefBoolArray;
		return pBool.prefs[_index].content;
	}

	public static void SetBool(string _key, bool _value, bool _deferred = false){
		PrefBool pBool = prefs[_key] as PrefBool;
		pBool.SetValue(_value, _deferred);
	}

	public static void SetBool(string _key, int _index, bool _value, bool _deferred = false){
		PrefBoolArray pBool = prefs[_key] as PrefBoolArray;
		pBool.prefs[_index].SetValue(_value, _deferred);
	}

	public static string GetString(string _key){
		PrefString pString = prefs[_key] as PrefString;
		return pString.content;
	}

	public static void SetString(string _key, string _value, bool _deferred = false){
		PrefString pString = prefs[_key] as PrefString;
		pString.SetValue(_value, _deferred);
	}

	public static bool HasKey(string _key){
		return prefs[_key].HasKey();
	}

	/// <summary>
	/// Writes every pending deferred value.
	/// </summary>
	public static void Save(){
		foreach(Pref key in prefs.Values){
			key.Save();
		}
	}

	/// <summary>
	/// Each pref adds its own key and value lines, so the result ends with a newline; splitting it
	/// on '\n' leaves an empty last element, which is why the loops over split lines stop at
	/// Length-1.
	/// </summary>
	public static string GetAllString(){
		string s = string.Empty;
		List<Pref> keys = new List<Pref>(prefs.Values);
		foreach(Pref key in keys){
			s += key.ToSaveString();
		}
		return s;
	}

	/// <summary>
	/// Sets the first didShare flag to true, the first didPopup flag to false and the first char
	/// entry to 1, each written immediately.
	/// </summary>
	private static void CheckValuesEnd(){
		SetBool("didShare", 0, true);
		SetBool("didPopup", 0, false);
		SetInt("char", 0, 1, false);
	}

	/// <summary>
	/// After storage is wiped, each pref drops its cached state, so reads return defaults and the
	/// next Save writes them.
	/// </summary>
	private static void Clear(){
		SecPlayerPrefs.SecurePlayerPrefs.DeleteAll();
		List<Pref> keys = new List<Pref>(prefs.Values);
		foreach(Pref key in keys){
			key.Erase();
		}
	}

	public static void Merge(string _id){
		bool isInit = false;
		if(!string.IsNullOrEmpty(_id) && _id != SaveCentral.currentID && !string.IsNullOrEmpty(SaveCentral.currentID)){
		}
		SaveCentral.currentID = _id;

		// The identifier is stored before the cloud data is read, whatever that data holds.
		SecPlayerPrefs.SecurePlayerPrefs.SetString("currentID", _id);
			if(CloudSave.ssSave!=null && !string.IsNullOrEmpty (CloudSave.ssSave.stringValue)){
			// TrimEnd on each line strips trailing whitespace such as a carriage return left by
			// CRLF line endings.
			string[] parts = CloudSave.ssSave.stringValue.Split ('\n');


			// A first line of "!" wipes all local data, and no other entries in the string are
			// read.
			if(parts[0].TrimEnd() == "!"){
				Clear();
			} else {
				int i = 0;
				// The condition keeps i+1 in range for the value read. "souls\n7\n" splits into
				// "souls", "7" and an empty string: at i 0 souls merges and returns 2, and i 2
				// equals Length-1, so the loop stops. Unknown keys skip one key and value pair.
				while(i < parts.Length-1){
					string key = parts[i].TrimEnd();
					SaveCentral.keyTrim trim = TrimKey(key);

					if(prefs.ContainsKey(trim.key)){
						// Entries merge in the order of the cloud string, so an Incremental merge
						// compares the counters as merged up to that point.
						i += prefs[trim.key].Merge(i, parts, trim.over);
					} else {
						i += 2;
					}
				}

				// Writes the deferred values left by Greater, Lower, Local and Server merges.
				Save();
			}

			if(isInit){
				CheckValuesEnd();
			}


			// A local count of 3 and a server count of 5 give 6 for both counters, and both are
			// written immediately.
			SaveCentral.saveCount.SetValue((saveCountServer.content > saveCount.content ? saveCountServer.content : saveCount.content) + 1);
			SaveCentral.saveCountServer.SetValue(saveCount.content);
		} else if(CloudSave.ssSave!=null){
			// A first upload carries the Incremental deltas in its totals: they become the base, or
			// the next merge would add them to the cloud total a second time.
			string[] own = GetAllString().Split('\n');
			// Only Incremental entries are touched; with the override flag each one takes its own
			// total as the base, with a zero delta.
			for(int i = 0; i < own.Length-1; i += 2){
				if(prefs[own[i]].merge == Pref.MergeType.Incremental) prefs[own[i]].Merge(i, own, true);
			}
		}

		// Runs whether or not a cloud save exists, so these pet grants also happen without a cloud
		// save.
		CheckUnlocksMerge();

		// The cloud copy is rewritten only when a cloud save object exists.
		if(CloudSave.ssSave != null){
			// The uploaded string carries the merged values, the advanced counters and any pets
			// just granted.
			CloudSave.ssSave.stringValue = GetAllString();
			CloudSave.Save();
		}
		CloudSave.SetProcessing(false, true);

		Stats.Reload();
	}

	/// <summary>
	/// The Cloud pet is granted whenever it is not yet available, and the Sheep pet only when
	/// hopSave holds a non-empty string. Each grant sets the pet to announce, and refreshes the
	/// store label when that label is active.
	/// </summary>
	private static void CheckUnlocksMerge(){
		if(!PetStats.PetAvailable((int)PetStats.PetEnum.Cloud)){
			PetStats.PurchaseEgg((int)PetStats.PetEnum.Cloud);
			PetStats.announcePet = (int)PetStats.PetEnum.Cloud;
			PetStats.announcePetNew = true;
			if(StoreGeneral.instance.m_meemos != null && StoreGeneral.instance.meemos_C.isActiveAndEnabled){
				StoreGeneral.instance.meemos_C.UpdateLabel(true);
			}
		}

		if(CloudSave.hopSave!=null && !string.IsNullOrEmpty (CloudSave.hopSave.stringValue) && !PetStats.PetAvailable((int)PetStats.PetEnum.Sheep)){
			PetStats.PurchaseEgg((int)PetStats.PetEnum.Sheep);
			PetStats.announcePet = (int)PetStats.PetEnum.Sheep;
			PetStats.announcePetNew = true;
			if(StoreGeneral.instance.m_meemos != null && StoreGeneral.instance.meemos_C.isActiveAndEnabled){
				StoreGeneral.instance.meemos_C.UpdateLabel(true);
			}
		}
	}


	private static void CheckAfterFirst(){
		// A pet value of 0 or less counts as not owned. With lastlrwd at 5 only BlackSheep is
		// granted; at 8 or more, Alpaca is granted as well.
		if(Stats.doneFacebook && GetInt("pet", (int)PetStats.PetEnum.Facebook) <= 0){
			SetInt("pet", (int)PetStats.PetEnum.Facebook, 1);
		}
		if(Stats.doneTwitter && GetInt("pet", (int)PetStats.PetEnum.Twitter) <= 0){
			SetInt("pet", (int)PetStats.PetEnum.Twitter, 1);
		}
		if(GetInt("lastlrwd") >= 4 && GetInt("pet", (int)PetStats.PetEnum.BlackSheep) <= 0){
			SetInt("pet", (int)PetStats.PetEnum.BlackSheep, 1);
		}
		if(GetInt("lastlrwd") >= 8 && GetInt("pet", (int)PetStats.PetEnum.Alpaca) <= 0){
			SetInt("pet", (int)PetStats.PetEnum.Alpaca, 1);
		}
	}


	/// <summary>
	/// "!souls" gives key "souls" with over true, and "souls" gives the same key with over false.
	/// Only one leading "!" is removed.
	/// </summary>
	public static keyTrim TrimKey(string _key){
		bool over = _key.StartsWith("!");
		string key = over ? _key.Substring(1) : _key;


		return new keyTrim{
			key = key,
			over = over
		};
	}
}
