/// <summary>
/// Holds one snapshot of a player's experience: the total, the level, the experience earned within
/// that level, the experience the level spans and the experience still missing. All values are
/// fixed at construction except ExpInNextLevel, which also has a setter.
/// </summary>
public class LevelData
{
	private int _totalExp;
	private int _currentLevelExp;
	private int _expToNextLevel;
	private int _level;
	private int _expInNextLevel;

	public LevelData(int totalExp,int currentLevelExp,int expToNexLevel, int level,int expInNextLevel)
	{
		_totalExp 		= totalExp;
		_currentLevelExp= currentLevelExp;
		_expToNextLevel	= expToNexLevel;
		_level			= level;
		_expInNextLevel = expInNextLevel;


	}

	public int ExpInNextLevel { get { return _expInNextLevel;} set {_expInNextLevel = value; } }

	public int Level
	{
		get
		{
			return _level;
		}
	}
	
	public int ExpToNextLevel
	{
		get
		{
			return _expToNextLevel;
		}
	}
	
	public int CurrentLevelExp
	{
		get
		{
			return _currentLevelExp;
		}
	}
	
	public int TotalExp
	{
		get
		{
			return _totalExp;
		}
	}
}
