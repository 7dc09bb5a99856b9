/*
 * Holds the player's progress in static fields shared by every script, reads it from PlayerPrefs
 * once per run through Load, and derives upgrade costs, damage and speed from the levels.
 */
using UnityEngine;

public class Settings : MonoBehaviour {

	private static Settings instance = null;
	private static bool loaded = false;
	
	public static int turretLevel = 1;
	public static int fighterLevel = 1;
	public static int waveLevel = 1;
	
	public static int tachyStone = 0;
	
	public static float turretDamage = 10;
	public static float turretSpeed = 10;
	
	public static float fighterDamage = 10;
	public static float fighterSpeed = 150;

    public static bool VR_MODE = true;

	public static int GetTurretUpgradeCost()
	{
		if(turretLevel == 1)
			return 50;
	
		// Turret cost is 50 at level 1, then 100 at level 2 and 200 at level 3.
		return (turretLevel - 1) * 100;
	}
	
	public static int GetFighterUpgradeCost()
	{	
		return fighterLevel * 200;
	}
	
	public static float GetTurretDamage()
	{
		// Level 1 gives 5 and each further level adds 2.5; the fighter version below uses the same
		// formula.
		return (10f + ((turretLevel - 1) * 5)) / 2;
	}
	
	public static float GetTurretSpeed()
	{
		return 40f + (turretLevel * 10);
	}
	
	public static float GetFighterDamage()
	{
		return (10f + ((fighterLevel - 1) * 5)) / 2;
	}
	
	public static float GetFighterSpeed()
	{
		return fighterLevel * 150f;
	}
	
	public static void SaveAll()
	{
		
	}
	
	public static void SaveMoney()
	{
		PlayerPrefs.SetInt("TACHY STONE", tachyStone);
	}
	
	public static void SaveWaveLevel()
	{
		PlayerPrefs.SetInt("WAVE LEVEL", waveLevel);
	}
	
	public static void Load()
	{
		if(loaded)
			return;
		
		tachyStone = PlayerPrefs.GetInt("TACHY STONE");
		waveLevel = PlayerPrefs.GetInt("WAVE LEVEL");
		// A missing key reads as 0, so each level starts at 1 when nothing is saved.
		if(waveLevel == 0)
			waveLevel = 1;
		
		turretLevel = PlayerPrefs.GetInt("TURRET LEVEL");
		if(turretLevel == 0)
			turretLevel = 1;
		
		fighterLevel = PlayerPrefs.GetInt("FIGHTER LEVEL");
		if(fighterLevel == 0)
			fighterLevel = 1;
		
        loaded = true;
    }
	
	public static void ResetData()
	{
		// Writes zeros that Load then maps back to level 1, and a shield of 50.
		PlayerPrefs.SetInt("TACHY STONE", 0);
		PlayerPrefs.SetInt("WAVE LEVEL", 0);
		PlayerPrefs.SetInt("TURRET LEVEL", 0);
		PlayerPrefs.SetInt("FIGHTER LEVEL", 0);
		PlayerPrefs.SetInt("SHIP LEVEL", 0);
		PlayerPrefs.SetInt("SPACESHIP_SHIELD", 50);
		PlayerPrefs.Save();
		// Reads the reset values back, so later saves do not write the old ones.
		loaded = false;
		Load();
	}
}
