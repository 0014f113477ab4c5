/*
 * Keeps player progress in PlayerPrefs through static methods: an ads-removed flag, an extra
 * experience rate and the total experience. GetLevelData derives the level from the total on a
 * quadratic curve. AddXPToPlayer also adds to a static pending amount, which is reset when
 * HasExpToAdd is set to false.
 */
using UnityEngine;


public class LocalDataController : MonoBehaviour 
{
	private static string xpSaveName = "PlayerXP";
	private const float levelExponent=2.0f;
	private const float baseExp=80.0f;

	private static bool hasExpToAdd = false;
	private static int amountOfExpToAdd = 0;

	public static int AmountOfExpToAdd { get { return amountOfExpToAdd;} }
	public static bool HasExpToAdd { get { return hasExpToAdd;}
		set{
			if (!value)
			{
				amountOfExpToAdd = 0;
			}

			hasExpToAdd = value;
		}
	}
	void Start () 
	{
	  
	}

	public static bool HasRemovedAllAds()
	{
		if (PlayerPrefs.GetInt ("RemovedAllAds") == 1)
		{
			return true;
		}

		else
		{
			return false;
		}
	}

	public static void RemoveAllAds()
	{
		PlayerPrefs.SetInt ("RemovedAllAds", 1);
	}

	public static int GetDoubleExpRate()
	{
		return PlayerPrefs.GetInt ("ExtraXPRate");
	}

	public static void SetDoubleXPRate(int doubleAmount)
	{
		PlayerPrefs.SetInt ("ExtraXPRate", doubleAmount);
	}
	
	
	public static void AddXPToPlayer(int amount)
	{
		int doubleRate = GetDoubleExpRate ();

		// Each point is multiplied by rate + 1, so a rate of 0 (also what GetInt returns for a
		// missing key) adds the amount once and a rate of 1 doubles it.
		PlayerPrefs.SetInt (xpSaveName, PlayerPrefs.GetInt (xpSaveName) + amount * (doubleRate + 1));
		amountOfExpToAdd += amount * (doubleRate + 1);

	}
	
	public static LevelData GetLevelData()
	{
		int totalExp 			= PlayerPrefs.GetInt (xpSaveName);
		// The level is the floor of sqrt(totalExp / 80); for example, 500 XP gives sqrt(6.25) =
		// 2.5, which is level 2.
		int level 				= Mathf.RoundToInt ((float)decimal.Truncate ((decimal)(Mathf.Sqrt (totalExp / baseExp))));
		int currentLevelExp 	= totalExp - Mathf.RoundToInt (baseExp * Mathf.Pow (level, levelExponent));
		// Level n starts at 80·n². Level 2 starts at 320 and level 3 at 720, so 500 XP gives
		// currentLevelExp 180, expInNextLevel 400 and expToNextLevel 220.
		int expInNextLevel 	= Mathf.RoundToInt (baseExp * Mathf.Pow (level + 1, levelExponent)) - Mathf.RoundToInt (baseExp * Mathf.Pow (level, levelExponent));
		int expToNextLevel 	= expInNextLevel - currentLevelExp;

		LevelData data 			= new LevelData (totalExp, currentLevelExp, expToNextLevel, level, expInNextLevel);

		return data;

	}
}
