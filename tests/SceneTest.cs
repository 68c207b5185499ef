using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays in the level scene that the example host loads, its saved data in a file of its own.
public abstract class SceneTest : IDisposable {

	protected PlayerController plc;
	protected GameManager gm;

	protected void Load (int level) {
		if (plc != null) {
			// Drops the previous level and its prefs file before starting a new one.
			Dispose();
		}
		PlayerPrefs.path = Path.GetTempFileName();
		PlayerPrefs.SetInt("LevelCurrent", level);
		UnityEngine.Random.InitState(1);
		Start();
	}

	/// <summary>
	/// Keeps the same prefs file, so the next start sees what the last level saved.
	/// </summary>
	protected void Reload () {
		Level.Unload();
		Start();
	}

	void Start () {
		plc = Level.Load();
		gm = plc.GetComponent<GameManager>();
		Frames(1);
	}

	protected void Frames (int n) {
		for (int i = 0; i < n; i++) {
			// Each frame is 0.02 s, so 50 frames make one second.
			Engine.Step(0.02f);
		}
	}

	protected static T Find<T> (string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected BotController Zebra () {
		return Find<BotController>("BotZebra");
	}

	protected Transform Player () {
		return plc.player.transform;
	}

	public void Dispose () {
		Level.Unload();
		File.Delete(PlayerPrefs.path);
	}
}
