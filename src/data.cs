/*
 * Persistent game-state object: on Start it initializes the Soomla store with ZAssets, caches the
 * gold currency and its balance, loads saved progress from EncryptedPlayerPrefs, then loads the
 * "game" scene and signs in to Google Play Games. Other scripts read its public fields and call
 * its leaderboard, gold, purchase and save methods. soomlaGold is set in Start, so SoomlaUpdate,
 * GiveGold and the purchase handler need Start to have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Soomla.Store;


public class data : MonoBehaviour {
	
	VirtualCurrency soomlaGold;

	public int soomlaGolds;
	public bool auth;
	public int totalkills;
	public int highestLevel;
	public int level;
	public int startStage;
	public int life;
	public int weapon;
	public int weaponInventory;

	public int lifeDefault;
	public int lifeBonus;
	public int levelBonus;
	public int menuState;
		
	public int volumeMutePower;

	/// <summary>
	/// Subscribed in Start; ignores its arguments and only re-reads the gold balance into
	/// soomlaGolds.
	/// </summary>
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string,string> extra) {
			SoomlaUpdate ();
	}

	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Keeps this object and its loaded fields alive across the Application.LoadLevel call at
		// the end of Start.
		DontDestroyOnLoad (this.gameObject);
		Application.targetFrameRate = 30;
		lifeDefault = 3;
	}

	// Use this for initialization
	void Start () {
		if(!SoomlaStore.Initialized)
		{
			SoomlaStore.Initialize(new ZAssets());
		}

		// Must come after initialization.
		soomlaGold = (VirtualCurrency)StoreInfo.GetItemByItemId(ZAssets.GOLD_ITEM_ID);
		soomlaGolds = soomlaGold.GetBalance();
		StoreEvents.OnMarketPurchase += onMarketPurchase;

		// The keys have to be set before the first EncryptedPlayerPrefs read below.
		EncryptedPlayerPrefs.keys = new string[5];
		EncryptedPlayerPrefs.keys[0] = "PREFS_KEY_PLACEHOLDER_0";
		EncryptedPlayerPrefs.keys[1] = "PREFS_KEY_PLACEHOLDER_1";
		EncryptedPlayerPrefs.keys[2] = "PREFS_KEY_PLACEHOLDER_2";
		EncryptedPlayerPrefs.keys[3] = "PREFS_KEY_PLACEHOLDER_3";
		EncryptedPlayerPrefs.keys[4] = "PREFS_KEY_PLACEHOLDER_4";

		if (EncryptedPlayerPrefs.HasKey ("volumeMutePower")) {
			volumeMutePower = EncryptedPlayerPrefs.GetInt ("volumeMutePower");
		}
		// volumeMutePower 0 gives full volume and 1 gives silence, e.g. a stored 1 sets the volume
		// to 1-1=0.
		AudioListener.volume = 1-volumeMutePower;
		if (EncryptedPlayerPrefs.HasKey ("highestLevel")) {
			highestLevel = EncryptedPlayerPrefs.GetInt ("highestLevel");
		}
		if (EncryptedPlayerPrefs.HasKey ("totalkills")) {
			totalkills = EncryptedPlayerPrefs.GetInt ("totalkills");
		}
		if (EncryptedPlayerPrefs.HasKey ("level")) {
			level = EncryptedPlayerPrefs.GetInt ("level");
		}
		if (EncryptedPlayerPrefs.HasKey ("startStage")) {
			startStage = EncryptedPlayerPrefs.GetInt ("startStage");
		}
		if (EncryptedPlayerPrefs.HasKey ("life")) {
			life = EncryptedPlayerPrefs.GetInt ("life");
		}
		if (EncryptedPlayerPrefs.HasKey ("lifeBonus")) {
			lifeBonus = EncryptedPlayerPrefs.GetInt ("lifeBonus");
		}
		if (EncryptedPlayerPrefs.HasKey ("weapon")) {
			weapon = EncryptedPlayerPrefs.GetInt ("weapon");
		}
		if (EncryptedPlayerPrefs.HasKey ("weaponInventory")) {
			weaponInventory = EncryptedPlayerPrefs.GetInt ("weaponInventory");
		}
		// An even value, including 0 when nothing was saved, is reset to 1; for example 4 becomes
		// 1 and 3 is kept.
		if (weaponInventory % 2 == 0) {
			weaponInventory = 1;
		}

		// A life of 0, whether unsaved or saved as 0, is refilled, e.g. 3 plus a lifeBonus of 2
		// gives 5.
		if (life == 0) {
			life = lifeDefault+lifeBonus;
		}
		Application.LoadLevel ("game");
		SignIn ();
	}

	/// <summary>
	/// Ids 0 to 2 each pick one leaderboard; any other id, or a user who is not signed in, reports
	/// nothing, and the success result is ignored.
	/// </summary>
	public void Leaderboard(int id, int value) {
		if (Social.localUser.authenticated) {
			switch (id) {
				case 0:
					Social.ReportScore(value, "LEADERBOARD_ID_PLACEHOLDER_0", (bool success) => {
					});
					break;
				case 1:
					Social.ReportScore(value, "LEADERBOARD_ID_PLACEHOLDER_1", (bool success) => {
					});
					break;
				case 2:
					Social.ReportScore(value, "LEADERBOARD_ID_PLACEHOLDER_2", (bool success) => {
					});
					break;
				default:
					break;
			}
		}
	}

	public void ShowLeaderboard() {
		Social.ShowLeaderboardUI();
	}

	public void SignOut() {
		PlayGamesPlatform.Instance.SignOut ();
	}

	/// <summary>
	/// auth is only set when the user is already signed in at call time; the Authenticate callback
	/// does not change it.
	/// </summary>
	public void SignIn() {
		if (Social.localUser.authenticated) {
			auth = true;
		} else {
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder ().Build();
			PlayGamesPlatform.InitializeInstance (config);
			PlayGamesPlatform.Activate ();
			Social.localUser.Authenticate ((bool success) => {
			});
		}
	}

	/// <summary>
	/// Same setup as SignIn but without checking whether the user is already signed in.
	/// </summary>
	public void SignInForced() {
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder ().Build();
		PlayGamesPlatform.InitializeInstance (config);
		PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate ((bool success) => {
		});
	}

	/// <summary>
	/// A negative amount takes. soomlaGolds is refreshed at once.
	/// </summary>
	public void GiveGold(int amount) {
		StoreInventory.GiveItem(ZAssets.GOLD_ITEM_ID, amount);
		SoomlaUpdate();
	}

	public void SoomlaUpdate() {
		soomlaGolds = soomlaGold.GetBalance();
	}
		
	public void SoomlaBuyGold0() {
		// Any exception is caught and dropped, so the caller gets no signal; a finished purchase
		// reaches soomlaGolds through onMarketPurchase.
		try {
			StoreInventory.BuyItem("gold_pack_0");
		} catch (System.Exception) {
		}
	}

	public void SoomlaBuyGold1() {
		try {
			StoreInventory.BuyItem("gold_pack_1");
		} catch (System.Exception) {
		}
	}

	public void SoomlaBuyGold2() {
		try {
			StoreInventory.BuyItem("gold_pack_2");
		} catch (System.Exception) {
		}
	}

	/// <summary>
	/// Uses the same keys Start reads, e.g. "highestLevel".
	/// </summary>
	public void Save(string key,int value) {
		EncryptedPlayerPrefs.SetInt(key,value);
	}
}
