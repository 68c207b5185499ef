// The example host: plays the part of the Unity player. It loads the level scene, runs its frames,
// and turns lines of standard input into the joystick and the UI's button presses.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

static class Program {

	/// <summary>
	/// Seconds per Step: 50 steps make one simulated second.
	/// </summary>
	const float FRAME = 0.02f;
	const string USAGE = "accepted: <x> <y> (joystick), <frames>, <Script>.<Method> [argument] (a button)";

	static PlayerController plc;
	static GameManager gm;

	static void Main () {
		plc = Level.Load();
		gm = plc.GetComponent<GameManager>();
		// One Step runs before the first status line, so every Start has run.
		Engine.Step(FRAME);
		Console.WriteLine(Status());
		string line;
		// Reads until end of input; the scene is then unloaded, which destroys the GameManager and
		// writes its data.
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine(Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? Status() : USAGE);
		}
		Level.Unload();
	}

	static bool Command (string[] w) {
		int frames;
		float x, y;
		// Forms are tried in order. One integer runs that many frames (zero or negative runs
		// none), two invariant-culture floats set the joystick, and anything else is a
		// Script.Method call.
		if (w.Length == 1 && int.TryParse(w[0], out frames)) {
			for (int i = 0; i < frames; i++) {
				Engine.Step(FRAME);
			}
			return true;
		}
		if (w.Length == 2 && float.TryParse(w[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
			gm.JoyPos = new Vector2(x, y);
			return true;
		}
		string[] name = w.Length > 0 ? w[0].Split('.') : new string[0];
		Type type = name.Length == 2 ? typeof(GameManager).Assembly.GetType(name[0]) : null;
		MethodInfo method = type == null ? null : type.GetMethod(name[1]);
		UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
		// The number of words after the name must equal the parameter count, so only methods with
		// zero or one parameter are reachable. For example, GameManager.ChangeState Pause calls
		// ChangeState("Pause") on the first active GameManager.
		if (method == null || target == null || method.GetParameters().Length != w.Length - 1) {
			return false;
		}
		try {
			object[] args = w.Length == 1 ? null : new object[] { Convert.ChangeType(w[1], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
			method.Invoke(target, args);
			return true;
		} catch (Exception) {
			return false;
		}
	}

	static string Status () {
		// A null coltag prints as nothing.
		return string.Format("level {0} mission \"{1}\" state {2} health {3} energy {4} food {5} air {6} XP {7} player level {8} touching {9} at {10}",
			gm.playerInfo.LevelCurrent, plc.TEXTMISS.text, gm.gameState, plc.healthCurrent, plc.energyCurrent, plc.foodCurrent,
			plc.airCurrent, gm.playerInfo.XP, gm.playerInfo.PLEVEL, plc.PTC.coltag ?? "nothing", plc.player.transform.position);
	}
}
