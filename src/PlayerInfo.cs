/// <summary>
/// Player progress that GameManager loads from and saves to PlayerPrefs; the level starts at 1.
/// </summary>
public class PlayerInfo {
	public int LevelCurrent = 1;
	public int XP, PLEVEL, PHEALTH, PENERGY, PFOOD;
}
