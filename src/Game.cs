/*
 * Runs an endless-runner round. Awake fills disabled pools of stage pieces, characters and stars.
 * Start restores the stored star total, starts music and launches the StartGame coroutine. That
 * coroutine keeps picking an inactive stage piece, preferring one not among the last three used,
 * waits until the player is far enough past the previous spawn, then enables it at the spawn
 * point. Update turns the player's z into distance and level, stage spawn containers draw free
 * objects through SpawnObjFromPool, and EndGame ends the spawn loop through GameOver and stores
 * the best score.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour
{
    public AudioSource starSound;
    /// <summary>
    /// Static, so it is shared and readable without the instance; Awake resets it to 1, so each new
    /// round starts at level 1.
    /// </summary>
    public static int m_level = 1;
    /// <summary>
    /// Player z at which the next level begins; Update moves it further ahead on every level-up.
    /// </summary>
    public float m_levelCurrentDist;
    /// <summary>
    /// Base gap between levels; the gap after reaching level n is n times this value.
    /// </summary>
    public int m_levelDistInc = 300;
    public float m_speed = 1f;
    public Stage m_stageTest;
    public Stage[] m_stagePrefabs;
    /// <summary>
    /// PlayerPrefs keys for the four power-up flags, each stored as 1 for owned and 0 otherwise.
    /// </summary>
    public static string sideWaySpeedKeyword = "sidewaySpeed";
    public static string shrinkenKeyword = "Shrinken";
    public static string forwardSpeedKeyword = "forwardSpeed";
    public static string magnetKeyword = "magnet";

    /// <summary>
    /// Ring of the last three stage instances enabled; StartGame avoids these when it can and
    /// overwrites the oldest slot after each spawn.
    /// </summary>
    private Stage[] m_stagePrefabsPrevSpawned = new Stage[3];
    private int m_stagePrefabsPrevSpawnedIndex;

    /// <summary>
    /// Every stage instance the game uses, created disabled in Awake and reused; one is free while
    /// IsObjActive is false.
    /// </summary>
    private List<Stage> m_stagePrefabsSpawnPool = new List<Stage>();
    /// <summary>
    /// Most recently enabled stage; its m_minWaitDistOut sets how far the player must run before
    /// the next one.
    /// </summary>
    private Stage m_lastUsedGameStage;

    private float m_distanceRan;
    /// <summary>
    /// m_distanceRan at the last stage spawn; 0 means nothing has spawned yet, which skips both
    /// spawn waits.
    /// </summary>
    private float m_distanceRanPrevSpawn;
    /// <summary>
    /// Player z at Start, used only to shift a negative start to zero in GetDistanceRan.
    /// </summary>
    private float m_startPosZ;

    public Transform m_spawnPos;

    public ObjBase[] m_character1Prefabs;
    public int m_character1SpawnAmount = 25;
    /// <summary>
    /// Where the next free-object search begins, so searches resume after the last slot checked
    /// instead of always scanning from the front.
    /// </summary>
    private int m_character1SpawnPoolIndex;
    private List<ObjBase> m_character1SpawnPool = new List<ObjBase>();

    public ObjBase[] m_starPrefabs;
    public int m_starSpawnAmount = 25;
    private int m_starSpawnPoolIndex;
    private List<ObjBase> m_starSpawnPool = new List<ObjBase>();

    /// <summary>
    /// True only when Pause muted sound that was on, so UnPause and OnDestroy do not turn on sound
    /// the player had off.
    /// </summary>
    private bool m_soundEnabledButPaused;
    public static Game Instance { get; set; }
    public bool GameOver { get; set; }
    public int StarScore { get; set; }
    public int StageCount {get; set;}


    public bool m_debug = true;
    public bool m_debugCrashOff = true;

    /* 
     *
     * 
     *  GAME SETUP + OBJ SETUP
     * 
     * 
     */

    void Awake()
    {
        // A second Game removes only its own component and skips all setup, leaving the first
        // instance's pools and state in use.
        if (Instance != null)
        {
            Destroy(this);
            return;
        }

        Instance = this;
        GameOver = false;
        StarScore = 0;
        StageCount = 0;
        m_level = 1;

        //Stage Setup
        if (m_stageTest)
        {
            // With a test stage assigned, six copies of it fill the pool instead of the prefab
            // list; they are separate instances, so the recent-spawn check still tells them apart.
            for (int i = 0; i < 6; i++)
            {
                Stage gsTmp = Instantiate(m_stageTest, m_stageTest.transform.position, m_stageTest.transform.rotation) as Stage;
                // Pooled instances start hidden and inactive until StartGame chooses them.
                gsTmp.DisableObj();
                m_stagePrefabsSpawnPool.Add(gsTmp);
            }
        }
        else
        {
            for (int i = 0; i < m_stagePrefabs.Length; i++)
            {
                Stage gsTmp = Instantiate(m_stagePrefabs[i], m_stagePrefabs[i].transform.position, m_stagePrefabs[i].transform.rotation) as Stage;
                gsTmp.DisableObj();
                m_stagePrefabsSpawnPool.Add(gsTmp);
            }
        }


        //character1 spawn pool setup
        for (int i = 0; i < m_character1SpawnAmount; i++)
        {
            // Each slot picks a random prefab (upper bound exclusive), so the pool's mix of types
            // varies per run.
            int objIndex = UnityEngine.Random.Range(0, m_character1Prefabs.Length);
            ObjBase tmpObj = Instantiate(m_character1Prefabs[objIndex], m_character1Prefabs[objIndex].transform.position,
                m_character1Prefabs[objIndex].transform.rotation) as ObjBase;
            tmpObj.DisableObj();
            m_character1SpawnPool.Add(tmpObj);
        }

        //star spawn pool setup
        for (int i = 0; i < m_starSpawnAmount; i++)
        {
            int objIndex = UnityEngine.Random.Range(0, m_starPrefabs.Length);
            ObjBase tmpObj = Instantiate(m_starPrefabs[objIndex], m_starPrefabs[objIndex].transform.position, 
                m_starPrefabs[objIndex].transform.rotation) as ObjBase;
            tmpObj.DisableObj();
            m_starSpawnPool.Add(tmpObj);
        }

        //level dist setup
        m_levelCurrentDist = m_levelDistInc;
    }

    // Use this for initialization
    void Start()
    {
        if (SoundManager.Instance)
        {
            if (!SoundManager.Instance.IsSoundEnabled())
            {
                SoundManager.Instance.DisableAllSound();
            }

            if (SoundManager.Instance.m_music.Length > 0)
            {
                SoundManager.Instance.PlayBackgroundMusic(SoundManager.Instance.m_music[0], true, false, 1f);
            }
        }

        // Loads the persisted star total so the menu opens with the stored count rather than zero.
        StarScore = GetStars();

        if (Player.Instance)
        {
            m_startPosZ = Player.Instance.transform.position.z;
        }

        if (UIInGameMenu.Instance)
        {
            UIInGameMenu.Instance.UpdateScore(StarScore);
        }

        // Passing false leaves StageCount at the 0 set in Awake.
        UpdateStageCount(false);
        // The spawn loop runs for this component's lifetime and ends only when GameOver becomes
        // true.
        StartCoroutine(StartGame());
    }

    // Update is called once per frame
    void Update()
    {
        if (!Player.Instance)
        {
            return;
        }

        // This is the raw world z, not the distance from the start; GetDistanceRan adjusts it for
        // display.
        m_distanceRan = Player.Instance.transform.position.z;

        //level dist inc
        if (m_distanceRan > m_levelCurrentDist)
        {
            m_level++;

            // The next threshold counts from the current position, so gaps grow each level. With
            // an increment of 300, passing z 300 gives level 2 and a threshold near 300 + 600 =
            // 900; passing that gives level 3 and about 900 + 900 = 1800.
            m_levelCurrentDist = m_distanceRan + (m_level * m_levelDistInc);

            // Each level-up also adds one point to the GUI score through its coroutine.
            StartCoroutine(GlobalGameGUI.Instance.UpdateScoreText());
        }

        if (UIInGameMenu.Instance)
        {
            UIInGameMenu.Instance.UpdateDistance(GetDistanceRan());
        }

        if (m_debug)
        {
            Debug.Log("m_level: " + m_level + " | m_distanceRan ( " + m_distanceRan + " ) > m_levelCurrentDist ( " + m_levelCurrentDist + " )");
        }
    }

    #region DISTANCE/STAGE COUNT
    /// <summary>
    /// Floors the distance. A negative start is shifted by its size, so a start of -50 and z 120
    /// give 170. A non-negative start is not subtracted, so a start of 10 and z 120 give 120.
    /// </summary>
    public int GetDistanceRan()
    {
        if (m_startPosZ < 0)
        {
            return Mathf.FloorToInt(m_distanceRan + Mathf.Abs(m_startPosZ));
        }

        return Mathf.FloorToInt(m_distanceRan);
    }

    #endregion

    #region OBJECTS SPAWNING
    /// <summary>
    /// Scans the pool for the container's type in a circle from that type's cursor, checking each
    /// slot at most once, and takes the first inactive object. The cursor moves past every slot
    /// checked, the chosen one included, so the next call starts after it. When all are active, or
    /// the type is neither CHARACTER_1 nor STAR, nothing spawns and the container is given nothing.
    /// </summary>
    public void SpawnObjFromPool(StageSpawnContainer a_spawnContainer)
    {
        ObjBase objToSpawn = null;

        switch (a_spawnContainer.m_objType)
        {
            case Stage.ObjBaseTypes.CHARACTER_1:
                {
                    int loopIndex = 0;
                    while (!objToSpawn && loopIndex < m_character1SpawnPool.Count)
                    {
                        // With 25 objects and the cursor at 24, slot 24 is checked and the cursor
                        // wraps to 0 for the next step.
                        ObjBase tmpObj = m_character1SpawnPool[m_character1SpawnPoolIndex];

                        if (!tmpObj.IsObjActive)
                        {
                            objToSpawn = tmpObj;
                        }

                        loopIndex++;
                        m_character1SpawnPoolIndex++;
                        if (m_character1SpawnPoolIndex >= m_character1SpawnPool.Count)
                        {
                            m_character1SpawnPoolIndex = 0;
                        }
                    }
                    break;
                }
            case Stage.ObjBaseTypes.STAR:
                {
                    int loopIndex = 0;
                    while (!objToSpawn && loopIndex < m_starSpawnPool.Count)
                    {
                        ObjBase tmpObj = m_starSpawnPool[m_starSpawnPoolIndex];

                        if (!tmpObj.IsObjActive)
                        {
                            objToSpawn = tmpObj;
                        }

                        loopIndex++;
                        m_starSpawnPoolIndex++;
                        if (m_starSpawnPoolIndex >= m_starSpawnPool.Count)
                        {
                            m_starSpawnPoolIndex = 0;
                        }
                    }
                    break;
                }
        }

        if(objToSpawn){
			objToSpawn.SetPosition(a_spawnContainer.transform.position);
			objToSpawn.EnableObj();
			a_spawnContainer.SetSpawnedObj(objToSpawn);
		}

    }
    #endregion

    #region GAME START - END
    /// <summary>
    /// Each pass waits out the last stage's exit distance, builds the list of inactive stages,
    /// picks one at random while avoiding recent ones, waits out the chosen stage's entry distance
    /// and enables it at m_spawnPos. Both waits count from the same previous-spawn distance, so the
    /// larger of the two is what holds the spawn back. Every pass yields at least once, so at most
    /// one stage spawns per frame.
    /// </summary>
    IEnumerator StartGame()
    {
        while (!GameOver)
        {
            float distIn = 0f;
            float distOut = 0f;

            if (m_lastUsedGameStage)
            {
                // A value of -1 or below means no exit wait; any larger value, zero included, is
                // used as the distance.
                if (m_lastUsedGameStage.m_minWaitDistOut > -1f)
                {
                    distOut = m_lastUsedGameStage.m_minWaitDistOut;
                }
            }

            // Skipped before the first spawn, so the first stage appears without waiting.
            if (m_distanceRanPrevSpawn != 0f)
            {
                // Polls once per frame until the player passes the previous spawn distance plus
                // the exit wait.
                while (m_distanceRan < m_distanceRanPrevSpawn + distOut)
                {
                    yield return null;
                }
            }

            // Works on a copy so the removals below leave the pool itself intact.
            List<Stage> stagePrefabsTmp = new List<Stage>();
            for (int i = 0; i < m_stagePrefabsSpawnPool.Count; i++)
            {
                stagePrefabsTmp.Add(m_stagePrefabsSpawnPool[i]);
            }

            //if spawn obj is active
            for (int sIndex = stagePrefabsTmp.Count - 1; sIndex >= 0; sIndex--)
            {
                // Runs backwards so RemoveAt does not shift an unchecked entry into the current
                // index.
                if (stagePrefabsTmp[sIndex].IsObjActive)
                {
                    stagePrefabsTmp.RemoveAt(sIndex);
                }
            }

            //Get random prefab to make sure of
            int objIndex = UnityEngine.Random.Range(0, stagePrefabsTmp.Count);

            //If the prefab chosen is previously spawned
            bool foundIndex = false;
            // Caps the retries: once the attempt count reaches the number of remaining candidates,
            // the current pick is kept even if it is recent. For example, with two free stages
            // that are both in the recent ring, the first pick is removed, one remains and the
            // count is 1, so that last stage is used.
            int failSafeCount = 0;
            while (!foundIndex && stagePrefabsTmp.Count > 0)
            {
                foundIndex = true;
                for (int oIndex = 0; oIndex < m_stagePrefabsPrevSpawned.Length; oIndex++)
                {
                    if (stagePrefabsTmp[objIndex] == m_stagePrefabsPrevSpawned[oIndex])
                    {
                        foundIndex = false;
                        break;
                    }
                }

                if (!foundIndex)
                {
                    // A recent pick is dropped and a new index drawn; if the list becomes empty,
                    // Random.Range(0, 0) returns 0 and the loop ends with nothing to spawn.
                    stagePrefabsTmp.Remove(stagePrefabsTmp[objIndex]);
                    objIndex = UnityEngine.Random.Range(0, stagePrefabsTmp.Count);
                }
                failSafeCount++;
                if (failSafeCount >= stagePrefabsTmp.Count)
                {
                    foundIndex = true;
                }
                yield return null;
            }

            //spawn obj
            if (stagePrefabsTmp.Count > 0)
            {
                // Overwrites the oldest slot of the recent ring, with the index cycling 0, 1, 2,
                // 0.
                m_stagePrefabsPrevSpawned[m_stagePrefabsPrevSpawnedIndex] = stagePrefabsTmp[objIndex];
                m_stagePrefabsPrevSpawnedIndex++;
                if (m_stagePrefabsPrevSpawnedIndex >= m_stagePrefabsPrevSpawned.Length)
                {
                    m_stagePrefabsPrevSpawnedIndex = 0;
                }

                // Follows the same -1 rule as the exit wait, read from the chosen stage.
                if (stagePrefabsTmp[objIndex].m_minWaitDistIn > -1f)
                {
                    distIn = stagePrefabsTmp[objIndex].m_minWaitDistIn;
                }

                if (m_distanceRanPrevSpawn != 0f)
                {
                    while (m_distanceRan < m_distanceRanPrevSpawn + distIn)
                    {
                        yield return null;
                    }
                }

                m_lastUsedGameStage = stagePrefabsTmp[objIndex];
                m_lastUsedGameStage.SetPosition(m_spawnPos.position);
                m_lastUsedGameStage.EnableObj();

                // This distance becomes the base for both waits on the next pass.
                m_distanceRanPrevSpawn = m_distanceRan;
            }

            stagePrefabsTmp.Clear();

            yield return null;
        }
        Debug.Log("Game.cs -> StartGame = exit object spawning loop");
    }

    /// <summary>
    /// The best-score check must come before SetBestScore, since once the new score is stored it
    /// would no longer be greater.
    /// </summary>
    public void EndGame()
    {
        GameOver = true;
        if (GetDistanceRan() > GetBestScore())
        {
            StartCoroutine(PlayBestScoreEffect());
        }

        SetBestScore(GetDistanceRan());

        if (SoundManager.Instance)
        {
            SoundManager.Instance.StopBackgroundMusic(false, 1f);
            SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.m_sFXCollision, Vector3.zero, 1f, 1f, 1, 1f);
        }

        if (UIInGameMenu.Instance)
        {
            UIInGameMenu.Instance.ShowResults();
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so the two-second delay stalls while the game is paused.
    /// The punch runs only if the score container has an ObjGUIPunchScale.
    /// </summary>
    IEnumerator PlayBestScoreEffect()
    {
        yield return new WaitForSeconds(2f);

        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlayClipAtPoint(SoundManager.Instance.m_sFXHighScore, Vector3.zero, 1f, 1f, 1, 1f);
        }

        if (UIInGameMenu.Instance && UIInGameMenu.Instance.m_scoreContainer.GetComponent<ObjGUIPunchScale>())
        {
            UIInGameMenu.Instance.m_scoreContainer.GetComponent<ObjGUIPunchScale>().EnablePunch();
        }

        yield return null;
    }
    #endregion

    #region STARS
    public int GetStars()
    {
        return EncryptedPlayerPrefs.GetInt("STAR_COUNT", 0);
    }

    public void IncStars(int a_incVal)
    {
        // Adds to the stored value rather than to StarScore, then mirrors the result into
        // StarScore.
        int tmpStarCount = GetStars() + a_incVal;
        EncryptedPlayerPrefs.SetInt("STAR_COUNT", tmpStarCount);
        StarScore = tmpStarCount;
    }

    public void DecStars(int a_decVal)
    {
        int tmpStarCount = GetStars() - a_decVal;

        // Clamped at zero: 3 stored stars minus 5 saves 0.
        if (tmpStarCount < 0)
        {
            tmpStarCount = 0;
        }

        EncryptedPlayerPrefs.SetInt("STAR_COUNT", tmpStarCount);
        StarScore = tmpStarCount;
    }

    /// <summary>
    /// Worth three points on the GUI score, through three coroutines that each add one; the stored
    /// star count is not changed here.
    /// </summary>
    public void CollectStar()
    {
        for (int i = 0; i < 3; i++)
        {
            StartCoroutine(GlobalGameGUI.Instance.UpdateScoreText());
        }

        starSound.Play();
    }
	#endregion
	
	#region PLAYER POWERUPS
    //PlayerPrefs
    public PlayerPowerUps GetPlayerStats()
    {
        //Get Data
        int sideWaysSpeed = PlayerPrefs.GetInt(sideWaySpeedKeyword);
        // PlayerPrefs.GetInt gives 0 for a missing key, and only a stored 1 maps to true below, so
        // unset power-ups read as not owned.
        int shrinken = PlayerPrefs.GetInt(shrinkenKeyword);
        int forwardSpeed = PlayerPrefs.GetInt(forwardSpeedKeyword);
        int magnet = PlayerPrefs.GetInt(magnetKeyword);
        //Export
        PlayerPowerUps result = new PlayerPowerUps();
        //Return Result
        result.HasSidewaysSpeed = sideWaysSpeed == 1 ? true : false;
        result.HasShrink = shrinken == 1 ? true : false;
        result.HasForwardSpeed = forwardSpeed == 1 ? true : false;
        result.HasMagnet = magnet == 1 ? true : false;
        return result;
    }

    /// <summary>
    /// Writes each flag as 1 or 0 under the same keys GetPlayerStats reads.
    /// </summary>
    public void SetPlayerStat(PlayerPowerUps ppu)
    {
        //Set Data
        int sideWaysSpeed = ppu.HasSidewaysSpeed ? 1 : 0;
        int shrinken = ppu.HasShrink ? 1 : 0;
        int forwardSpeed = ppu.HasForwardSpeed ? 1 : 0;
        int magnet = ppu.HasMagnet ? 1 : 0;
        //Export to PlayerPrefs
        PlayerPrefs.SetInt(sideWaySpeedKeyword, sideWaysSpeed);
        PlayerPrefs.SetInt(shrinkenKeyword, shrinken);
        PlayerPrefs.SetInt(forwardSpeedKeyword, forwardSpeed);
        PlayerPrefs.SetInt(magnetKeyword, magnet);
    }
    #endregion PLAYER POWERUPS


    /// <summary>
    /// Each stat reads its own key with a default of 1; a stat outside the five cases returns 0.
    /// </summary>
    public int GetCubeLevel(Player.PlayerStat a_stat)
    {
        switch (a_stat)
        {
            case Player.PlayerStat.BLUE: return EncryptedPlayerPrefs.GetInt("BLUE_LEVEL_NUM", 1);
            case Player.PlayerStat.MAGI: return EncryptedPlayerPrefs.GetInt("GREEN_LEVEL_NUM", 1);
            case Player.PlayerStat.FAST: return EncryptedPlayerPrefs.GetInt("RED_LEVEL_NUM", 1);
            case Player.PlayerStat.ROTA: return EncryptedPlayerPrefs.GetInt("PURPLE_LEVEL_NUM", 1);
            case Player.PlayerStat.BLAK: return EncryptedPlayerPrefs.GetInt("BLACK_LEVEL_NUM", 1);
        }
        return 0;
    }

    #region STAGE COUNT
    /// <summary>
    /// Counts only when the flag is true, which is the default.
    /// </summary>
    public void UpdateStageCount(bool a_incStageCount = true)
    {
        if (a_incStageCount)
        {
            StageCount++;
        }
    }
    #endregion

    #region SCORING
    public int GetBestScore()
    {
		return EncryptedPlayerPrefs.GetInt("BEST_SCORE", 0);
    }

	/// <summary>
	/// Only raises the stored best; a lower or equal score leaves it unchanged.
	/// </summary>
	public void SetBestScore(int a_score)
    {
			if (a_score > GetBestScore()) {
				EncryptedPlayerPrefs.SetInt ("BEST_SCORE", a_score);
			}
    }
    #endregion
	
    #region PAUSE - UNPAUSE
    public void Pause()
    {
        // timeScale 0 halts scaled time for the whole game: deltaTime-based motion and
        // WaitForSeconds stop, though coroutines yielding null still resume each frame.
        Time.timeScale = 0f;

        if (SoundManager.Instance)
        {
            if (SoundManager.Instance.IsSoundEnabled())
            {
                m_soundEnabledButPaused = true;
            }

            SoundManager.Instance.DisableAllSound();
        }
    }

    public void UnPause()
    {
        Time.timeScale = 1f;

        if (SoundManager.Instance && m_soundEnabledButPaused)
        {
            SoundManager.Instance.EnableAllSound();
        }

        // Cleared so a later unpause does not turn sound on again.
        m_soundEnabledButPaused = false;
    }
    #endregion

    /// <summary>
    /// Restores sound and the global timeScale, so leaving the scene while paused does not leave
    /// the next scene frozen or muted.
    /// </summary>
    void OnDestroy()
    {
        if (SoundManager.Instance && m_soundEnabledButPaused)
        {
            SoundManager.Instance.EnableAllSound();
        }

        Time.timeScale = 1f;
    }
}

public class PlayerPowerUps
{
    public bool HasSidewaysSpeed;
    public bool HasShrink;
    public bool HasMagnet;
    public bool HasForwardSpeed;
}
