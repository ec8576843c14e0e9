/*
 * Reports gameplay, progression and purchase events, mostly sending each one to both GameAnalytics
 * and Unity Analytics. GameAnalytics gets colon-separated names and Unity gets
 * underscore-separated ones. SetDimensions refreshes cached static strings for level, session
 * bucket and games bucket. DimensionPayload attaches those strings to every Unity event, so they
 * reflect the last refresh; DoStart, GoPlay and EndGame do the refreshing. DoStart also starts
 * Android Google Analytics tracking and bumps the saved session count. InitFlowCase follows the
 * first-session navigation through static flags that last only for the running process.
 */
using UnityEngine;
using UnityEngine.Analytics;
using GameAnalyticsSDK;
using System.Collections.Generic;

public class AnalyticsSS : MonoBehaviour {

	private const bool isAmazon = false;

	/// <summary>
	/// Set in Awake; the last awakened component wins.
	/// </summary>
	public static AnalyticsSS instance;

	/// <summary>
	/// Static state used only by InitFlowCase; it resets only on a new process.
	/// </summary>
	private static bool onInitFlow = false;
	private static bool checkedInit = false;
	private static bool exitedItems = false;
	private static bool activateMenuFlow = false;
	private static int flowStep = 0;
	private static int flowGames = 0;

	public enum InitFlow {
		Repeat,
		Menu,
		Game,
		Items,
		ExitItems,
		Skills,
		Options,
		Stats,
		Share,
		Editor,
		Pet
	}

	void Awake() {
		instance = this;
	}
	
	/// <summary>
	/// Refreshes the dimensions before any event is sent. The "users" event is sent only once per
	/// save, guarded by the AN_googleAnalytics flag.
	/// </summary>
	public void DoStart() {
		GoogleAnalyticsHelper.Settings("UA-XXXXXXXX-X", "http://studio.example/symmetria");
		SetDimensions();
        SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
        SA_Singleton<AndroidGoogleAnalytics>.instance.EnableAdvertisingIdCollection(true);

		int sessions = Stats.sessions;

		if (!SaveCentral.GetBool("AN_googleAnalytics")) {
			string s = "unknown";
			switch (Application.platform) {
				case RuntimePlatform.Android:
					s = "amazon";
				break;
				case RuntimePlatform.IPhonePlayer:
					s = "ios";
				break;
				case RuntimePlatform.OSXEditor:
					s = "editor";
				break;
				case RuntimePlatform.WindowsEditor:
					s = "editor";
				break;
			}

			GoogleAnalyticsHelper.SendEvent("users", s);
			SaveCentral.SetBool("AN_googleAnalytics", true);
		}
		
		// The session count is read before it is incremented, so only the very first launch sees 0
		// and sends Install.
		if (sessions == 0) {
			SA_Singleton<AndroidGoogleAnalytics>.instance.SendEvent("General", "Install", string.Empty);
		}		
		
		sessions++;
        Stats.sessions = sessions;

		GameAnalytics.NewDesignEvent("Navigation:Menu");
	}

	/// <summary>
	/// Always carries the three cached dimensions. An extra key is added only when given, and
	/// Dictionary.Add would throw if it repeated "level", "sessions" or "games".
	/// </summary>
	static Dictionary<string, object> DimensionPayload(string _extra = null, object _value = null) {
		Dictionary<string, object> customData = new Dictionary<string, object>() {
			{"level", dimLevel},
			{"sessions", dimSession},
			{"games", dimGames}
		};
		if (_extra != null) customData.Add(_extra, _value);
		return customData;
	}

	static string dimLevel = "0";
	static string dimSession = "0";
	static string dimGames = "0";

	/// <summary>
	/// Buckets the values to keep dimension values few: 73 sessions become "50+", 12 stay "12", and
	/// 260 games become "250+". While the saved "tutorial" flag is false, both buckets read
	/// "Tutorial".
	/// </summary>
	public static void SetDimensions() {
		dimLevel = MissionManagement.GetLevel().ToString();
		GameAnalytics.SetCustomDimension01(dimLevel);
		int sessions = Stats.sessions;
		string _sess = sessions.ToString();
		
		if (sessions >= 250) {
			_sess = "250+";
		} else if (sessions >= 100) {
			_sess = "100+";
		} else if (sessions >= 50) {
			_sess = "50+";
		} else if (sessions >= 15) {
			_sess = "15+";
		}
		
		dimSession = !SaveCentral.GetBool("tutorial") ? "Tutorial" : _sess;
		GameAnalytics.SetCustomDimension02(dimSession);

		int games = Achievements.GetValue(MissionManagement.Values.LifetimeGames);
		string _game = games.ToString();
		
		if (games >= 5000) {
			_game = "5000+";
		} else if (games >= 2500) {
			_game = "2500+";
		} else if (games >= 1000) {
			_game = "1000+";
		} else if (games >= 500) {
			_game = "500+";
		} else if (games >= 250) {
			_game = "250+";
		} else if (games >= 100) {
			_game = "100+";
		} else if (games >= 50) {
			_game = "50+";
		} else if (games >= 25) {
			_game = "25+";
		} else if (games >= 10) {
			_game = "10+";
		}
		
		dimGames = !SaveCentral.GetBool("tutorial") ? "Tutorial" : _game;
		GameAnalytics.SetCustomDimension03(dimGames);
	}

	//Giveaway
	public static void MagicPinata(bool _picked) {
		// The event uses the number from before the increment, so the first pinata ever reports 0.
		int piniaNum = SaveCentral.GetInt("mamgicPinataNumber");
		SaveCentral.SetInt("mamgicPinataNumber", piniaNum+1);
		GameAnalytics.NewDesignEvent("MagicPinata:"+piniaNum+(_picked ? ":Picked" : ":Passed"));
		Analytics.CustomEvent("MagicPinata_"+piniaNum+(_picked ? "_Picked" : "_Passed"), DimensionPayload());
	}

	//Giveaway
	public static void DailyReward(int _num) {
		GameAnalytics.NewDesignEvent("Daily:"+_num);
		Analytics.CustomEvent("Daily_"+_num, DimensionPayload());
	}

	/// <summary>
	/// Colour prefs are stored three per character (hair, clothes, accessory), so character index 2
	/// reads entries 6, 7 and 8. Each choice is sent once without and once with the character name,
	/// both through Event.
	/// </summary>
	public static void SendColors(int _chibi) {
		Event("Colors:Hair:"+Texturizer.instance.configs.prefs[3 * ((int)Home.character)].content);
		Event("Colors:Clothes:"+Texturizer.instance.configs.prefs[3 * ((int)Home.character)+1].content);
		Event("Colors:Access:"+Texturizer.instance.configs.prefs[3 * ((int)Home.character)+2].content);
		Event("Colors:"+Home.character.ToString()+":Hair:"+Texturizer.instance.configs.prefs[3 * ((int)Home.character)].content);
		Event("Colors:"+Home.character.ToString()+":Clothes:"+Texturizer.instance.configs.prefs[3 * ((int)Home.character)+1].content);
		Event("Colors:"+Home.character.ToString()+":Access:"+Texturizer.instance.configs.prefs[3 * ((int)Home.character)+2].content);	
	}

	//Giveaway
	public static void DailyRewardC(int _num) {
		GameAnalytics.NewDesignEvent("DailyC:"+_num);
		Analytics.CustomEvent("DailyC_"+_num, DimensionPayload());
	}

	//General
	public static void GoPlay() {
		SetDimensions();
		GameAnalytics.NewDesignEvent("Navigation:Game");

		GameAnalytics.NewDesignEvent("Equip:Pet:"+((PetStats.PetEnum)PetStats.pet).ToString(), PetStats.GetAvailablePets().Length);
		GameAnalytics.NewDesignEvent("Equip:Chibi:"+Home.character.ToString(), Stats.UnlockedCharacterCount());
		// One base slot plus up to two extra, so 1 to 3 slots. A slot past the equipped list
		// reports "None", and the event value is the slot index.
		int slots = 1 + (BoostsStats.slotExtra.content ? 1 : 0) + (BoostsStats.slotExtra2.content ? 1 : 0);
		for (int i=0;i<slots;i++) {
			GameAnalytics.NewDesignEvent("Equip:Powerups:"+(BoostsStats.equip.Count>i ? BoostsStats.equip[i].ToString() : "None"), i);
		}
		GameAnalytics.NewDesignEvent("Equip:"+(Options.smooth ? "smooth":"nosmooth"));
		GameAnalytics.NewDesignEvent("Equip:"+(Options.sound ? "sound":"nosound"));
		GameAnalytics.NewDesignEvent("Equip:"+(Options.music? "music":"nomusic"));

		Analytics.CustomEvent("Equip_Pet_"+((PetStats.PetEnum)PetStats.pet).ToString(), DimensionPayload("petcount", PetStats.GetAvailablePets().Length));
		Analytics.CustomEvent("Equip_Chibi_"+Home.character.ToString(), DimensionPayload("chibicount", Stats.UnlockedCharacterCount()));
		for (int i=0;i<slots;i++) {
			Analytics.CustomEvent("Equip_Powerups_"+(BoostsStats.equip.Count>i ? BoostsStats.equip[i].ToString() : "None"), DimensionPayload("slot", i.ToString()));
		}
		Analytics.CustomEvent("Equip_"+(Options.smooth ? "smooth":"nosmooth"), DimensionPayload());
		Analytics.CustomEvent("Equip_"+(Options.sound ? "sound":"nosound"), DimensionPayload());
		Analytics.CustomEvent("Equip_"+(Options.music ? "music":"nomusic"), DimensionPayload());
	}

	public static void PetLeveled(PetStats.PetEnum _pet) {
		GameAnalytics.NewDesignEvent("PetLevel:"+_pet.ToString()+":"+PetStats.GetLevel((int)_pet), 0f);
		Analytics.CustomEvent("PetLevel_"+_pet.ToString()+"_"+PetStats.GetLevel((int)_pet), DimensionPayload());
	}

	public static void SkillLeveled(Skills.Skill _skill) {
		GameAnalytics.NewDesignEvent("SkillLevel:"+_skill.ToString()+":"+Skills.GetCurrentLevel(_skill).level, 0f);
		Analytics.CustomEvent("SkillLevel_"+_skill.ToString()+"_"+Skills.GetCurrentLevel(_skill).level, DimensionPayload());
	}

	/// <summary>
	/// Adds the character to a saved purchase history joined by ":", e.g. "X" then "X:Y". The whole
	/// sequence becomes the event name, and the Unity name keeps those colons.
	/// </summary>
	public static void BoughtChibi(Home.Character _character) {
		string order = SaveCentral.GetString("prevboughtchibis");
		if(order != string.Empty) order += ":";
		order += _character.ToString();
		SaveCentral.SetString("prevboughtchibis", order);
		GameAnalytics.NewDesignEvent("ChibiOrder:"+order, 0f);
		Analytics.CustomEvent("ChibiOrder_"+order, DimensionPayload());
	}

	public static void BoughtPet(PetStats.PetEnum _pet) {
		GameAnalytics.NewDesignEvent("PetBuy:Stars:"+_pet.ToString(), 0f);
		Analytics.CustomEvent("PetBuy_Stars_"+_pet.ToString(), DimensionPayload());
	}

	public static void Business(Product _product) {
		GameAnalytics.NewBusinessEvent(_product.currency, _product.cents, _product.sku, _product.sku, "base");
	}

	//General
	public static void EndGame() {
		GameAnalytics.NewDesignEvent("Navigation:Menu");
		
		// Results are read from the live game singletons, so this must run before they are reset
		// for another game.
		GameAnalytics.NewDesignEvent("Results:Points", Control.instance.points);
		GameAnalytics.NewDesignEvent("Results:Time", Control.instance.time);
		GameAnalytics.NewDesignEvent("Results:Souls", Control.instance.total);
		GameAnalytics.NewDesignEvent("Results:Distance", LevelSystem.instance.metros);
		// Saves count paid restarts plus one if the free restart was used.
		GameAnalytics.NewDesignEvent("Results:Saves", Control.instance.restarts + (Control.instance.free_restart ? 1 : 0));
		GameAnalytics.NewDesignEvent("Results:Level"+MissionManagement.GetLevel(), LevelSystem.instance.metros);
		GameAnalytics.NewDesignEvent("Results:ChibiDistance:"+(Home.character.ToString()), LevelSystem.instance.metros);
		GameAnalytics.NewDesignEvent("Results:gamenumber", Achievements.GetValue(MissionManagement.Values.LifetimeGames));

		Analytics.CustomEvent("Results_Points", DimensionPayload("points", Control.instance.points));
		Analytics.CustomEvent("Results_Time", DimensionPayload("time", Control.instance.time));
		Analytics.CustomEvent("Results_Souls", DimensionPayload("stars", Control.instance.total));
		Analytics.CustomEvent("Results_Distance", DimensionPayload("metros", LevelSystem.instance.metros));
		Analytics.CustomEvent("Results_Saves", DimensionPayload("restarts", Control.instance.restarts + (Control.instance.free_restart ? 1 : 0)));
		Analytics.CustomEvent("Results_Level"+MissionManagement.GetLevel(), DimensionPayload("metros", LevelSystem.instance.metros));
		Analytics.CustomEvent("Results_ChibiDistance"+(Home.character.ToString()), DimensionPayload("metros", LevelSystem.instance.metros));
		Analytics.CustomEvent("Results_gamenumber", DimensionPayload("gamenum", Achievements.GetValue(MissionManagement.Values.LifetimeGames)));

		// Dimensions refresh after the result events, so those events carry the values cached
		// since the last refresh.
		SetDimensions();
	}

	//General
	public static void BuyUpgrade(Skills.Skill _skill, int _level) {
		GameAnalytics.NewDesignEvent("Progress:Upgrade:"+_skill.ToString()+":"+_level, Skills.GetTotalUpgradeCount());
		Analytics.CustomEvent("Progress_Upgrade_"+_skill.ToString()+"_"+_level, DimensionPayload("upgrades", Skills.GetTotalUpgradeCount()));
	}	

	//General
	public static void SaveMe() {
		// The event name includes the current restart count.
		GameAnalytics.NewDesignEvent("Game:Saveme:"+Control.instance.restarts, LevelSystem.instance.metros);		
		Analytics.CustomEvent("Game_Saveme_"+Control.instance.restarts, DimensionPayload("metros", LevelSystem.instance.metros));		
	}

	//Programmer
	public static void SendLoadTime() {
		// Seconds from startup, minus the time Resize recorded.
		GameAnalytics.NewDesignEvent("Main:loadtime", Time.realtimeSinceStartup - Resize.startTime);
		Analytics.CustomEvent("loadtime", DimensionPayload("time", Time.realtimeSinceStartup - Resize.startTime));
	}

	//Design
	public static void DoEvent(string _event, float _value = 0) {
		// Sent at most once per event name per device, remembered through a PlayerPrefs key.
		if (PlayerPrefs.GetInt("event_"+_event, 0) == 0) {
			PlayerPrefs.SetInt("event_"+_event,1);
			GameAnalytics.NewDesignEvent("Main:"+_event, _value);
			Analytics.CustomEvent(_event, DimensionPayload("value", _value));
		}
	}

	public static void Event(string _event, float _value = 0) {
		GameAnalytics.NewDesignEvent(_event, _value);
		// Unity event names get underscores in place of the colons used for GameAnalytics.
		string newEvent = _event.Replace(":","_");
		Analytics.CustomEvent(newEvent, DimensionPayload("value", _value));
	}

	public static void Purchase(string _purchase) {
		GameAnalytics.NewDesignEvent("Purchase:"+_purchase, 0f);
		Analytics.CustomEvent("Purchase_"+_purchase, DimensionPayload());
	}
	
	public static void PurchaseUnity(Product _prod, string _receiptIOS, string _dataAndroid) {
		decimal number = new decimal(0);
		// If the price text fails to parse, TryParse leaves the amount at 0 and the transaction is
		// still sent.
		decimal.TryParse(_prod.priceNC, out number);
		Analytics.Transaction(_prod.sku, number, _prod.currency, _receiptIOS, _dataAndroid);
	}
	//General - Value needed if we wanna know number of shares of each medium (fb, tw, google)
	public static void Share(string _type, float _value) {
		GameAnalytics.NewDesignEvent("Share:"+_type, _value);
		Analytics.CustomEvent("Share_"+_type, DimensionPayload("value", _value));
	}

	//Programmer - Debug Info
	public static void Mission(int _num, float _value) {
		GameAnalytics.NewDesignEvent("Mission:"+_num, _value);
		Analytics.CustomEvent("Mission_"+_num, DimensionPayload("value", _value));
	}

	//General
	public static void SaveMeFree(string _company) {
		GameAnalytics.NewDesignEvent("Game:SavemeFree:"+_company, LevelSystem.instance.metros);		
		Analytics.CustomEvent("Game_SavemeFree_"+_company, DimensionPayload("metros", LevelSystem.instance.metros));	
	}

	//General
	public static void Achievement(int _achievement) {
		GameAnalytics.NewDesignEvent("Achievement:"+_achievement);
		Analytics.CustomEvent("Achievement_"+_achievement, DimensionPayload());
	}

	/// <summary>
	/// The first Game call reads the saved initFlowDone flag and sends FirstGame either way. If the
	/// flow is not done, it stays active until the next Game call, which saves it as done. While
	/// active, Repeat counts games, and Menu reports that count and enables step logging. The first
	/// ExitItems reports whether CoinBonus is equipped. Other cases are logged with an increasing
	/// step only after Menu. Example: Game, Repeat, Repeat, Menu, Skills, Game send
	/// "InitFlow:Menu:2", "InitFlow:0:Skills" and "InitFlow:1:Game".
	/// </summary>
	public static void InitFlowCase(InitFlow _event) {
		if (_event == InitFlow.Game) {
			if (!checkedInit) {
				onInitFlow = !SaveCentral.GetBool("initFlowDone");
				checkedInit = true;
				Event("InitFlow:FirstGame");
			} else if (onInitFlow) {
				SaveCentral.SetBool("initFlowDone", true);
				onInitFlow = false;
				Event("InitFlow:"+flowStep+":Game");
			}
		} else {
			if (onInitFlow) {
				switch (_event) {
					case InitFlow.Repeat: {
						flowGames++;
					} break;
					case InitFlow.Menu: {
						Event("InitFlow:Menu:"+flowGames);
						activateMenuFlow = true;
					} break;
					case InitFlow.ExitItems: {
						if (!exitedItems) {
							exitedItems = true;
							Event("InitFlow:ExitItems:"+(BoostsStats.m_equip.Contains(BoostsStats.Boost.CoinBonus) ? "Stars" : "NoStars"));
						} else if (activateMenuFlow) {
							Event("InitFlow:"+flowStep+":"+_event.ToString());
							flowStep++;
						}
					} break;
					default: {
						if (activateMenuFlow) {
							Event("InitFlow:"+flowStep+":"+_event.ToString());
							flowStep++;
						}
					} break;
				}
			}
		}
	}
}
