/*
 * Keeps each permanent pet's state in persisted prefs and answers the rest of the game's questions
 * about pets: which are owned, which are selected in up to three slots, what each yields when
 * farmed, what an upgrade costs and how strong its skills are. Initialize must run first, because
 * it loads the prefs and builds skillChart (indexed by PetSkills value) and farmChart and
 * costChart (indexed by PetEnum value), which most other methods read. A pet's petState entry is
 * both its ownership flag and its last-collect time in seconds. Collect, OpenEgg, PurchaseEgg and
 * PayLevel change that entry or the stored level and then call CheckNotification, which uses
 * GetNext and LowerTime to keep one Android local notification timed for the soonest ready pet.
 * During a run, the pets added through AddIngamePet feed the Get...Extra and Get...Prob methods,
 * which fold those pets' skills into one number or flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using SimpleDB;
using Prime31;

//******
//* PETSTATS.CS
//* This class contains all the data about permanent pets.
//* This includes farming, acquiring, skils, costs
//*
//* ACQUIRING
//* - Pets can be acquired through flows or IAP (even if there is soul price)
//*
//* FARMING
//* You can collect Soul benefits or Rune benefits from your pets.
//* - Your pets need to be out of their soul buffer time. Can check at both ends.
//
//* SKILLS
//* Hold data about the way they should behave and what they affect.
//*
//* COSTS
//* Store data about the cost of leveling up these pets.
//* 
//******

public static class PetStats {
//####################################################//
//####################################################//

#region CLASSES_&_ENUMS

	public struct Level {
		/// <summary>
		/// text is a Localization entry whose {0} and {1} placeholders GetSkillText fills with
		/// value and secondaryValue. GetValue and GetSecondaryValue return the same two numbers for
		/// gameplay.
		/// </summary>
		public int title;
		public int text;
		public float value;
		public float secondaryValue;
	}

	/// <summary>
	/// One farm tier: the currencies GiveReward pays out, and time, the wait in hours between
	/// collections. GetRewardTime converts it to seconds, so 72 becomes 259200.
	/// </summary>
	public struct Reward {
		public int souls;
		public int feathers;
		public int pinatas;
		public float time;
	}

	/// <summary>
	/// Price of the next upgrade. A 0 field means that currency isn't charged, and GetCost returns
	/// -1 in both fields when no further level exists.
	/// </summary>
	public struct Cost{
		public int souls;
		public int feathers;
	}

	/// <summary>
	/// The integer values are the pet indices used throughout: petState, levels, farmChart and
	/// costChart are all indexed by them, and the charts are filled in this order. None (-1) stands
	/// for an empty selection slot.
	/// </summary>
	public enum PetEnum{
		None = -1,
		// Level 1
		Bedtime = 0,
		SquidPig = 1,
		Goat = 2,
		Robot = 3,
		Dragon = 4,
		Whale = 5,
		Icecream = 6,
		// Level 2
		Bear = 7,
		Frog = 8,
		Pirate = 9,
		Penguin = 10,
		Raccoon = 11,
		ElectroRat = 12,
		BlackCat = 13,
		Seal = 14,
		RoboNurse = 15,
		Vanilla = 16,
		Chocolate = 17,
		// For later update
		Halloween = 18,
		Naishys = 19,
		Dsimphony = 20,
		Polar = 21,
		Pajama = 22,
		XmasTree = 23,
		Reindeer = 24,
		Catbunny = 25,
		// Special ones
		Cow = 26,
		Tiger = 27,
		Chicken = 28,
		Purplodon = 29,
		Alpacorn = 30,
		Sheep = 31,
		BlackSheep = 32,
		Noval33t = 33,
		Rugnor = 34,
		Facebook = 35,
		Twitter = 36,
		Alpaca = 37,
		Cloud = 38,
		Zombie = 39,
		Mummy = 40,
		Wrath = 41,
		Greed = 42,
		Envy = 43,
		Lust = 44,
		Sloth = 45,
		Pride = 46,
		Gluttony = 47,
		Rudolf = 48
	}
	/// <summary>
	/// Filled by GetProductInfo. product and prProduct hold the store entry and its key for buyable
	/// pets, soulPrice and runePrice are read by BuyPet, spText is an optional localized line, and
	/// achievement is set only for a few pets.
	/// </summary>
	public struct PetProductInfo {
		public bool iap;
		public Product product;
		public Product offerProduct;
		public int soulPrice;
		public int runePrice;
		public Purchases.Products prProduct;
		public Purchases.Products prOfferProduct;
		public int achievement;
		public string spText;
	}

	/// <summary>
	/// level -1 means the skill scales with the pet's stored upgrade level. Any other value is a
	/// fixed 1-based level, which GetSkillText, GetValue and GetSecondaryValue turn into chart
	/// index level - 1.
	/// </summary>
	public struct PetSkillPair {
		public PetSkills skill;
		public int level;
	}

	/// <summary>
	/// Each member's integer value is its index into skillChart, so the members must keep their
	/// order. Skills that only have fixed wording get an empty table there.
	/// </summary>
	public enum PetSkills { 
		Fever, Magnetism, FinalDash, StartDash,
		Wings, Lucky, Clouds, Sweets, FireElementals, ExtraRune,
		KillEnemies, SpecialFever, ExtraStars, ExtraPoints, Thunder,
		Polymorph, Shield, ShieldRegen, NoGreenFire, NoAds, CoinDoubler,
		TurnStars, Hallomorph, HalloFever, Naishys, Dsimphony,
		DoubleN, DoubleD, SpreadLove, TurnHearts, TurnCookies,
		Presents, Noval33t, Rugnor, StartShield
	};

#endregion

#region VARIABLES

	public const int maxColors = 10;
	/// <summary>
	/// Equals the number of entries in every non-empty cost chart, so a stored level runs from 0 up
	/// to 7.
	/// </summary>
	public const int maxLevel = 7;
	public const float transformHeight = 4;
	public const float transformHeightUpper = 6;

	// we need to store whether petX is available
	[SerializeField]
	static PrefIntArray petState;
	/// <summary>
	/// Pets taking part in the current run. AddIngamePet fills it and Initialize replaces it with
	/// an empty list. Every skill aggregator reads it when called with its default -2 argument, and
	/// duplicates are not filtered.
	/// </summary>
	public static List<int> ingamePets;

	/// <summary>
	/// Persisted selections for the three slots, loaded in Initialize from pet_cur, pet_cur2 and
	/// pet_cur3. -1 means the slot is empty.
	/// </summary>
	private static PrefInt m_pet;
	private static PrefInt m_pet2;
	private static PrefInt m_pet3;

	/// <summary>
	/// Per-pet upgrade counts from the petLevel pref, indexed by PetEnum value. 0 means never
	/// upgraded, and the value is used directly as the index into the pet's farm tiers and cost
	/// entries.
	/// </summary>
	private static PrefIntArray levels;

	/// <summary>
	/// The count comes from the store's pet list, not from petState. Loops bounded by petNum also
	/// index petState.prefs, so both are expected to hold one entry per pet.
	/// </summary>
	public static int petNum{
		get{
			return StoreGeneral.instance.pets.Length;
		}
	}

	/// <summary>
	/// The setter silently ignores pets the player doesn't own. -1 still passes, because
	/// PetAvailable treats every negative index as available, and that is how a slot is cleared.
	/// </summary>
	public static int pet{
		set{
			if(PetAvailable(value)){
				m_pet.SetValue(value, false);
			}
		}
		get{
			return m_pet.content;
		}
	}

	/// <summary>
	/// Buffer reused by GetPinataPets on every call. Callers only get copies made with ToArray,
	/// never this list.
	/// </summary>
	private static List<int> tempPets;
	
	/// <summary>
	/// Reads -1 unless the TriplePet boost is equipped, even when a value is stored, so without the
	/// boost callers see only the main slot. The setter stores the value whether or not the boost
	/// is equipped. pet3 behaves the same way.
	/// </summary>
	public static int pet2{
		set{
			if(PetAvailable(value)){
				m_pet2.SetValue(value, false);
			}
		}
		get{
			if(!BoostsStats.equip.Contains(BoostsStats.Boost.TriplePet)){
				return -1;
			}
			return m_pet2.content;
		}
	}

	public static int pet3{
		set{
			if(PetAvailable(value)){
				m_pet3.SetValue(value, false);
			}
		}
		get{
			if(!BoostsStats.equip.Contains(BoostsStats.Boost.TriplePet)){
				return -1;
			}

			return m_pet3.content;
		}
	}

#endregion

	/// <summary>
	/// Counts owned pets. A petState entry is 0 until the pet is owned. After that it holds 1 from
	/// OpenEgg or PurchaseEgg, or a collection timestamp in seconds from Collect, so any positive
	/// value means owned.
	/// </summary>
	public static int GetPetCount(){
		int result = 0;
		
		for(int i = 0; i < petState.prefs.Length; i ++)
		{
			if(petState.prefs[i].content > 0){
				result ++;
			}
		}
		
		return result;
	}

#region PETSTATS

	/// <summary>
	/// Returns the indices of owned pets in ascending order. The array is sized by GetPetCount, so
	/// it is exactly full when every positive entry lies below petNum.
	/// </summary>
	public static int[] GetAvailablePets(){
		int[] result = new int[GetPetCount()];
		int petNumber = 0;
		
		for(int i = 0; i < petNum; i ++)
		{
			int pState = petState.prefs[i].content;
			if(pState > 0){
				result[petNumber] = i;
				petNumber ++;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Number of upgrades a pet can buy: 7 for pets with a cost chart and 0 for pets with an empty
	/// one.
	/// </summary>
	public static int PetMaxLevel(int _pet){
		return costChart[_pet].Length;
	}

	/// <summary>
	/// Counts owned pets that have bought every upgrade. The PetMaxLevel &gt; 1 test leaves out
	/// pets with no cost chart, whose stored level 0 would otherwise already meet a maximum of 0.
	/// Example: Bedtime with stored level 7 against its 7-entry chart is counted.
	/// </summary>
	public static int MaxedPets(){
		int result = 0;

		for( int i = 0; i < petNum; i ++ )
		{
			if(PetMaxLevel(i) > 1){
				if(levels.prefs[i].content >= PetMaxLevel(i) && PetAvailable(i)){
					result ++;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Builds the purchase description for a pet index. Store keys don't always match the enum
	/// name: Bedtime uses Sleepy, ElectroRat Pika, Purplodon Dino, Robot Bot, RoboNurse NurseBay
	/// and Seal BabySeal. soulPrice and runePrice keep their default of 0 in every case here, and
	/// only None or indices outside PetEnum reach the default branch.
	/// </summary>
	public static PetProductInfo GetProductInfo(int _pet){
		PetEnum petEnum = (PetEnum) _pet;

		var pI = new PetProductInfo();
		switch(petEnum){
		case PetEnum.Alpaca:
			pI.iap = false;
			// Entry 311 has a {0} placeholder filled with a per-pet number: 8 here, 10 for
			// Alpacorn and 4 for BlackSheep.
			pI.spText = Localization.GetText(311, false).Replace("{0}", "8");
			break;

		case PetEnum.Alpacorn:
			pI.iap = false;
			pI.spText = Localization.GetText(311, false).Replace("{0}", "10");
			break;

			case PetEnum.Bear:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Bear];
			pI.prProduct = Purchases.Products.Bear;
			break;

			case PetEnum.Bedtime:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Sleepy];
			pI.prProduct = Purchases.Products.Sleepy;
			break;

			case PetEnum.BlackCat:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.BlackCat];
			pI.prProduct = Purchases.Products.BlackCat;
			break;

		case PetEnum.BlackSheep:
			pI.iap = false;
			pI.spText = Localization.GetText(311, false).Replace("{0}", "4");
			break;

			case PetEnum.Catbunny:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Catbunny];
			pI.prProduct = Purchases.Products.Catbunny;
			break;


			case PetEnum.Chicken:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Chicken];
			pI.prProduct = Purchases.Products.Chicken;
			break;

			case PetEnum.Chocolate:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Chocolate];
			pI.prProduct = Purchases.Products.Chocolate;
			break;
			case PetEnum.Cow:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Cow];
			pI.prProduct = Purchases.Products.Cow;
			break;
			case PetEnum.Dragon:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Dragon];
			pI.prProduct = Purchases.Products.Dragon;
			break;
			case PetEnum.Dsimphony:
			pI.iap = true;
			// Achievement ids are set only for Naishys (56), Dsimphony (57) and Wrath through
			// Gluttony (58 to 64). Every other pet keeps 0.
			pI.achievement = 57;
			pI.product = Purchases.products[Purchases.Products.Dsimphony];
			pI.prProduct = Purchases.Products.Dsimphony;
			break;

			case PetEnum.ElectroRat:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Pika];
			pI.prProduct = Purchases.Products.Pika;
			break;
			case PetEnum.Facebook:
			pI.iap = false;
			break;

			case PetEnum.Frog:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Frog];
			pI.prProduct = Purchases.Products.Frog;
			break;

			case PetEnum.Goat:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Goat];
			pI.prProduct = Purchases.Products.Goat;
			break;

			case PetEnum.Halloween:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Halloween];
			pI.prProduct = Purchases.Products.Halloween;
			// Seasonal pets share their text entries: 214 for Halloween, Zombie and Mummy, and 422
			// for Pajama, Reindeer, XmasTree and Rudolf.
			pI.spText = Localization.GetText(214, false);
			break;

			case PetEnum.Icecream:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Icecream];
			pI.prProduct = Purchases.Products.Icecream;
			break;

			case PetEnum.Naishys:
			pI.iap = true;
			pI.achievement = 56;
			pI.product = Purchases.products[Purchases.Products.Naishys];
			pI.prProduct = Purchases.Products.Naishys;
			break;

			case PetEnum.Noval33t:
			// Noval33t and Rugnor have no store product and share text 442. Sheep uses 424 and
			// Cloud uses 455.
			pI.iap = false;
			pI.spText = Localization.GetText(442, false);
			break;

			case PetEnum.Pajama:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Pajama];
			pI.prProduct = Purchases.Products.Pajama;
			pI.spText = Localization.GetText(422, false);
			break;

			case PetEnum.Penguin:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Penguin];
			pI.prProduct = Purchases.Products.Penguin;
			break;

			case PetEnum.Pirate:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Pirate];
			pI.prProduct = Purchases.Products.Pirate;
			break;

			case PetEnum.Polar:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Polar];
			pI.prProduct = Purchases.Products.Polar;
			break;

			case PetEnum.Purplodon:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Dino];
			pI.prProduct = Purchases.Products.Dino;
			break;

			case PetEnum.Raccoon:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Raccoon];
			pI.prProduct = Purchases.Products.Raccoon;
			break;

			case PetEnum.Reindeer:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Reindeer];
			pI.prProduct = Purchases.Products.Reindeer;
			pI.spText = Localization.GetText(422, false);
			break;

			case PetEnum.RoboNurse:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.NurseBay];
			pI.prProduct = Purchases.Products.NurseBay;
			break;

			case PetEnum.Robot:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Bot];
			pI.prProduct = Purchases.Products.Bot;
			break;

		case PetEnum.Rugnor:
			pI.iap = false;
			pI.spText = Localization.GetText(442, false);
			break;

			case PetEnum.Seal:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.BabySeal];
			pI.prProduct = Purchases.Products.BabySeal;
			break;

			case PetEnum.Sheep:
			pI.iap = false;
			pI.spText = Localization.GetText(424, false);
			break;
			case PetEnum.SquidPig:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.SquidPig];
			pI.prProduct = Purchases.Products.SquidPig;
			break;
			case PetEnum.Tiger:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Tiger];
			pI.prProduct = Purchases.Products.Tiger;
			break;
			case PetEnum.Twitter:
			pI.iap = false;
			break;

			case PetEnum.Vanilla:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Vanilla];
			pI.prProduct = Purchases.Products.Vanilla;
			break;

			case PetEnum.Whale:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Whale];
			pI.prProduct = Purchases.Products.Whale;
			break;

			case PetEnum.XmasTree:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Xmastree];
			pI.prProduct = Purchases.Products.Xmastree;
			pI.spText = Localization.GetText(422, false);
			break;

		case PetEnum.Cloud:
			pI.iap = false;
			pI.spText = Localization.GetText(455, false);
			break;

		case PetEnum.Zombie:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Zombie];
			pI.prProduct = Purchases.Products.Zombie;
			pI.spText = Localization.GetText(214, false);
			break;

		case PetEnum.Mummy:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Mummy];
			pI.prProduct = Purchases.Products.Mummy;
			pI.spText = Localization.GetText(214, false);
			break;

		case PetEnum.Wrath:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Wrath];
			pI.prProduct = Purchases.Products.Wrath;
			pI.achievement = 58;
			break;

		case PetEnum.Greed:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Greed];
			pI.prProduct = Purchases.Products.Greed;
			pI.achievement = 59;
			break;

		case PetEnum.Envy:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Envy];
			pI.prProduct = Purchases.Products.Envy;
			pI.achievement = 60;
			break;

		case PetEnum.Lust:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Lust];
			pI.prProduct = Purchases.Products.Lust;
			pI.achievement = 61;
			break;

		case PetEnum.Sloth:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Sloth];
			pI.prProduct = Purchases.Products.Sloth;
			pI.achievement = 62;
			break;

		case PetEnum.Pride:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Pride];
			pI.prProduct = Purchases.Products.Pride;
			pI.achievement = 63;
			break;

		case PetEnum.Gluttony:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Gluttony];
			pI.prProduct = Purchases.Products.Gluttony;
			pI.achievement = 64;
			break;

		case PetEnum.Rudolf:
			pI.iap = true;
			pI.product = Purchases.products[Purchases.Products.Rudolf];
			pI.prProduct = Purchases.Products.Rudolf;
			pI.spText = Localization.GetText(422, false);
			break;
		
		default:
			pI.iap = false;
			break;

		}

		return pI;	
	}

	/// <summary>
	/// Creates the list on first use, so adding works even before Initialize has run. A pet added
	/// twice is evaluated twice, but the aggregators combine pets with maximum, minimum or OR, so
	/// repeats don't change their results.
	/// </summary>
	public static void AddIngamePet(int _pet){
		if(ingamePets == null){
			ingamePets = new List<int>();
		}
		ingamePets.Add(_pet);
	}

	/// <summary>
	/// Membership test against a fixed list that is rebuilt on every call. Any pet not listed,
	/// including None, gives false. IsVeryVertical and IsVeryRightAligned follow the same pattern,
	/// and Catbunny appears in both of their lists.
	/// </summary>
	public static bool IsHorizontal(PetEnum _pet){
		bool result = false;
		var horizontalPets = new PetEnum[]{
			PetEnum.Bedtime,
			PetEnum.Bear,
			PetEnum.Dragon,
			PetEnum.Frog,
			PetEnum.Goat,
			PetEnum.Raccoon,
			PetEnum.Robot,
			PetEnum.SquidPig,
			PetEnum.Whale,
			PetEnum.Polar,
			PetEnum.Alpaca,
			PetEnum.Alpacorn,
			PetEnum.BlackSheep,
			PetEnum.Tiger,
			PetEnum.Sheep,
			PetEnum.Rugnor,
			PetEnum.Noval33t,
			PetEnum.Cow,
			PetEnum.Chicken,
			PetEnum.Purplodon,
			PetEnum.Cloud,
			PetEnum.Zombie,
			PetEnum.Mummy,
			PetEnum.Wrath,
			PetEnum.Greed,
			PetEnum.Envy,
			PetEnum.Lust,
			PetEnum.Sloth,
			PetEnum.Pride,
			PetEnum.Gluttony,
			PetEnum.Rudolf
		};
		foreach(var petE in horizontalPets){
			if(petE == _pet){
				result = true;
			}
		}
		return result;
	}

	public static bool IsVeryVertical(PetEnum _pet){
		bool result = false;
		var veryVerticalPets = new PetEnum[]{
			PetEnum.Halloween,
			PetEnum.XmasTree,
			PetEnum.Reindeer,
			PetEnum.Catbunny
		};
		foreach(var petE in veryVerticalPets){
			if(petE == _pet){
				result = true;
			}
		}
		return result;
	}

	public static bool IsVeryRightAligned(PetEnum _pet){
		bool result = false;
		var veryRightAlignedPets = new PetEnum[]{
			PetEnum.Naishys,
			PetEnum.Dsimphony,
			PetEnum.Catbunny
		};
		foreach(var petE in veryRightAlignedPets){
			if(petE == _pet){
				result = true;
			}
		}
		return result;
	}

#endregion

#region PET CHANCE METHODS

	/// <summary>
	/// Chooses the pet a pinata unlock grants and updates the two prefs that steer later draws. It
	/// returns the index without marking the pet as owned. last_unlocks holds recent results,
	/// newest first. f_unlocks is raised by 1 or 2 for each owned pet drawn and resets once it
	/// reaches 30.
	/// </summary>
	public static int GetPinataPet(){
		PrefIntArray pinataPets = SaveCentral.GetPref("last_unlocks") as PrefIntArray;
		PrefInt pinataInt = SaveCentral.GetPref("f_unlocks") as PrefInt;

		List<int> petsToUnlock = new List<int>();

		List<int> blockedPets = new List<int>();

		int petC = GetPetCount();

		// Blocked mode applies when the counter has reached 30 or the player owns 5 pets or fewer.
		// In that mode, pets already owned move to a fallback list, so an unowned candidate is
		// preferred.
		bool unlockBlocked = pinataInt.content >= 30 || petC <= 5;

		int[] bPetArray = GetPinataPets();

		// A candidate that appears anywhere in the recent history is dropped outright and isn't
		// even kept as a fallback.
		foreach(var iPet in bPetArray){
			bool newPet = true;

			if(newPet){
				for(int i = 0; i < pinataPets.prefs.Length; i ++){
					// If we have this not pet in history
					if( iPet == pinataPets.prefs[i].content){
						newPet = false;
					}
				}
			}

			if(newPet && unlockBlocked && PetAvailable(iPet)){
				newPet = false;
				blockedPets.Add(iPet);
			}

			if (newPet) {
				petsToUnlock.Add(iPet);
			}
		}

		int petToUnlock;

		// We unlock a random pet from the list
		if(petsToUnlock.Count > 0){
			// Random.Range with int bounds excludes the upper bound, so any list index can be
			// drawn. The fallback list of owned pets is used only when no candidate is both
			// outside the history and acceptable in the current mode.
			petToUnlock = petsToUnlock[UnityEngine.Random.Range(0,petsToUnlock.Count)];
		} else {
			petToUnlock = blockedPets[UnityEngine.Random.Range(0,blockedPets.Count)];
		}

		// Set the history list.
		for(int i = pinataPets.prefs.Length - 1; i >= 1; i --){
			// Shifts the history one place toward the end, dropping the oldest entry, and the new
			// pick is then stored at index 0. With three slots, [A, B, C] and a pick D becomes [D,
			// A, B].
			pinataPets.prefs[i].SetValue(pinataPets.prefs[i-1].content, false);
		}

		pinataPets.prefs[0].SetValue(petToUnlock, false);

		// Reset the blocker
		// A blocked pet has been unlocked:
		if(pinataInt.content >= 30){
			// The reset runs before the increment below. A draw made at 30 or more therefore
			// restarts the count from 0 and, if the drawn pet is owned, immediately adds 1 or 2.
			pinataInt.SetValue(0, false);
		}
		// An available pet has been unlocked
		if(PetAvailable(petToUnlock)){
			// An owned draw adds 1 or 2 with equal chance, and an unowned draw leaves the counter
			// unchanged. Example: 28 plus 2 gives 30, so the next call runs in blocked mode and
			// then resets the counter.
			pinataInt.SetValue(pinataInt.content + ((UnityEngine.Random.value < 0.5f)?1:2), false);
		}

		return petToUnlock;
	}

	/// <summary>
	/// Pool for pinata draws: 22 regular pets, plus 3 more when Stats.IsHalloween is true and 4
	/// more when Stats.IsNavidad is true. Both sets can be added at once, for 29. The static list
	/// is cleared and refilled on each call, and ToArray returns an independent copy.
	/// </summary>
	public static int[] GetPinataPets(){
		if(tempPets == null){
			tempPets = new List<int>(60);
		} else {
			tempPets.Clear();
		}

		var normal = new int[]{
			(int)PetEnum.Bedtime,
			(int)PetEnum.SquidPig,
			(int)PetEnum.Goat,
			(int)PetEnum.Robot,
			(int)PetEnum.Whale,
			(int)PetEnum.Dragon,
			(int)PetEnum.Bear,
			(int)PetEnum.Polar,
			(int)PetEnum.Icecream,
			(int)PetEnum.Chocolate,
			(int)PetEnum.Vanilla,
			(int)PetEnum.Raccoon,
			(int)PetEnum.Chicken,
			(int)PetEnum.Cow,
			(int)PetEnum.Purplodon,
			(int)PetEnum.Tiger,
			(int)PetEnum.Penguin,
			(int)PetEnum.ElectroRat,
			(int)PetEnum.Catbunny,
			(int)PetEnum.Seal,
			(int)PetEnum.RoboNurse,
			(int)PetEnum.BlackCat
		};

		tempPets.AddRange(normal);

		if(Stats.IsHalloween()){
			tempPets.AddRange(new int[]{
				(int)PetEnum.Zombie,
				(int)PetEnum.Halloween,
				(int)PetEnum.Mummy});
		}

		if(Stats.IsNavidad()){
			tempPets.AddRange(new int[]{
				(int)PetEnum.XmasTree,
				(int)PetEnum.Reindeer,
				(int)PetEnum.Pajama,
				(int)PetEnum.Rudolf});
		}

		return tempPets.ToArray();
	}

	/// <summary>
	/// Same pool, returned as a fresh List that the caller may change freely.
	/// </summary>
	public static List<int> GetPinataPets2(){
		var result = new List<int>();
		result.AddRange(GetPinataPets());
		return result;
	}

	/// <summary>
	/// Mirror of GetAvailablePets: indices below petNum whose state is 0, in ascending order, in an
	/// array sized as petNum minus the owned count.
	/// </summary>
	public static int[] GetBlockedPets(){
		int[] result = new int[petNum - GetPetCount()];
		int petNumber = 0;
		
		for(int i = 0; i < petNum; i ++)
		{
			int pState = petState.prefs[i].content;
			if(pState == 0){
				result[petNumber] = i;
				petNumber ++;
			}
		}
		
		return result;
	}

#endregion

#region BUY METHODS

	/// <summary>
	/// Marks the pet owned by setting its state to 1. Because 1 reads as a timestamp near the
	/// epoch, the pet can be collected at once, and calling this on a pet already owned resets its
	/// timer the same way.
	/// </summary>
	public static void OpenEgg(int _index){
		int previous = GetAvailablePets().Length;
		petState.prefs[_index].SetValue(1, false);
		CheckNotification();
		if(previous == 0){
			// The first pet ever owned becomes the main selection. This must come after the state
			// change, because the pet setter ignores pets not yet owned.
			pet = _index;
		}
	}

	/// <summary>
	/// Unlike OpenEgg, leaves an owned pet's stored collect time untouched and never changes the
	/// selection.
	/// </summary>
	public static void PurchaseEgg(int _index){
		if(petState.prefs[_index].content < 1){
			petState.prefs[_index].SetValue(1, false);
			CheckNotification();
		}
	}

	/// <summary>
	/// Raw petState value: seconds since the epoch of the last collection, 1 after OpenEgg or
	/// PurchaseEgg, or 0 when the pet isn't owned.
	/// </summary>
	public static int GetPetTime(int _index){
		return petState.prefs[_index].content;
	}

	/// <summary>
	/// Pays the current tier only after the waiting period has passed, stamping the current time
	/// first so the next wait starts now. A pet whose reward time is 0 passes the check and
	/// receives an empty reward. CheckNotification runs even when nothing was collected.
	/// </summary>
	public static void Collect(int _index){
		int now = NowSeconds();
		if(PetAvailable(_index) && (now - GetPetTime(_index)) >= GetRewardTime(_index)){
			int seconds = PetStats.NowSeconds();
			petState.prefs[_index].SetValue(seconds, false);
		
			GiveReward(_index);
		}
		CheckNotification();
	}

	/// <summary>
	/// Counts the pets for which CollectAvailable is true, checking every index below petNum.
	/// </summary>
	public static int GetCollectableCount(){
		int result = 0;
		for(int i = 0; i < petNum; i ++){
			if(CollectAvailable(i)){
				result ++;
			}
		}
		return result;
	}

	/// <summary>
	/// Pays each non-zero currency in the tier and plays its sound. A tier with more than one
	/// currency pays all of them, and pinatas reuse the Rune clip.
	/// </summary>
	static void GiveReward(int _index){
		var reward = PetStats.GetReward(_index);

		if(reward.feathers > 0){
			Stats.AddFeathers(reward.feathers);
			Audio.instance.Play(Audio.Clips.Rune, 1f, 0f);
		}

		if(reward.souls > 0){
			Stats.AddSouls(reward.souls);
			Audio.instance.Play(Audio.Clips.Soul1, 1f, 0f);
		}

		if(reward.pinatas > 0){
			Stats.AddPinata(reward.pinatas, true);
			Audio.instance.Play(Audio.Clips.Rune, 1f, 0f);
		}
	}
#endregion

#region STATS GET METHODS

	/// <summary>
	/// Looks up the farm tier for the pet's stored level. Levels from 0 up to the tier count are
	/// accepted, and the clamp maps a level equal to the count onto the last tier. Example: Bedtime
	/// at level 2 pays 250 souls every 48 hours, and the single-tier Alpacorn pays its one tier at
	/// level 0 or 1. Empty tables, negative levels and higher levels give an all-zero reward.
	/// </summary>
	public static Reward GetReward(int _pet){
		var petData = farmChart[_pet];

		if(petData.Length > 0){
			// 
			if(levels.prefs[_pet].content >= 0 && petData.Length >= levels.prefs[_pet].content){
				var reward = petData[Mathf.Clamp(levels.prefs[_pet].content, 0, petData.Length-1)];
				return reward;
			}
		}
		
		var emptyReward = new Reward();
		emptyReward.souls			= 0;
		emptyReward.feathers        = 0;
		emptyReward.pinatas = 0;
		emptyReward.time			= 0;
		return emptyReward;
	}

	/// <summary>
	/// Converts the tier's hours into whole seconds: 48 hours gives 172800. Pets without farm data
	/// give 0.
	/// </summary>
	public static int GetRewardTime(int _index){
		return Mathf.FloorToInt(GetReward(_index).time * 60 * 60);
	}

	/// <summary>
	/// True if any pet in ingamePets has the skill in any slot, checked with the private HasSkill
	/// overload. The method loops over a copy of the list.
	/// </summary>
	public static bool HasCurrentSkill(PetSkills _skill){
		List<int> pets = new List<int>();
		foreach(var pet in ingamePets){
			pets.Add(pet);
		}

		bool result = false;
		foreach(var pet in pets){
			if(HasSkill(_skill, pet)){
				result = true;
			}
		}
		return result;
	}

#endregion

#region PET INFORMATION

	/// <summary>
	/// A pet is owned when its petState value is positive. Every negative index returns true
	/// without reading petState, which is what lets -1 through the selection setters.
	/// </summary>
	public static bool PetAvailable(int _index){
		// -1 Will not be available but is not a actual pet
		if(_index < 0){
			return true;
		}

		return (petState.prefs[_index].content > 0);
	}

	/// <summary>
	///  Returns the current date in seconds from 1/1/1970. 
	/// </summary>
	/// <returns>Number of seconds passed since 1/1/1970</returns>
	public static int NowSeconds(){
		return GetSeconds(System.DateTime.Now);
	}

	/// <summary>
	/// Converts the local time to UTC before subtracting the epoch, so the result doesn't depend on
	/// the device's time zone. The int cast truncates the fractional second.
	/// </summary>
	static int GetSeconds(System.DateTime date){
		System.DateTime beginingTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		return (int)(date.ToUniversalTime() - beginingTime).TotalSeconds;
	}

	/// <summary>
	/// Maps a skill to its generic localized description, which GetSkillText shows for pets the
	/// player doesn't own. FireElementals and StartShield have no case, so -1 is passed to
	/// Localization.GetText.
	/// </summary>
	public static string GetBaseSkillText(PetSkills _skill){
		int txt = -1;
		switch(_skill){
			case PetSkills.Clouds : txt = 178; break;
			case PetSkills.CoinDoubler : txt = 341; break;
			case PetSkills.ExtraPoints : txt = 187; break;
			case PetSkills.ExtraRune : txt = 331; break;
			case PetSkills.ExtraStars : txt = 188; break;
			case PetSkills.Fever : txt = 172; break;
			case PetSkills.FinalDash : txt = 174; break;
			case PetSkills.KillEnemies : txt = 183; break;
			case PetSkills.Lucky : txt = 177; break;
			case PetSkills.Magnetism : txt = 173; break;
			case PetSkills.NoAds : txt = 340; break;
			case PetSkills.NoGreenFire : txt = 330; break;
			case PetSkills.Polymorph : txt = 184; break;
			case PetSkills.Shield : txt = 185; break;
			case PetSkills.ShieldRegen : txt = 186; break;
			case PetSkills.SpecialFever : txt = 181; break;
			case PetSkills.StartDash : txt = 175; break;
			case PetSkills.Sweets : txt = 179; break;
			case PetSkills.Thunder : txt = 182; break;
			case PetSkills.TurnStars : txt = 180; break;
			case PetSkills.Wings : txt = 176; break;
 
			case PetSkills.HalloFever : txt = 197; break;
			case PetSkills.Hallomorph : txt = 198; break;

			case PetSkills.Naishys : txt = 401; break;
			case PetSkills.Dsimphony : txt = 402; break;
			case PetSkills.DoubleN : txt = 399; break;
			case PetSkills.DoubleD : txt = 400; break;

			case PetSkills.SpreadLove : txt = 408; break;
			case PetSkills.TurnHearts : txt = 409; break;
			case PetSkills.TurnCookies : txt = 410; break;
			case PetSkills.Presents : txt = 418; break;
			case PetSkills.Rugnor : txt = 425; break;
			case PetSkills.Noval33t : txt = 426; break;
		}
		return Localization.GetText(txt, false);
	}

	/// <summary>
	/// Maps a pet index to its name entry, and indices outside 0 to 48 use entry 0. The entries
	/// aren't strictly sequential: Vanilla (16) uses 302 and Chocolate (17) uses 301.
	/// </summary>
	public static string GetName(int _index){
		int txt = 0;
		switch(_index){
			case 0 : txt = 43; break;
			case 1 : txt = 44; break;
			case 2 : txt = 45; break;
			case 3 : txt = 46; break;
			case 4 : txt = 47; break;
			case 5 : txt = 48; break;
			case 6 : txt = 49; break;
			case 7 : txt = 292; break;
			case 8 : txt = 293; break;
			case 9 : txt = 294; break;
			case 10 : txt = 295; break;
			case 11 : txt = 296; break;
			case 12 : txt = 297; break;
			case 13 : txt = 298; break;
			case 14 : txt = 299; break;
			case 15 : txt = 300; break;
			case 16 : txt = 302; break;
			case 17 : txt = 301; break;
			case 18 : txt = 303; break;
			case 19 : txt = 397; break;
			case 20 : txt = 398; break;
			case 21 : txt = 413; break;
			case 22 : txt = 414; break;
			case 23 : txt = 415; break;
			case 24 : txt = 416; break;
			case 25 : txt = 417; break;
			case 26 : txt = 428; break;
			case 27 : txt = 429; break;
			case 28 : txt = 430; break;
			case 29 : txt = 431; break;
			case 30 : txt = 432; break;
			case 31 : txt = 433; break;
			case 32 : txt = 434; break;
			case 33 : txt = 435; break;
			case 34 : txt = 436; break;
			case 35 : txt = 437; break;
			case 36 : txt = 438; break;
			case 37 : txt = 439; break;
			case 38 : txt = 453; break;
			case 39 : txt = 458; break;
			case 40 : txt = 459; break;
			case 41 : txt = 460; break;
			case 42 : txt = 461; break;
			case 43 : txt = 462; break;
			case 44 : txt = 463; break;
			case 45 : txt = 464; break;
			case 46 : txt = 465; break;
			case 47 : txt = 466; break;
			case 48 : txt = 474; break;
		}
		return Localization.GetText(txt, false);
	}

#endregion
	// Tell me if a pet can be collected
	public static bool CollectAvailable(int _index){
		// Unlike Collect, this also requires a positive reward time, so pets without farm data are
		// never counted as collectable.
		bool result = false;
		if(PetAvailable(_index)){
			if(PetStats.GetReward(_index).time > 0){
				var last = GetPetTime(_index);
				var now = PetStats.NowSeconds();
				if((now - last) >= PetStats.GetRewardTime(_index)){
					result = true;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Must run before any other member is used, since the prefs and charts it assigns start out
	/// unset. The charts are built before CheckNotification because GetNext reads farmChart and
	/// levels through GetReward. ingamePets is replaced with an empty list last.
	/// </summary>
	public static void Initialize(){
		PetStats.petState = SaveCentral.GetPref("pet") as PrefIntArray;
		levels = SaveCentral.GetPref("petLevel") as PrefIntArray;
		m_pet = SaveCentral.GetPref("pet_cur") as PrefInt;
		m_pet2 = SaveCentral.GetPref("pet_cur2") as PrefInt;
		m_pet3 = SaveCentral.GetPref("pet_cur3") as PrefInt;

		// Notification
		currentNotifId = SaveCentral.GetPref("currentPetNotif") as PrefInt;
		currentNotifTime = SaveCentral.GetPref("currentPetNotifT") as PrefInt;

		// Announcement^2
		m_announcePet = SaveCentral.GetPref("announcepet") as PrefInt;
		m_announcePetNew = SaveCentral.GetPref("announcepetnew") as PrefBool;

		// A stored main selection that is no longer owned is reset to -1. Slots 2 and 3 aren't
		// checked here.
		if(!PetAvailable(m_pet.content)){
			m_pet.SetValue(-1, false);
		}

		PetStats.InitializeSkills();
		PetStats.InitializeFarms();
		PetStats.InitializeCosts();

		CheckNotification();

		ingamePets = new List<int>();
	}

	/// <summary>
	/// Tries souls first, then feathers, charging whichever price is positive and affordable, then
	/// opening the egg and reporting the purchase. A price of 0 means that currency isn't offered.
	/// A pet with neither price set, or with too little balance, is left unchanged.
	/// </summary>
	public static void BuyPet(int _pet){
		var pI = GetProductInfo(_pet);
		if(pI.soulPrice > 0 && Stats.souls >= pI.soulPrice){
			Stats.AddSouls(-1*pI.soulPrice);
			OpenEgg(_pet);
			AnalyticsSS.BoughtPet((PetEnum) _pet);
		}else if(pI.runePrice > 0 && Stats.feathers >= pI.runePrice){
			Stats.AddFeathers(-1*pI.runePrice);
			OpenEgg(_pet);
			AnalyticsSS.BoughtPet((PetEnum) _pet);
		}
	}

	/// <summary>
	/// Builds the farm description from the current tier. When more than one currency is present,
	/// feathers come first, then souls, then pinatas. The plural form is requested when the amount
	/// exceeds 1, {0} gets the amount and {1} the hours. Example: Bedtime at level 0 uses entry 343
	/// with 200 and 72. Returns an empty string when the tier pays nothing.
	/// </summary>
	public static string GetFarmText(int _pet){
		var reward = GetReward(_pet);
			if(reward.souls == 0 && reward.feathers == 0 && reward.pinatas == 0){
			return string.Empty;
		} else {
			int lines = 344;
			int amount = reward.feathers;
			if(reward.feathers > 0){
				lines = 344;
				amount = reward.feathers;
			} else if(reward.souls > 0){
				lines = 343;
				amount = reward.souls;
			} else if(reward.pinatas > 0){
				lines = 278;
				amount = reward.pinatas;
			}
			var text = Localization.GetText(lines, (amount>1));
			text = text.Replace("{0}", amount.ToString());
			text = text.Replace("{1}", reward.time.ToString());

			return text;
		}
	}

	/// <summary>
	/// Checks only the first two skills of the pet. Its parameters are in the reverse order of the
	/// private HasSkill(PetSkills, int) further down, and the argument order alone decides which
	/// overload is called. Here -1 isn't rejected up front; it simply finds no skills.
	/// </summary>
	public static bool HasSkill(int _pet, PetSkills _skill){
		var result = false;

		var skills = GetIngameSkills(_pet);

		if(skills.Length > 1){
			result = skills[0].skill == _skill || skills[1].skill == _skill;
		} else if(skills.Length > 0){
			result = skills[0].skill == _skill;
		}

		return result;
	}

	/// <summary>
	/// Returns a pet's skills, at most two, in a fixed order. Slot 0 is the primary skill, and slot
	/// 1 is the one GetSkillText reads when _secondary is true. Pets without a case, and None, get
	/// an empty array, and a new array is built on every call.
	/// </summary>
	public static PetSkillPair[] GetIngameSkills(int _petIndex){
		var pet = (PetStats.PetEnum) _petIndex;
		var skills = new List<PetSkillPair>();

		switch(pet){
		case PetEnum.Bedtime:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Fever,
					level = -1
				});
			break;

		case PetEnum.SquidPig:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Magnetism,
					level = -1
				});
			break;

		case PetEnum.Goat:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.FinalDash,
					level = -1
				});
			break;

		case PetEnum.Robot:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.StartDash,
					level = -1
				});
			break;

		case PetEnum.Whale:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Wings,
					level = -1
				});
			break;

		case PetEnum.Dragon:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Lucky,
					level = -1
				});
			break;

		case PetEnum.Bear:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Clouds,
					level = -1
				});
			break;

		case PetEnum.Icecream:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Magnetism,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Sweets,
					level = -1
				});
			break;

		case PetEnum.Frog:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.NoAds,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.NoGreenFire,
					level = -1
				});
			break;

		case PetEnum.Pirate:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.CoinDoubler,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraRune,
					level = -1
				});
			break;

		case PetEnum.Penguin:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.TurnStars,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.SpecialFever,
					level = -1
				});
			break;

		case PetEnum.Raccoon:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraStars,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraPoints,
					level = -1
				});
			break;

		case PetEnum.ElectroRat:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Thunder,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.KillEnemies,
					level = -1
				});
			break;

		case PetEnum.BlackCat:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Lucky,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Polymorph,
					level = -1
				});
			break;

		case PetEnum.Seal:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.StartDash,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraPoints,
					level = -1
				});
			break;

		case PetEnum.RoboNurse:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Shield,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ShieldRegen,
					level = -1
				});
			break;

		case PetEnum.Vanilla:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Wings,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Sweets,
					level = -1
				});
			break;

		case PetEnum.Chocolate:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Thunder,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Sweets,
					level = -1
				});
			break;

		case PetEnum.Halloween:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Hallomorph,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Fever,
					level = -1
				});
			break;

		case PetEnum.Naishys:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.DoubleN,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Naishys,
					level = -1
				});
			break;

		case PetEnum.Dsimphony:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.DoubleD,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Dsimphony,
					level = -1
				});
			break;

		case PetEnum.Polar:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Sweets,
					level = -1
				});
			break;
		
		case PetEnum.Pajama:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.TurnCookies,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Fever,
					level = -1
				});
			break;

		case PetEnum.XmasTree:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.TurnCookies,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Presents,
					level = -1
				});
			break;

		case PetEnum.Reindeer:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.TurnCookies,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Wings,
					level = -1
				});
			break;

		case PetEnum.Catbunny:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.FinalDash,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.TurnHearts,
					level = -1
				});
			break;

		// Special pets
		case PetEnum.Sheep:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Lucky,
					level = -1
				});
			break;

		case PetEnum.Cow:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.StartDash,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraPoints,
					level = -1
				});
			break;

		case PetEnum.Tiger:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Thunder,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.KillEnemies,
					level = -1
				});
			break;

		case PetEnum.Purplodon:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Shield,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ShieldRegen,
					level = -1
				});

			break;

		case PetEnum.Chicken:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Lucky,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Polymorph,
					level = -1
				});
			break;

		case PetEnum.Rugnor:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Rugnor,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Naishys,
					level = -1
				});
			break;

		case PetEnum.Noval33t:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Noval33t,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Dsimphony,
					level = -1
				});
			break;

		case PetEnum.BlackSheep:
			// Fixed levels are 1-based. BlackSheep's ExtraStars at level 5 reads chart index 4
			// (secondary value 2000), and its ExtraPoints at level 3 reads index 2 (10), whatever
			// the pet's stored level.
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraStars,
					level = 5
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraPoints,
					level = 3
				});
			break;

		case PetEnum.Alpaca:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraStars,
					level = 7
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraPoints,
					level = 5
				});
			break;

		case PetEnum.Alpacorn:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraStars,
					level = 8
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ExtraPoints,
					level = 8
				});
			break;

		case PetEnum.Cloud:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Clouds,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.KillEnemies,
					level = -1
				});
			break;

		case PetEnum.Zombie:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Hallomorph,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.FinalDash,
					level = -1
				});
			break;

		case PetEnum.Mummy:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Hallomorph,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.KillEnemies,
					level = -1
				});
			break;

		case PetEnum.Wrath:
			// Level 8 selects the last of the eight chart entries. Wrath's stored level stays 0
			// because it has no cost chart, so these fixed levels are what set its strength.
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Thunder,
					level = 7
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.KillEnemies,
					level = 8
				});

			break;

		case PetEnum.Greed:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Polymorph,
					level = 8
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Lucky,
					level = -1
				});

			break;

		case PetEnum.Envy:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.StartDash,
					level = 4
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.TurnStars,
					level = 4
				});

			break;

		case PetEnum.Lust:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Wings,
					level = 7
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Fever,
					level = 4
				});

			break;

		case PetEnum.Sloth:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Shield,
					level = 8
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.ShieldRegen,
					level = 8
				});

			break;

		case PetEnum.Pride:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.FinalDash,
					level = 4
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.StartDash,
					level = 4
				});

			break;

		case PetEnum.Gluttony:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.Magnetism,
					level = 7
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.SpecialFever,
					level = 8
				});

			break;

		case PetEnum.Rudolf:
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.TurnCookies,
					level = -1
				});
			skills.Add(new PetSkillPair(){
					skill = PetStats.PetSkills.StartDash,
					level = -1
				});

			break;

		}

		return skills.ToArray();
	}

	/// <summary>
	/// Returns the pet that follows slot _index's current selection in the fixed order below,
	/// wrapping to the start, or -1 when nothing can be selected. Slot 0 is the main pet and slots
	/// 1 and 2 are the extra ones. Only owned pets are candidates, and with TriplePet equipped a
	/// pet already held by another slot is skipped.
	/// </summary>
	public static int GetNextPetSelector(int _index){
		int petIndex = pet;
		if(_index == 1){
			petIndex = pet2;
		}
		if(_index == 2){
			petIndex = pet3;
		}
		// Every PetEnum value except None appears once. This order, not the enum order, is the
		// order the player cycles through.
		var petList = new int[]{
			(int)PetEnum.Pirate,
			(int)PetEnum.Frog,
			(int)PetEnum.Sheep,
			(int)PetEnum.Cloud,
			(int)PetEnum.Noval33t,
			(int)PetEnum.Rugnor,
			(int)PetEnum.Naishys,
			(int)PetEnum.Dsimphony,
			(int)PetEnum.Facebook,
			(int)PetEnum.Twitter,
			(int)PetEnum.Bedtime,
			(int)PetEnum.SquidPig,
			(int)PetEnum.Goat,
			(int)PetEnum.Robot,
			(int)PetEnum.Whale,
			(int)PetEnum.Dragon,
			(int)PetEnum.Bear,
			(int)PetEnum.Polar,
			(int)PetEnum.Icecream,
			(int)PetEnum.Chocolate,
			(int)PetEnum.Vanilla,
			(int)PetEnum.Raccoon,
			(int)PetEnum.Chicken,
			(int)PetEnum.Cow,
			(int)PetEnum.Purplodon,
			(int)PetEnum.Tiger,
			(int)PetEnum.Penguin,
			(int)PetEnum.ElectroRat,
			(int)PetEnum.Catbunny,
			(int)PetEnum.Seal,
			(int)PetEnum.RoboNurse,
			(int)PetEnum.BlackCat,
			(int)PetEnum.Halloween,
			(int)PetEnum.Zombie,
			(int)PetEnum.Mummy,
			(int)PetEnum.Rudolf,
			(int)PetEnum.Pajama,
			(int)PetEnum.XmasTree,
			(int)PetEnum.Reindeer,
			(int)PetEnum.BlackSheep,
			(int)PetEnum.Alpaca,
			(int)PetEnum.Alpacorn,
			(int)PetEnum.Wrath,
			(int)PetEnum.Greed,
			(int)PetEnum.Envy,
			(int)PetEnum.Lust,
			(int)PetEnum.Sloth,
			(int)PetEnum.Pride,
			(int)PetEnum.Gluttony
		};

		var available = new List<int>();

		foreach(var petId in petList){
			if(PetAvailable(petId)){

				var addable = true;

				if(BoostsStats.equip.Contains(BoostsStats.Boost.TriplePet)){

					// && binds tighter than ||, so this reads as three pairs: the pet fills slot
					// 0, 1 or 2, and that slot isn't the one being changed.
					if(pet == petId && _index != 0
						|| pet2 == petId && _index != 1
						|| pet3 == petId && _index != 2){
						addable = false;
					}				
				}
				
				if(addable){
					available.Add(petId);
				}
			}
		}

		if(available.Count == 0){
			return -1;
		}

		// If the current pet isn't among the candidates, for example -1, indexPet stays 0 and the
		// second candidate is returned. Example: with candidates [Pirate, Bedtime, Goat] and Goat
		// current, (2 + 1) % 3 = 0 gives Pirate. With nothing selected the result is Bedtime, and
		// with one candidate 1 % 1 returns that candidate.
		var indexPet = 0;

		for(int i = 0; i < available.Count; i ++){
			if(available[i] == petIndex){
				indexPet = i;
			}
		}

		indexPet ++;

		indexPet %= available.Count;

		return available[indexPet];
	}

	/// <summary>
	/// Finds the owned pet that will be ready soonest: among pets still waiting, the one with the
	/// fewest remaining seconds, or -1 if none is waiting. Example: a pet with 3600 seconds left
	/// and one with 600 left gives the second.
	/// </summary>
	public static int GetNext(){
		var result = -1;
		var nextTime = int.MaxValue;
		var now = PetStats.NowSeconds();
		var avPets = PetStats.GetAvailablePets();

		foreach(var pet in avPets){
			var rewardTime = GetRewardTime(pet);
			var petTime = GetPetTime(pet);

			// Pets already ready, and pets whose reward time is 0, fail this test and are never
			// candidates.
			if(now - petTime < rewardTime){
				var remainingTime = rewardTime - (NowSeconds() - petTime);

				if(remainingTime > 0 && nextTime > remainingTime){
					result = pet;
					nextTime = remainingTime;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Scheduler id and absolute time, in seconds since the epoch, of the notification last
	/// scheduled by MakeNotification. Both are loaded from prefs in Initialize.
	/// </summary>
	private static PrefInt currentNotifId = null;
	public static PrefInt currentNotifTime = null;
	public static PrefInt m_announcePet;
	public static PrefBool m_announcePetNew;

	/// <summary>
	/// Reschedules only when some pet is waiting and the stored time is either later than the
	/// soonest ready time or already past. Example: with 5000 stored and the soonest at 4000 it
	/// reschedules, but with 4000 stored and still ahead it keeps the existing one. When no pet is
	/// waiting, nothing is scheduled or cancelled here.
	/// </summary>
	public static void CheckNotification(){
		var next = GetNext();
		
		if(next >= 0){
			if(currentNotifTime.content > LowerTime() || currentNotifTime.content < NowSeconds()){
				MakeNotification(next);
			}
		}
	}

	/// <summary>
	/// Owned pet count, minus one when Icecream is owned.
	/// </summary>
	public static int GetPetNumberMission(){
		var avPets = PetStats.GetAvailablePets();

		int result = avPets.Length;

		if(PetAvailable((int)PetEnum.Icecream)){
			result --;
		}

		return result;
	}

	/// <summary>
	/// Absolute time at which the soonest waiting pet becomes ready: now plus the smallest positive
	/// remaining time. It stays int.MaxValue when no pet is waiting, which makes the first
	/// comparison in CheckNotification false.
	/// </summary>
	static int LowerTime(){
		var nextTime = int.MaxValue;
		var avPets = PetStats.GetAvailablePets();
		bool modified = false;

		foreach(var pet in avPets){
			var rewardTime = GetRewardTime(pet);
			var petTime = GetPetTime(pet);

			var remainingTime = rewardTime - (NowSeconds() - petTime);

			if(remainingTime > 0 && remainingTime < nextTime){
				nextTime = remainingTime;
				modified = true;
			}
		}

		// The current time is added only when a wait was found, so int.MaxValue is returned
		// unchanged rather than pushed past its range.
		if(modified){
			nextTime += NowSeconds();
		}

		return nextTime;
	}

	/// <summary>
	/// Replaces the pending local notification with one timed for the soonest ready pet, and
	/// records its id and time. _index is only the builder's initial name and the return value when
	/// nothing is scheduled; otherwise the scheduler's id replaces it.
	/// </summary>
	public static int MakeNotification(int _index){
		var notificationName = _index;
		var next = GetNext();
		// Calculate Remaining time


		if(next >= 0){
			var lowerTime = LowerTime();
			var remainingTime = lowerTime - NowSeconds();

			// Make notification
			SA_Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
			// Every local notification the manager holds is cancelled just before this, so
			// afterward only this one is pending. Title and body come from entries 268 and 269,
			// and remainingTime is the delay derived from LowerTime.
			AndroidNotificationBuilder andNotificationBuilder = new AndroidNotificationBuilder (notificationName, Localization.GetText(268, false), 
				Localization.GetText(269, false), remainingTime);
				
			andNotificationBuilder.SetIconName ("heart");
			andNotificationBuilder.SetLargeIcon ("heart");
			andNotificationBuilder.SetSilentNotification();
			notificationName = SA_Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification (andNotificationBuilder);

			// Storing the absolute time lets CheckNotification later tell whether this
			// notification is still the soonest or already past.
			currentNotifId.SetValue(notificationName, false);
			currentNotifTime.SetValue(lowerTime, false);

			Debug.Log ("Set Pet Notification to: " + remainingTime);
		}else{
			SA_Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
		}

		// Runs on both paths, after scheduling or after cancelling, as does setting
		// StoreGeneral.checkNotif.
		NotifSS.Reprogram();

		StoreGeneral.checkNotif = true;

		return notificationName;
	}

	/// <summary>
	/// Pass-through to the announcepet pref loaded in Initialize. announcePetNew wraps
	/// announcepetnew the same way.
	/// </summary>
	public static int announcePet{
		get{
			return m_announcePet.content;
		}
		set{
			m_announcePet.SetValue(value, false);
		}
	}

	public static bool announcePetNew{
		get{
			return m_announcePetNew.content;
		}
		set{
			m_announcePetNew.SetValue(value, false);
		}
	}

	/// <summary>
	/// Bounds-checked read of the stored upgrade count. Out-of-range indices, including -1, give 0.
	/// </summary>
	public static int GetLevel(int _index){
		int result = 0;

		if(_index >= 0 && _index < levels.prefs.Length){
			result = PetStats.levels.prefs[_index].content;
		}

		return result;
	}

#region #### INITIALIZE DATA ####

	// CHART: Turn on boost

	private static List<Level[]> skillChart;
	/// <summary>
	/// Builds skillChart with one entry per PetSkills member from Fever through Rugnor, in enum
	/// order, so (int)skill is the index. Most tables have 8 entries, so stored levels 0 to 7 map
	/// onto them directly. FireElementals and Shield have 7 and rely on the clamps in GetSkillText,
	/// GetValue and GetSecondaryValue.
	/// </summary>
	public static void InitializeSkills(){
		skillChart = new List<Level[]>();

		skillChart.Add (new Level[8]{
			new Level(){text = 322, value = 0.5f},
			new Level(){text = 322, value = 1f},
			new Level(){text = 322, value = 1.5f},
			new Level(){text = 322, value = 2f},
			new Level(){text = 322, value = 2.5f},
			new Level(){text = 322, value = 3f},
			new Level(){text = 322, value = 3.5f},
			new Level(){text = 322, value = 4f}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 323, value = 0.5f},
			new Level(){text = 323, value = 1f},
			new Level(){text = 323, value = 1.5f},
			new Level(){text = 323, value = 2f},
			new Level(){text = 323, value = 2.5f},
			new Level(){text = 323, value = 3f},
			new Level(){text = 323, value = 4f},
			new Level(){text = 323, value = 5f}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 324, value = 50},
			new Level(){text = 324, value = 100},
			new Level(){text = 324, value = 250},
			new Level(){text = 324, value = 400},
			new Level(){text = 324, value = 550},
			new Level(){text = 324, value = 700},
			new Level(){text = 324, value = 850},
			new Level(){text = 324, value = 1000}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 325, value = 50},
			new Level(){text = 325, value = 100},
			new Level(){text = 325, value = 250},
			new Level(){text = 325, value = 400},
			new Level(){text = 325, value = 550},
			new Level(){text = 325, value = 700},
			new Level(){text = 325, value = 850},
			new Level(){text = 325, value = 1000}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 326, value = 0.5f},
			new Level(){text = 326, value = 1f},
			new Level(){text = 326, value = 1.5f},
			new Level(){text = 326, value = 2f},
			new Level(){text = 326, value = 2.5f},
			new Level(){text = 326, value = 3f},
			new Level(){text = 326, value = 4f},
			new Level(){text = 326, value = 5f}
		});
		// Lucky (index 5) has no table, and GetSkillText gives it fixed wording.
		skillChart.Add(new Level[0]);

		skillChart.Add (new Level[8]{
			new Level(){text = 328, value = 3},
			new Level(){text = 328, value = 5},
			new Level(){text = 328, value = 8},
			new Level(){text = 328, value = 10},
			new Level(){text = 328, value = 12},
			new Level(){text = 328, value = 14},
			new Level(){text = 328, value = 16},
			new Level(){text = 328, value = 20}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 329, value = 3},
			new Level(){text = 329, value = 5},
			new Level(){text = 329, value = 8},
			new Level(){text = 329, value = 10},
			new Level(){text = 329, value = 12},
			new Level(){text = 329, value = 14},
			new Level(){text = 329, value = 16},
			new Level(){text = 329, value = 20}
		});
		skillChart.Add (new Level[7]{
			new Level(){text = 120, value = 1},
			new Level(){text = 120, value = 2},
			new Level(){text = 120, value = 3},
			new Level(){text = 120, value = 5},
			new Level(){text = 120, value = 7},
			new Level(){text = 120, value = 8},
			new Level(){text = 120, value = 10}
		});
		skillChart.Add (new Level[0]);

		skillChart.Add (new Level[8]{
			new Level(){text = 336, value = 3},
			new Level(){text = 336, value = 5},
			new Level(){text = 336, value = 8},
			new Level(){text = 336, value = 10},
			new Level(){text = 336, value = 12},
			new Level(){text = 336, value = 14},
			new Level(){text = 336, value = 16},
			new Level(){text = 336, value = 20}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 332, value = 1},
			new Level(){text = 332, value = 2},
			new Level(){text = 332, value = 3},
			new Level(){text = 332, value = 4},
			new Level(){text = 332, value = 5},
			new Level(){text = 332, value = 6},
			new Level(){text = 332, value = 8},
			new Level(){text = 332, value = 10}
		});
		// ExtraStars: value stays at 50 while secondaryValue falls from 4000 to 500. GetExtraCoins
		// takes the largest value and the smallest secondaryValue across pets.
		skillChart.Add (new Level[8]{
			new Level(){text = 333, value = 50, secondaryValue = 4000},
			new Level(){text = 333, value = 50, secondaryValue = 3500},
			new Level(){text = 333, value = 50, secondaryValue = 3000},
			new Level(){text = 333, value = 50, secondaryValue = 2500},
			new Level(){text = 333, value = 50, secondaryValue = 2000},
			new Level(){text = 333, value = 50, secondaryValue = 1500},
			new Level(){text = 333, value = 50, secondaryValue = 1000},
			new Level(){text = 333, value = 50, secondaryValue = 500}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 334, value = 3},
			new Level(){text = 334, value = 5},
			new Level(){text = 334, value = 10},
			new Level(){text = 334, value = 15},
			new Level(){text = 334, value = 20},
			new Level(){text = 334, value = 25},
			new Level(){text = 334, value = 30},
			new Level(){text = 334, value = 40}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 335, value = 0.5f},
			new Level(){text = 335, value = 1f},
			new Level(){text = 335, value = 1.5f},
			new Level(){text = 335, value = 2f},
			new Level(){text = 335, value = 2.5f},
			new Level(){text = 335, value = 3f},
			new Level(){text = 335, value = 4f},
			new Level(){text = 335, value = 5f}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 337, value = 1f},
			new Level(){text = 337, value = 2f},
			new Level(){text = 337, value = 4f},
			new Level(){text = 337, value = 5f},
			new Level(){text = 337, value = 6f},
			new Level(){text = 337, value = 7f},
			new Level(){text = 337, value = 8f},
			new Level(){text = 337, value = 10f}
		});
		skillChart.Add (new Level[7]{
			new Level(){text = 338, value = 1f},
			new Level(){text = 338, value = 1f},
			new Level(){text = 338, value = 1f},
			new Level(){text = 338, value = 1f},
			new Level(){text = 338, value = 1f},
			new Level(){text = 338, value = 1f},
			new Level(){text = 338, value = 1f}
		});
		// ShieldRegen values fall as the level rises, from 100 to 60, and GetPShieldRegeneration
		// keeps the smallest across pets.
		skillChart.Add (new Level[8]{
			new Level(){text = 339, value = 100},
			new Level(){text = 339, value = 90},
			new Level(){text = 339, value = 85},
			new Level(){text = 339, value = 80},
			new Level(){text = 339, value = 75},
			new Level(){text = 339, value = 70},
			new Level(){text = 339, value = 65},
			new Level(){text = 339, value = 60}
		});
		// NoGreenFire, NoAds and CoinDoubler (indices 18 to 20) have no tables; their texts are
		// fixed.
		skillChart.Add(new Level[0]);
		skillChart.Add(new Level[0]);
		skillChart.Add(new Level[0]);

		skillChart.Add (new Level[8]{
			new Level(){text = 342, value = 3},
			new Level(){text = 342, value = 5},
			new Level(){text = 342, value = 8},
			new Level(){text = 342, value = 10},
			new Level(){text = 342, value = 12},
			new Level(){text = 342, value = 14},
			new Level(){text = 342, value = 16},
			new Level(){text = 342, value = 20}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 277, value = 3},
			new Level(){text = 277, value = 5},
			new Level(){text = 277, value = 8},
			new Level(){text = 277, value = 10},
			new Level(){text = 277, value = 12},
			new Level(){text = 277, value = 14},
			new Level(){text = 277, value = 16},
			new Level(){text = 277, value = 20}
		});
		// Six empty tables cover HalloFever through SpreadLove (indices 23 to 28), so TurnHearts
		// and TurnCookies land at 29 and 30.
		skillChart.Add(new Level[0]);
		skillChart.Add(new Level[0]);
		skillChart.Add(new Level[0]);
		skillChart.Add(new Level[0]);
		skillChart.Add(new Level[0]);
		skillChart.Add(new Level[0]);

		skillChart.Add (new Level[8]{
			new Level(){text = 412, value = 3},
			new Level(){text = 412, value = 5},
			new Level(){text = 412, value = 8},
			new Level(){text = 412, value = 10},
			new Level(){text = 412, value = 12},
			new Level(){text = 412, value = 14},
			new Level(){text = 412, value = 16},
			new Level(){text = 412, value = 20}
		});
		skillChart.Add (new Level[8]{
			new Level(){text = 411, value = 3},
			new Level(){text = 411, value = 5},
			new Level(){text = 411, value = 8},
			new Level(){text = 411, value = 10},
			new Level(){text = 411, value = 12},
			new Level(){text = 411, value = 14},
			new Level(){text = 411, value = 16},
			new Level(){text = 411, value = 20}
		});
		// Presents, Noval33t and Rugnor (indices 31 to 33) close the chart with empty tables.
		skillChart.Add(new Level[0]);
		skillChart.Add(new Level[0]);
		skillChart.Add(new Level[0]);
	}

	private static List<Reward[]> farmChart;
	/// <summary>
	/// Builds farmChart in PetEnum order, with one entry per pet. Only Bedtime through Whale, Bear,
	/// Dsimphony and Alpacorn have tiers, and the rest stay empty so GetReward pays nothing. Within
	/// a table, index i is the tier for stored level i, and time is in hours.
	/// </summary>
	public static void InitializeFarms(){
		farmChart = new List<Reward[]>();

		// Beginners
		farmChart.Add (new Reward[8] {
			new Reward(){souls = 200, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 250, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 250, feathers = 0, pinatas = 0, time = 48},
			new Reward(){souls = 250, feathers = 0, pinatas = 0, time = 32},
			new Reward(){souls = 250, feathers = 0, pinatas = 0, time = 24},
			new Reward(){souls = 250, feathers = 0, pinatas = 0, time = 16},
			new Reward(){souls = 250, feathers = 0, pinatas = 0, time = 12},
			new Reward(){souls = 250, feathers = 0, pinatas = 0, time = 8}
		});
		farmChart.Add (new Reward[8] {
			new Reward(){souls = 250, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 300, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 300, feathers = 0, pinatas = 0, time = 48},
			new Reward(){souls = 300, feathers = 0, pinatas = 0, time = 32},
			new Reward(){souls = 300, feathers = 0, pinatas = 0, time = 24},
			new Reward(){souls = 300, feathers = 0, pinatas = 0, time = 16},
			new Reward(){souls = 300, feathers = 0, pinatas = 0, time = 12},
			new Reward(){souls = 300, feathers = 0, pinatas = 0, time = 8}
		});
		farmChart.Add (new Reward[8] {
			new Reward(){souls = 300, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 350, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 350, feathers = 0, pinatas = 0, time = 48},
			new Reward(){souls = 350, feathers = 0, pinatas = 0, time = 32},
			new Reward(){souls = 350, feathers = 0, pinatas = 0, time = 24},
			new Reward(){souls = 350, feathers = 0, pinatas = 0, time = 16},
			new Reward(){souls = 350, feathers = 0, pinatas = 0, time = 12},
			new Reward(){souls = 350, feathers = 0, pinatas = 0, time = 8}
		});
		farmChart.Add (new Reward[8] {
			new Reward(){souls = 400, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 500, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 500, feathers = 0, pinatas = 0, time = 48},
			new Reward(){souls = 500, feathers = 0, pinatas = 0, time = 32},
			new Reward(){souls = 500, feathers = 0, pinatas = 0, time = 24},
			new Reward(){souls = 500, feathers = 0, pinatas = 0, time = 16},
			new Reward(){souls = 500, feathers = 0, pinatas = 0, time = 12},
			new Reward(){souls = 500, feathers = 0, pinatas = 0, time = 8}
		});
		// Dragon's table pays 2500 souls at level 0 and switches to feathers from level 1. The
		// wait drops to 12 hours at level 4, then rises to 24 when the amount becomes 3 at level
		// 5.
		farmChart.Add (new Reward[8] {
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 72},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 48},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 24},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 12},
			new Reward(){souls = 0, feathers = 3, pinatas = 0, time = 24},
			new Reward(){souls = 0, feathers = 3, pinatas = 0, time = 12},
			new Reward(){souls = 0, feathers = 3, pinatas = 0, time = 8}
		});
		farmChart.Add (new Reward[8] {
			new Reward(){souls = 2000, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 48},
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 32},
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 24},
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 16},
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 12},
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 8}
		});
		farmChart.Add (new Reward[0]);
		// SOLO UNO:
		farmChart.Add (new Reward[8] {
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 72},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 48},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 24},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 12},
			new Reward(){souls = 0, feathers = 3, pinatas = 0, time = 24},
			new Reward(){souls = 0, feathers = 3, pinatas = 0, time = 12},
			new Reward(){souls = 0, feathers = 3, pinatas = 0, time = 8}
		});


		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);

		farmChart.Add (new Reward[8] {
			new Reward(){souls = 2500, feathers = 0, pinatas = 0, time = 72},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 72},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 48},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 24},
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 12},
			new Reward(){souls = 0, feathers = 3, pinatas = 0, time = 24},
			new Reward(){souls = 0, feathers = 3, pinatas = 0, time = 12},
			new Reward(){souls = 0, feathers = 3, pinatas = 0, time = 8}
		});

		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);

		// Single-tier table at index 30 (Alpacorn). GetReward clamps any accepted level onto this
		// one tier.
		farmChart.Add (new Reward[] {
			new Reward(){souls = 0, feathers = 1, pinatas = 0, time = 72}
		});
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);
		farmChart.Add (new Reward[0]);

	}

	/// <summary>
	/// Price of the next upgrade, read at the stored level. Example: Bedtime costs 500 souls at
	/// level 0 and 40 feathers at level 6. At level 7, or for any pet with an empty chart, both
	/// fields are -1.
	/// </summary>
	public static Cost GetCost(int _index){
		if(levels.prefs[_index].content >= costChart[_index].Length){
			return new Cost(){
				souls = -1,
				feathers = -1
			};
		}

		return costChart[_index][levels.prefs[_index].content];
	}

	/// <summary>
	/// Charges and applies one upgrade only when a next level exists and every positive price is
	/// covered. Both currencies are deducted, although at most one is non-zero in the charts, and
	/// then the stored level goes up by one. CheckNotification runs either way, since a new level
	/// can change the farm wait.
	/// </summary>
	public static void PayLevel(int _index){
		var cost = GetCost(_index);

		bool blocked  = false;

		if(cost.souls < 0 || cost.feathers < 0){
			blocked = true;
		}

		// && binds before ||, so the upgrade is blocked when either positive price exceeds the
		// matching balance.
		if(cost.souls > 0 && cost.souls > Stats.souls
			|| cost.feathers > 0 && cost.feathers > Stats.feathers){
			blocked = true;
		}

		if(!blocked){
			Stats.AddSouls(-1*cost.souls);
			Stats.AddFeathers(-1*cost.feathers);
			levels.prefs[_index].SetValue(levels.prefs[_index].content + 1, false);
			AnalyticsSS.PetLeveled((PetEnum) _index);
		}

		PetStats.CheckNotification();
	}

	private static List<Cost[]> costChart;
	/// <summary>
	/// Builds costChart in PetEnum order, where entry i is the price of going from level i to i +
	/// 1. Empty arrays mark pets that can't be upgraded, and PetMaxLevel, MaxedPets and GetCost all
	/// read these lengths.
	/// </summary>
	public static void InitializeCosts(){
		costChart = new List<Cost[]>();
		// Bedtime
		costChart.Add (new Cost[7] {
			new Cost(){souls = 500, feathers = 0},
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// SquidPig
		costChart.Add (new Cost[7] {
			new Cost(){souls = 500, feathers = 0},
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Goat
		costChart.Add (new Cost[7] {
			new Cost(){souls = 500, feathers = 0},
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Robot
		costChart.Add (new Cost[7] {
			new Cost(){souls = 500, feathers = 0},
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Dragon
		costChart.Add (new Cost[7] {
			new Cost(){souls = 500, feathers = 0},
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Whale
		costChart.Add (new Cost[7] {
			new Cost(){souls = 500, feathers = 0},
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Icecream
		costChart.Add (new Cost[7] {
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 50000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Bear
		costChart.Add (new Cost[7] {
			new Cost(){souls = 500, feathers = 0},
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Frog
		costChart.Add (new Cost[0]);
		// Pirate
		costChart.Add (new Cost[0]);
		// Penguin
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Raccoon
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// ElectroRat
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// BlackCat
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Seal
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// RoboNurse
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Vanilla
		costChart.Add (new Cost[7] {
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 50000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Chocolate
		costChart.Add (new Cost[7] {
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 50000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Halloween
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Naishys
		costChart.Add (new Cost[0]);
		// Dsimphony
		costChart.Add (new Cost[0]);
		// Polar
		costChart.Add (new Cost[7] {
			new Cost(){souls = 1000, feathers = 0},
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 25000, feathers = 0},
			new Cost(){souls = 50000, feathers = 0},
			new Cost(){souls = 0, feathers = 40}
		});
		// Pajama
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Xmas tree
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Reindeer
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Catbunny
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Cow
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Tiger
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Chicken
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Dino
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Alpacorn, Sheep, Black Sheep, Noval33t, Rugnor, Facebook, Twitter, Alpaca
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		// Cloud
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Zombie
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Mummy
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});
		// Wrath, Greed, Envy, Lust, Sloth, Pride, Gluttony
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		costChart.Add (new Cost[0]);
		// Rudolf
		costChart.Add (new Cost[7] {
			new Cost(){souls = 2500, feathers = 0},
			new Cost(){souls = 5000, feathers = 0},
			new Cost(){souls = 10000, feathers = 0},
			new Cost(){souls = 20000, feathers = 0},
			new Cost(){souls = 40000, feathers = 0},
			new Cost(){souls = 0, feathers = 40},
			new Cost(){souls = 0, feathers = 50}
		});

	}

#endregion

#region #### PUBLIC CALCULATIONS ####

	/// <summary>
	/// Checks every skill of the pet, after rejecting -1 (an empty slot) first. All the aggregators
	/// below call this overload.
	/// </summary>
	private static bool HasSkill(PetSkills _skill, int _pet){
		if(_pet == -1){
			return false;
		}

		var skills = GetIngameSkills(_pet);
		bool result = false;
		
		foreach(var skill in skills){
			result = result || (skill.skill == _skill);
		}
		
		return result;
	}


	/// <summary>
	/// Preview of the text one level up, clamped so a maxed pet shows its last level. Pets with no
	/// cost chart clamp to 0.
	/// </summary>
	public static string GetNextSkillText(int _pet, bool _secondary = false){
		int level = Mathf.Clamp(PetStats.levels.prefs[_pet].content + 1, 0, PetMaxLevel(_pet));
		return GetSkillText(_pet, level, _secondary);
	}

	/// <summary>
	/// Text for the pet's current stored level.
	/// </summary>
	public static string GetSkillText(int _pet, bool _secondary = false){
		return GetSkillText(_pet, PetStats.levels.prefs[_pet].content, _secondary);
	}

	/// <summary>
	/// _secondary selects the pet's second skill, so it expects a pet with two. Unowned pets get
	/// the generic text, skills with fixed wording return early, and the rest fill the chart text
	/// for the chosen level.
	/// </summary>
	public static string GetSkillText(int _pet, int _level, bool _secondary = false){

		if(PetStats.GetIngameSkills(_pet).Length == 0){
			return string.Empty;
		}

		var _skill = PetStats.GetIngameSkills(_pet)[_secondary ? 1 : 0].skill;

		string result = string.Empty;

		if(!PetAvailable(_pet)){
			return GetBaseSkillText(_skill);
		}

		if(_skill == PetSkills.NoAds){
			result = Localization.GetText(340, false);
			return result;
		}
		if(_skill == PetSkills.CoinDoubler){
			result = Localization.GetText(341, false);
			return result;
		}
		if(_skill == PetSkills.NoGreenFire){
			result = Localization.GetText(330, false);
			return result;
		}
		if(_skill == PetSkills.ExtraRune){
			result = Localization.GetText(331, false);
			return result;
		}
		if(_skill == PetSkills.Lucky){
			result = Localization.GetText(327, false);
			return result;
		}
		if(_skill == PetSkills.Naishys){
			result = Localization.GetText(401, false);
			return result;
		}
		if(_skill == PetSkills.Dsimphony){
			result = Localization.GetText(402, false);
			return result;
		}
		if(_skill == PetSkills.Noval33t){
			result = Localization.GetText(426, false);
			return result;
		}
		if(_skill == PetSkills.Rugnor){
			result = Localization.GetText(425, false);
			return result;
		}
		if(_skill == PetSkills.DoubleN){
			result = Localization.GetText(399, false);
			return result;
		}
		if(_skill == PetSkills.DoubleD){
			result = Localization.GetText(400, false);
			return result;
		}
		if(_skill == PetSkills.SpreadLove){
			result = Localization.GetText(408, false);
			return result;
		}
		if(_skill == PetSkills.HalloFever){
			result = Localization.GetText(197, false);
			return result;
		}
		if(_skill == PetSkills.Presents){
			result = Localization.GetText(418, false);
			return result;
		}

		// A fixed level from GetIngameSkills overrides _level and is converted from 1-based to an
		// index. If both slots hold this skill, slot 1 wins.
		var sk = PetStats.GetIngameSkills(_pet);
		
		int level = _level;
		if(sk.Length > 0 && sk[0].skill == _skill && sk[0].level > -1){
			level = sk[0].level - 1;
		}
		if(sk.Length > 1 && sk[1].skill == _skill && sk[1].level > -1){
			level = sk[1].level - 1;
		}
		
		// Example: Bedtime at stored level 2 reads Fever index 2, which is text 322 with {0} =
		// 1.5. The clamp keeps the index inside the table, and float.ToString formats with the
		// current culture.
		var levelSkill = skillChart[(int) _skill][Mathf.Clamp(level, 0, skillChart[(int)_skill].Length - 1)];
		result = Localization.GetText(levelSkill.text, false);
		result = result.Replace("{0}", levelSkill.value.ToString());
		result = result.Replace("{1}", levelSkill.secondaryValue.ToString());
		return result;
	}

	/// <summary>
	/// Picks the level the same way as GetSkillText, but here the stored level is clamped to the
	/// table while a fixed level is used as level - 1 without a clamp. Returns 0 for -1. Example:
	/// Lust's Fever at fixed level 4 reads index 3, which is 2.0.
	/// </summary>
	static float GetValue (PetSkills _skill, int _pet)
	{
		if(_pet == -1){
			return 0;
		}

		var skills = GetIngameSkills(_pet);
		int level = Mathf.Clamp(PetStats.levels.prefs[_pet].content, 0, skillChart[(int) _skill].Length - 1);
		if(skills.Length > 0 && skills[0].skill == _skill && skills[0].level > -1){
			level = skills[0].level - 1;
		}
		if(skills.Length > 1 && skills[1].skill == _skill && skills[1].level > -1){
			level = skills[1].level - 1;
		}

		var levelSkill = skillChart[(int) _skill][level];
		return levelSkill.value;
	}

	/// <summary>
	/// Same as GetValue but returns secondaryValue, which only the ExtraStars table fills, so other
	/// skills give 0.
	/// </summary>
	static float GetSecondaryValue (PetSkills _skill, int _pet)
	{
		if(_pet == -1){
			return 0;
		}

		var skills = GetIngameSkills(_pet);
		int level = Mathf.Clamp(PetStats.levels.prefs[_pet].content, 0, skillChart[(int) _skill].Length - 1);
		if(skills.Length > 0 && skills[0].skill == _skill && skills[0].level > -1){
			level = skills[0].level - 1;
		}
		if(skills.Length > 1 && skills[1].skill == _skill && skills[1].level > -1){
			level = skills[1].level - 1;
		}
		
		var levelSkill = skillChart[(int) _skill][level];
		return levelSkill.secondaryValue;
	}

	/// <summary>
	/// With _pet at its default of -2 this combines every pet in ingamePets; any other value
	/// evaluates just that pet, and -1 contributes nothing. The strongest Fever value wins, and the
	/// result is 0 when no pet has the skill. Every aggregator below follows this pattern.
	/// </summary>
	public static float GetFeverExtra(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		float result = 0;
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Fever, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.Fever, pet));
			}
		}
		
		return result;
	}

	// - MAGNETISM
	public static float GetMagnetismExtra(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		float result = 0;
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Magnetism, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.Magnetism, pet));
			}
			if(HasSkill(PetStats.PetSkills.Dsimphony, pet)){
				result = Mathf.Max(result, 2);
			}
		}

		return result;
	}

	// - NORMAL FINAL DASH
	public static float GetFinalDashExtra(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		float result = 0f;
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.FinalDash, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.FinalDash, pet));
			}
		}

		return result;
	}
	// - NORMAL START DASH
	public static float GetStartDashExtra(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}

			if(pets.Count == 0 && pet != -1){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		float result = 0f;
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.StartDash, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.StartDash, pet));
			}
		}

		return result;
	}

	/// <summary>
	/// Dsimphony holders raise the result to at least 2, as in GetMagnetismExtra.
	/// </summary>
	public static float GetWingsExtra(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		float result = 0;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Wings, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.Wings, pet));
			}
			if(HasSkill(PetStats.PetSkills.Dsimphony, pet)){
				result = Mathf.Max(result, 2);
			}
		}
		
		return result;
	}

	// - CLOUD WALLS
	public static float GetCloudWallProb(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		float result = 0;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Clouds, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.Clouds, pet));
			}
		}
		
		return result / 100;
	}

	// - NORMAL ENEMIES SWEETS
	public static float GetSweetEnemyProb(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		float result = 0;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Sweets, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.Sweets, pet));
			}
		}
		
		return result / 100;
	}

	/// <summary>
	/// Penguin and Envy hold TurnStars. Envy's fixed level 4 reads index 3, giving 10 / 100 = 0.1.
	/// </summary>
	public static float GetStarEnemyProb(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		float result = 0;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.TurnStars, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.TurnStars, pet));
			}
		}
		
		return result / 100;
	}

	/// <summary>
	/// Halloween, Zombie and Mummy hold Hallomorph. A level-7 holder reads 20, giving 0.2.
	/// </summary>
	public static float GetHalloweenSweetEnemyProb(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		float result = 0;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Hallomorph, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.Hallomorph, pet));
			}
		}
		
		return result / 100;
	}

	/// <summary>
	/// Starts at 1, so no skill leaves points unchanged. Raccoon at level 7 gives 1 + 40 / 100 =
	/// 1.4, and BlackSheep's fixed level 3 gives 1.1.
	/// </summary>
	public static float GetPointMultiplier(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		float result = 1;

		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.ExtraPoints, pet)){
				result = Mathf.Max(result, 1 + GetValue(PetStats.PetSkills.ExtraPoints, pet) / 100);
			}
		}
		return result;
	}

	/// <summary>
	/// Wrath's fixed level 8 reads index 7, giving 20 / 100 = 0.2.
	/// </summary>
	public static float GetKillEnemyProb(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		float result = 0;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.KillEnemies, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.KillEnemies, pet));
			}
		}
		
		return result / 100;
	}

	// - POLYMORPH ~ RANDOM ENEMY
	public static float GetRandomEnemyProb(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		float result = 0;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Polymorph, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.Polymorph, pet));
			}
		}
		
		return result / 100;
	}

	// - EXTRA COINS
	public static Vector2 GetExtraCoins(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		Vector2 result = new Vector2(0, -1);
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.ExtraStars, pet)){
				result.x = Mathf.Max(result.x, GetValue(PetStats.PetSkills.ExtraStars, pet));
				if(result.y < 0){
					result.y = GetSecondaryValue(PetStats.PetSkills.ExtraStars, pet);
				} else {
					result.y = Mathf.Min(result.y, GetSecondaryValue(PetStats.PetSkills.ExtraStars, pet));
				}
			}
		}
		
		return result;
	}

	// - A BONUS RUNE
	public static Vector2 GetExtraRunes(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		Vector2 result = new Vector2(0, -1);
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.ExtraRune, pet)){
				result.x = 1;
				result.y = 5000;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Dsimphony holders raise the result to at least 2, as in GetMagnetismExtra.
	/// </summary>
	public static float GetThunderExtra(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		float result = 0;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Thunder, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.Thunder, pet));
			}
			if(HasSkill(PetStats.PetSkills.Dsimphony, pet)){
				result = Mathf.Max(result, 2);
			}
		}
		
		return result;
	}

	/// <summary>
	/// True if any pet has Shield or the Dsimphony skill. The Shield table isn't read.
	/// </summary>
	public static bool GetExtraShield(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		bool result = false;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Shield, pet) || HasSkill(PetStats.PetSkills.Dsimphony, pet)){
				result = true;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Starts at -1, meaning no holder, and keeps the smallest value across holders. RoboNurse at
	/// level 0 (100) with Sloth at fixed level 8 (60) gives 60.
	/// </summary>
	public static float GetPShieldRegeneration(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		float result = -1;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.ShieldRegen, pet)){
				if(result < 0){
					result = GetValue(PetStats.PetSkills.ShieldRegen, pet);
				} else {
					result = Mathf.Min(result, GetValue(PetStats.PetSkills.ShieldRegen, pet));
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// Gluttony's fixed level 8 reads 10, giving 0.1.
	/// </summary>
	public static float GetSpecialFeverProb(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		float result = 0;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.SpecialFever, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.SpecialFever, pet));
			}
		}
		
		return result / 100;
	}

	// ** - NORMAL COIN DOUBLER
	public static bool GetDoubleCoins(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		bool result = false;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.CoinDoubler, pet)){
				result = true;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Also true for holders of the Naishys or Presents skills, besides Lucky itself.
	/// </summary>
	public static bool GetLucky(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		bool result = false;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Lucky, pet) || HasSkill(PetStats.PetSkills.Naishys, pet) || HasSkill(PetStats.PetSkills.Presents, pet)){
				result = true;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Flag skill held only by Frog.
	/// </summary>
	public static bool GetNoGreenFire(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		bool result = false;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.NoGreenFire, pet)){
				result = true;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Flag skill held only by Naishys.
	/// </summary>
	public static bool GetDoubleN(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		bool result = false;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.DoubleN, pet)){
				result = true;
			}
		}
		
		return result;
	}

	/// <summary>
	/// TurnHearts value, raised to at least 20 for holders of SpreadLove or Naishys, then divided
	/// by 100. Catbunny at level 0 gives 0.03, and the Naishys skill gives 0.2.
	/// </summary>
	public static float GetHeartProb(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}
		
		float result = 0f;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.TurnHearts, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.TurnHearts, pet));
			}
			if(HasSkill(PetStats.PetSkills.SpreadLove, pet) || HasSkill(PetStats.PetSkills.Naishys, pet)){
				result = Mathf.Max(result, 20);
			}
		}
		
		return result / 100;
	}

	/// <summary>
	/// Pajama, XmasTree, Reindeer and Rudolf hold TurnCookies. Rudolf at level 0 gives 3 / 100 =
	/// 0.03.
	/// </summary>
	public static float GetCookieProb(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		float result = 0f;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.TurnCookies, pet)){
				result = Mathf.Max(result, GetValue(PetStats.PetSkills.TurnCookies, pet));
			}
		}
		
		return result / 100;
	}

	/// <summary>
	/// Flag skill held only by XmasTree. The same skill also makes GetLucky true.
	/// </summary>
	public static bool GetPresent(int _pet = -2){
		var pets = new List<int>();
		if(_pet == -2){
			foreach(var pet in ingamePets){
				pets.Add(pet);
			}
		} else {
			pets.Add(_pet);
		}

		bool result = false;
		
		foreach(var pet in pets){
			if(HasSkill(PetStats.PetSkills.Presents, pet)){
				result = true;
			}
		}
		
		return result;
	}

#endregion

}
