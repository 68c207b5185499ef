/*
 * Holds the game's state and the player's progress. ChangeState, Win and Lose set the state, and
 * Win also moves to the next level. LoadPlayerData reads progress from PlayerPrefs, and OnDestroy
 * writes it back.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	const int LEVELS = 8;

	public GameObject PL;
	public GameState gameState;
	public Vector2 JoyPos;
	public PlayerInfo playerInfo = new PlayerInfo();

	public void ChangeState (string s) {
		// Enum.Parse is case-sensitive here, so "Pause" works but "pause" throws.
		gameState = (GameState)System.Enum.Parse(typeof(GameState), s);
	}

	public void LoadPlayerData () {
		playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent", 1);
		playerInfo.XP = PlayerPrefs.GetInt("XP");
		playerInfo.PLEVEL = PlayerPrefs.GetInt("PLEVEL");
		playerInfo.PHEALTH = PlayerPrefs.GetInt("PHEALTH");
		playerInfo.PENERGY = PlayerPrefs.GetInt("PENERGY");
		playerInfo.PFOOD = PlayerPrefs.GetInt("PFOOD");
	}

	public void Win () {
		gameState = GameState.Win;
		// Caps the level at LEVELS, so winning on level 8 keeps it at 8.
		if (playerInfo.LevelCurrent < LEVELS) {
			playerInfo.LevelCurrent++;
		}
	}

	public void Lose () {
		gameState = GameState.Lose;
	}

	void OnDestroy () {
		PlayerPrefs.SetInt("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt("XP", playerInfo.XP);
		PlayerPrefs.SetInt("PLEVEL", playerInfo.PLEVEL);
		PlayerPrefs.SetInt("PHEALTH", playerInfo.PHEALTH);
		PlayerPrefs.SetInt("PENERGY", playerInfo.PENERGY);
		PlayerPrefs.SetInt("PFOOD", playerInfo.PFOOD);
		PlayerPrefs.Save();
	}
}
