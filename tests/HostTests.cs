/*
 * Runs whole sessions through the program's entry point, with the console redirected to feed
 * commands in and collect the output lines. The test plays level 1 to a win and then starts again
 * on the same save file. It expects that second start to load level 2.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HostTests {

	static string[] Play (string input) {
		Console.SetIn(new StringReader(input));
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Invoke with null arguments succeeds only for an entry point that takes no parameters.
		typeof(Level).Assembly.EntryPoint.Invoke(null, null);
		return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void TheReadmeSessionWinsLevel1AndTheNextStartIsLevel2 () {
		PlayerPrefs.path = Path.GetTempFileName();
		// Seeding with 1 keeps the random outcome of the session the same from run to run.
		UnityEngine.Random.InitState(1);
		string[] first = Play("GameManager.ChangeState gameplay\nPlayerController.PlayerAttack\n50\nPlayerController.PlayerAttack\n5\nPlayerController.BuyXP energy\nbite\n");
		Assert.StartsWith("level 1 mission \"Find and kill zebra\" state Pause", first[0]);
		Assert.Contains("state Win", first[5]);
		Assert.Contains("XP 5", first[6]);
		Assert.StartsWith("accepted:", first[7]);
		PlayerPrefs.path = PlayerPrefs.path;
		string[] second = Play("");
		Assert.StartsWith("level 2 mission \"Find and kill 2 hippopotamus\" state gameplay", second[0]);
		File.Delete(PlayerPrefs.path);
	}
}
