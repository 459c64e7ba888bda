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
	static string Run(Action action) {
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		action();
		return output.ToString();
	}

	static string Launch(string folder = null) {
		Directory.SetCurrentDirectory(folder ?? Directory.CreateTempSubdirectory().FullName);
		return Run(Host.Launch);
	}

	static string Do(string command) {
		return Run(() => Host.Command(command));
	}

	static float[] Zombies(string screen) {
		return Regex.Matches(screen, @"zombie x=(-?[\d.]+)").Select(m => float.Parse(m.Groups[1].Value)).ToArray();
	}

	// Shoots each zombie as it walks in, by key on the left and by touch on the right, and
	// reloads when asked, until the stage is won.
	static string WinStage() {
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
		get { return GameObject.Find("data").GetComponent<data>(); }
	}

	[Fact]
	public void LaunchShowsTheStartMenuSignedIn() {
		string screen = Launch();
		Assert.Contains("box: Season 1, The City (episode 1/5)", screen);
		Assert.Contains("label: Life: 3", screen);
		Assert.Contains("button: PLAY", screen);
		Assert.Equal(((VirtualCurrency)StoreInfo.GetItemByItemId("gold")).GetBalance(), Data.soomlaGolds);
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void PlayStartsAStageWithZombiesWalkingIn() {
		Launch();
		Assert.Contains("texture: white", Do("click PLAY"));
		string screen = Do("wait 2");
		Assert.Contains("label: Zombies: 10", screen);
		Assert.Contains("label: Clip: 1", screen);
		Assert.Contains("label: 4", screen);
		Assert.Contains("label: Life: 3", screen);
		float[] zombies = Zombies(screen);
		Assert.InRange(zombies.Length, 3, 5);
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
		Assert.Equal(2, ((VirtualCurrency)StoreInfo.GetItemByItemId("gold")).GetBalance());
		screen = Do("click NEXT STAGE");
		Assert.Contains("box: Season 1, The City (episode 2/5)", screen);
		Assert.Contains("label: Zombies: 12", screen);
		Launch(folder);
		Do("click PLAY");
		screen = Do("click Menu");
		Assert.Contains("box: Season 1, The City (episode 2/5)", screen);
		Assert.Contains("label: Total Kills: 10", screen);
		Assert.Contains("label: Highest stage: 1", screen);
	}

	[Fact]
	public void AZombieReachingThePlayerTakesALifeAndTheLastEndsTheGame() {
		string folder = Directory.CreateTempSubdirectory().FullName;
		Launch(folder);
		Do("click PLAY");
		string screen = Do("wait 6");
		Assert.Contains("label: Stage Failed!", screen);
		Assert.Contains("label: Life: 2", screen);
		Assert.Contains("button: Restart Stage", screen);
		Assert.Contains("label: Life: 2/3", Launch(folder));
		Do("click CONTINUE");
		Do("wait 6");
		Do("click Restart Stage");
		screen = Do("wait 6");
		Assert.Contains("label: Game Over", screen);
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
		for (int i = 0; i < 4; i++) {
			Do("left");
		}
		string screen = Do("left");
		Assert.Contains("sound: empty", screen);
		Assert.Contains(": RELOAD!", screen);
		screen = Do("click RELOAD!");
		Assert.Contains("sound: reload", screen);
		Assert.Contains("label: Clip: 0", screen);
		Assert.Contains("label: 6", screen);
	}

	[Fact]
	public void MenuPausesPlayAndItsColumnMovesBetweenScreens() {
		Launch();
		Do("click PLAY");
		string screen = Do("wait 1");
		Do(screen.Contains("(left)") ? "left" : "right");
		screen = Do("click Menu");
		Assert.Contains("label: Kills: 1", screen);
		Assert.Contains("label: Total Kills: 1", screen);
		Assert.Contains("label: Highest stage: 0", screen);
		Assert.Contains("button: LEADERBOARDS", screen);
		Assert.Equal(Zombies(screen), Zombies(Do("wait 1")));
		foreach (string item in new[] { "OPTIONS", "BUY WEAPON", "BUY EXTRA", "BUY CREDITS", "MAIN MENU" }) {
			Assert.Contains("label: " + item, Do("click " + item));
		}
		screen = Do("click CONTINUE");
		Assert.Contains("label: Zombies: 9", screen);
		Assert.NotEqual(Zombies(screen), Zombies(Do("wait 1")));
	}
}
