/*
 * Drives the game end to end with xUnit: every helper routes a launch or a typed command through
 * Host and returns only the text printed during that call, and the tests search it for screen
 * lines. The saved PlayerPrefs file lives in the working directory, so a launch in a new temporary
 * folder starts with no saves, while a launch in an earlier folder stands for a restart that keeps
 * them. Engine state, Market.Pays and the sign-in platform are static; Host.Launch resets them,
 * and Run gives Console a fresh writer for each call.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Soomla.Store;
using UnityEngine;
using Xunit;

// Each test launches the game through the host example in a fresh folder and plays it with the
// typed commands, reading the printed screens. The tests share the engine, so they run in turn.
public class GameTests {
	/// <summary>
	/// Each call swaps in a new StringWriter, so the returned text holds only what this action
	/// printed, never an earlier call's screens.
	/// </summary>
	static string Run(Action action) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		action();
		return output.ToString();
	}

	static string Launch(string folder = null) {
		// PlayerPrefs.txt is read from the working directory when Host.Launch resets the loop, so
		// the folder chosen here decides which saves the launch sees.
		Directory.SetCurrentDirectory(folder ?? Directory.CreateTempSubdirectory().FullName);
		return Run(Host.Launch);
	}

	static string Do(string command) {
		return Run(() => Host.Command(command));
	}

	/// <summary>
	/// Reads the signed x of each printed zombie, in scene order, which is creation order. For
	/// example, "zombie x=-1.25 (right)" gives -1.25.
	/// </summary>
	static float[] Zombies(string screen) {
		return Regex.Matches(screen, @"zombie x=(-?[\d.]+)").Select(m => float.Parse(m.Groups[1].Value)).ToArray();
	}

	// Shoots each zombie as it walks in, by key on the left and by touch on the right, and
	// reloads when asked, until the stage is won.
	static string WinStage() {
		// The loop is capped at 1000 rounds, so a stage that is never cleaned returns its last
		// screen instead of hanging. Reload comes first, because an empty gun cannot shoot. A
		// touch at x 700 of the 800-pixel width lands on the right half.
		string screen = Do("wait 0.1");
		for (int i = 0; i < 1000 && !screen.Contains("Stage clean"); i++) {
			if (screen.Contains(": RELOAD!")) {
				screen = Do("click RELOAD!");
			} else if (screen.Contains("(left)")) {
				screen = Do("left");
			} else if (screen.Contains("(right)")) {
				screen = Do("touch 700 100");
			} else {
				screen = Do("wait 0.1");
			}
		}
		return screen;
	}

	static data Data {
		// Looked up by name each time, because every launch makes a new data object.
		get { return GameObject.Find("data").GetComponent<data>(); }
	}

	[Fact]
	public void LaunchShowsTheStartMenuSignedIn() {
		string screen = Launch();
		Assert.Contains("box: Season 1, The City (episode 1/5)", screen);
		Assert.Contains("label: Life: 3", screen);
		Assert.Contains("button: PLAY", screen);
		// The component's credits must equal the gold balance that the store keeps.
		Assert.Equal(((VirtualCurrency)StoreInfo.GetItemByItemId("gold")).GetBalance(), Data.soomlaGolds);
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void PlayStartsAStageWithZombiesWalkingIn() {
		Launch();
		Assert.Contains("texture: white", Do("click PLAY"));
		// wait 3 runs Math.Round(3 * 30) = 90 frames.
		string screen = Do("wait 3");
		Assert.Contains("label: Zombies: 10", screen);
		Assert.Contains("label: Clip: 1", screen);
		Assert.Contains("label: 4", screen);
		Assert.Contains("label: Life: 3", screen);
		// Because output is in creation order, zombies[0] is the oldest zombie on both screens, so
		// the two readings compare the same one.
		float[] zombies = Zombies(screen);
		Assert.InRange(zombies.Length, 2, 3);
		Assert.All(zombies, x => Assert.InRange(Math.Abs(x), 0.25f, 5f));
		// 50 physics steps of 0.02
		Assert.InRange(Math.Abs(zombies[0]) - Math.Abs(Zombies(Do("wait 1"))[0]), 0.97f, 1.03f);
	}

	[Fact]
	public void ShootingEveryZombieWinsTheStageAndNextStageGoesOn() {
		string folder = Directory.CreateTempSubdirectory().FullName;
		Launch(folder);
		Do("click PLAY");
		string screen = WinStage();
		Assert.Contains("label: +2 credits", screen);
		// The +2 credits shown are stored as the gold currency's balance.
		Assert.Equal(2, ((VirtualCurrency)StoreInfo.GetItemByItemId("gold")).GetBalance());
		screen = Do("click NEXT STAGE");
		Assert.Contains("box: Season 1, The City (episode 2/5)", screen);
		Assert.Contains("label: Zombies: 12", screen);
		Do("click Menu");
		// The trailing newline pins the board to exactly one score, 1: a longer list or a score
		// like 10 would not end the line there.
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER_1: 1\n", Do("click LEADERBOARDS"));
		// Same folder: the saved stage, kills and credits come back without clicking NEXT STAGE
		// again.
		Launch(folder);
		Do("click PLAY");
		screen = Do("click Menu");
		Assert.Contains("box: Season 1, The City (episode 2/5)", screen);
		Assert.Contains("label: Total Kills: 10", screen);
		Assert.Contains("label: Highest stage: 1", screen);
		Assert.Contains("label: Credits: 2", screen);
	}

	[Fact]
	public void AZombieReachingThePlayerTakesALifeAndTheLastEndsTheGame() {
		string folder = Directory.CreateTempSubdirectory().FullName;
		Launch(folder);
		Do("click PLAY");
		// 180 frames, enough here for a zombie to reach the player.
		string screen = Do("wait 6");
		Assert.Contains("label: Stage Failed!", screen);
		Assert.Contains("label: Life: 2", screen);
		Assert.Contains("button: Restart Stage", screen);
		// The lost life is saved, so the relaunched start menu shows it.
		Assert.Contains("label: Life: 2/3", Launch(folder));
		Do("click CONTINUE");
		Do("wait 6");
		Do("click Restart Stage");
		screen = Do("wait 6");
		Assert.Contains("label: Game Over", screen);
		// "(dimmed)" marks a button drawn with a see-through GUI.color. The "\\n" matches the
		// literal backslash-n that Draw puts in place of each newline.
		Assert.Contains("button (dimmed): Try again\\n(3 credits)", screen);
		Assert.Contains("button: Restart", screen);
		Assert.Contains("button: NEW GAME", Do("click Menu"));
		screen = Do("click NEW GAME");
		Assert.Contains("label: Zombies: 10", screen);
		Assert.Contains("label: Life: 3", screen);
	}

	[Fact]
	public void TheEmptyGunClicksAndReloadLoadsAFullClip() {
		Launch();
		Assert.DoesNotContain(": RELOAD!", Do("click PLAY"));
		// Four presses spend the 4 loaded shots; the fifth finds the gun empty.
		for (int i = 0; i < 4; i++) {
			Do("left");
		}
		string screen = Do("left");
		Assert.Contains("sound: empty", screen);
		Assert.Contains(": RELOAD!", screen);
		screen = Do("click RELOAD!");
		Assert.Contains("sound: reload", screen);
		Assert.Contains("label: Clip: 0", screen);
		// Of the stage's 10 shots, 4 were spent, so the reload loads all 6 remaining as one clip
		// and leaves no spare clip.
		Assert.Contains("label: 6", screen);
	}

	[Fact]
	public void MenuPausesPlayAndItsColumnMovesBetweenScreens() {
		Launch();
		Do("click PLAY");
		string screen = Do("wait 1");
		// Shoots whichever side the first visible zombie is on, for exactly one kill.
		Do(screen.Contains("(left)") ? "left" : "right");
		screen = Do("click Menu");
		Assert.Contains("label: Kills: 1", screen);
		Assert.Contains("label: Total Kills: 1", screen);
		Assert.Contains("label: Highest stage: 0", screen);
		Assert.Contains("button: LEADERBOARDS", screen);
		// Unchanged positions after a second show that the menu freezes the zombies.
		Assert.Equal(Zombies(screen), Zombies(Do("wait 1")));
		// Each column item is clicked straight from the previous one's screen, so the column must
		// be shown on every one of them.
		foreach (string item in new[] { "OPTIONS", "BUY WEAPON", "BUY EXTRA", "BUY CREDITS", "MAIN MENU" }) {
			Assert.Contains("label: " + item, Do("click " + item));
		}
		screen = Do("click CONTINUE");
		// One of the stage's 10 zombies was killed before the menu opened.
		Assert.Contains("label: Zombies: 9", screen);
		Assert.NotEqual(Zombies(screen), Zombies(Do("wait 1")));
	}

	// From the start menu, through PLAY and Menu, to a screen of the menu column.
	static string FromStartMenu(string item) {
		Do("click PLAY");
		Do("click Menu");
		return Do("click " + item);
	}

	// On the BUY CREDITS screen: a pack bought with the market paying.
	static string PaidPurchase(string pack) {
		// Pays is set only around this one click and cleared again, so later purchases in the same
		// test answer unpaid.
		Market.Pays = true;
		string screen = Do("click BUY " + pack + " CREDITS");
		Market.Pays = false;
		return screen;
	}

	[Fact]
	public void CreditPacksGoToTheMarketWhichAnswersUnpaid() {
		Launch();
		FromStartMenu("BUY CREDITS");
		string[] packs = { "100", "1000", "5000" };
		// The packs are clicked in order, so the i-th caption must reach product gold_pack_i.
		for (int i = 0; i < 3; i++) {
			string screen = Do("click BUY " + packs[i] + " CREDITS");
			Assert.Contains("market: gold_pack_" + i + " unpaid", screen);
			Assert.Contains("label: Credits: 0", screen);
		}
		Assert.Contains("label: Credits: 5000", PaidPurchase("5000"));
		Assert.Equal(5000, Data.soomlaGolds);
	}

	[Fact]
	public void BuyingAWeaponChargesItTakesItAndTheNextLaunchKeepsIt() {
		string folder = Directory.CreateTempSubdirectory().FullName;
		Launch(folder);
		FromStartMenu("BUY CREDITS");
		PaidPurchase("1000");
		Do("click BUY WEAPON");
		string screen = Do("click NEXT");
		Assert.Contains("texture: weapon1", screen);
		Assert.Contains("label: COST:\\n100c", screen);
		Assert.Contains("label: CLIP SIZE:\\n8", screen);
		screen = Do("click BUY");
		// 1000 bought credits minus the 100c weapon.
		Assert.Contains("label: Credits: 900", screen);
		Assert.Contains("label: SELECTED", screen);
		Assert.Contains("button: TAKE", Do("click PREV"));
		Assert.Contains("button (dimmed): BUY", Do("click PREV"));
		// The stage's 10 shots, 4 loaded and a clip of 6, become a clip of 8 and 2 loaded.
		screen = Do("click CONTINUE");
		Assert.Contains("texture: weapon1", screen);
		Assert.Contains("label: Clip: 1", screen);
		Assert.Contains("label: 2", screen);
		// A new stage splits its shots by the weapon in hand in the same way.
		Launch(folder);
		screen = Do("click PLAY");
		Assert.Contains("texture: weapon1", screen);
		Assert.Contains("label: Clip: 1", screen);
		Assert.Contains("label: 2", screen);
		Do("click Menu");
		screen = Do("click BUY WEAPON");
		// Credits, ownership and the selected weapon all survive the relaunch.
		Assert.Contains("label: Credits: 900", screen);
		Assert.Contains("label: SELECTED", screen);
		Assert.Contains("button: TAKE", Do("click PREV"));
		Assert.Contains("label: SELECTED", Do("click TAKE"));
	}

	[Fact]
	public void ExtrasRaiseTheStartingStageAndLivesForTheirCost() {
		string folder = Directory.CreateTempSubdirectory().FullName;
		Launch(folder);
		// With no credits, both INCREASE buttons are dimmed.
		Assert.Equal(2, Regex.Matches(FromStartMenu("BUY EXTRA"), "button \\(dimmed\\): INCREASE").Count);
		Do("click BUY CREDITS");
		PaidPurchase("1000");
		Do("click BUY EXTRA");
		for (int i = 0; i < 5; i++) {
			Do("click INCREASE STARTING STAGE");
		}
		// Both rows' buttons share this caption; "#2" picks the second drawn, the lives row's,
		// since Button counts equal captions in drawing order.
		string screen = Do("click INCREASE STARTING STAGE #2");
		// 1000 - (100 + 110 + 120 + 130 + 140) - 200 leaves 200: the next stage (150) is
		// affordable, the next life (300) is not.
		Assert.Contains("label: Credits: 200", screen);
		Assert.Contains("label: Game start at stage 5\\n(Increase cost 150 credits)", screen);
		Assert.Contains("label: Game start with 4 lifes.\\n(Increase cost 300 credits)", screen);
		// Line order shows the stage button enabled (150 within 200) and the lives button dimmed
		// (300 over 200).
		Assert.Contains("button: INCREASE STARTING STAGE\nlabel: Game start with 4 lifes.\\n(Increase cost 300 credits)\nbutton (dimmed): INCREASE STARTING STAGE", screen);
		screen = Launch(folder);
		// A fresh launch starts from the raised stage and lives.
		Assert.Contains("box: Season 2, The Country (episode 1/5)", screen);
		Assert.Contains("background: background1", screen);
		Assert.Contains("label: Life: 4", screen);
	}

	[Fact]
	public void OptionsMuteSaveSignOutAndOpenTheAddresses() {
		string folder = Directory.CreateTempSubdirectory().FullName;
		Launch(folder);
		FromStartMenu("OPTIONS");
		Assert.Contains("button: ENABLE AUDIO", Do("click MUTE AUDIO"));
		// The stub's PlayOneShot records nothing while the volume is 0.
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains("button: SIGN IN", Do("click SIGN OUT"));
		Assert.Contains("button: SIGN OUT", Do("click SIGN IN"));
		Assert.Contains("open URL: https://play.google.com/store/apps/dev?id=DEVELOPER_ID", Do("click MORE GAMES"));
		Assert.Contains("open URL: https://www.facebook.com/FACEBOOK_PAGE/", Do("click FACEBOOK"));
		Assert.Contains("open URL: http://studio.example/p/donations.html", Do("click SUPPORT DEVELOPER"));
		Launch(folder);
		// The mute setting is saved across launches.
		Assert.Equal(0, AudioListener.volume);
		FromStartMenu("OPTIONS");
		Assert.Contains("button: MUTE AUDIO", Do("click ENABLE AUDIO"));
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void ScoresReachTheLeaderboardsOnlyWhileSignedIn() {
		Launch();
		Do("click PLAY");
		string screen = Do("wait 1");
		Do(screen.Contains("(left)") ? "left" : "right");
		Do("wait 6");
		Do("click Menu");
		screen = Do("click LEADERBOARDS");
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER_0: 1\n", screen);
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER_2: 1\n", screen);
		Do("click OPTIONS");
		Do("click SIGN OUT");
		Do("click CONTINUE");
		Do("click Restart Stage");
		Assert.Contains("label: Stage Failed!", Do("wait 6"));
		Do("click Menu");
		Do("click SIGN IN");
		// The platform keeps scores in memory and is dropped at each launch, so this comparison
		// works only because no relaunch comes between. The equal lines show that the stage failed
		// while signed out reported nothing.
		Assert.Equal(screen.Split('\n').Where(l => l.StartsWith("leaderboard")), Do("click LEADERBOARDS").Split('\n').Where(l => l.StartsWith("leaderboard")));
	}

	[Fact]
	public void ZAssetsPacksAreFoundByIdAndNameTheirCurrency() {
		Launch();
		// The store registers the very static instances, not copies.
		Assert.Same(ZAssets.CREDIT, StoreInfo.GetItemByItemId(ZAssets.CREDIT_ITEM_ID));
		Assert.Same(ZAssets.GOLD, StoreInfo.GetItemByItemId(ZAssets.GOLD_ITEM_ID));
		VirtualCurrencyPack[] packs = new ZAssets().GetCurrencyPacks();
		Assert.Equal(7, packs.Length);
		foreach (VirtualCurrencyPack pack in packs) {
			// Each pack's product id is also its item id in the store.
			Assert.Same(pack, StoreInfo.GetItemByItemId(((PurchaseWithMarket)pack.PurchaseType).ProductId));
			Assert.IsType<VirtualCurrency>(StoreInfo.GetItemByItemId(pack.CurrencyItemId));
		}
		// An id that was never registered throws rather than returning null.
		Assert.Throws<VirtualItemNotFoundException>(() => StoreInfo.GetItemByItemId("gold_pack_4"));
	}
}
