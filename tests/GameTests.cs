using System;
using System.IO;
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
}
