/*
 * Runs the endless runner and checks steering, stage spawning, levels, stars, crashes, powerups,
 * pause and jumping. Stars and the best score live in EncryptedPlayerPrefs, while powerups are
 * plain prefs set before loading. Several tests set public fields of Game, Player and
 * PlayerCollision to build a case. Screen x maps to the craft through the main camera, so expected
 * craft positions come from ScreenToWorldPoint.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunnerTests : HostTest
{
    [Fact]
    public void CraftRunsSteersWithinTheEdgesAndTrackAndCameraFollow()
    {
        Run("load Runner");
        Transform player = Find("Player").transform, craft = Find("Craft").transform;
        Ground ground = Script<Ground>();
        // Holding at screen x 720 drives the craft to that edge's world x, and holding at x 0
        // drives it to the other edge, so steering stops at the screen edges.
        Run("press 720 640", "wait 1");
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(720f, 0f, 0f)).x, craft.position.x, 1);
        Run("release 720 640", "press 0 640", "wait 1");
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(0f, 0f, 0f)).x, craft.position.x, 1);

        // After six seconds the run has passed z 150 and the camera trails 10 behind. The first
        // ground piece lies ahead of the player, and the HUD shows the distance from
        // GetDistanceRan.
        Run("release 0 640", "wait 6");
        Assert.True(player.position.z > 150f);
        Assert.Equal(player.position.z - 10f, Camera.main.transform.position.z, 3);
        Assert.True(ground.m_groundObjs[0].position.z > player.position.z);
        Assert.Contains("Distance: " + Script<Game>().GetDistanceRan() + "m", Run("show"));
        Assert.NotEmpty(All("Obstacle(Clone)"));
        Assert.NotEmpty(All("Star(Clone)"));
        // Stars are spawned as children of a StageSpawnContainer.
        Assert.IsType<StageSpawnContainer>(All("Star(Clone)")[0].transform.parent.GetComponent<StageSpawnContainer>());
    }

    [Fact]
    public void StagesKeepComingAndNeverRepeatOneOfTheLastThree()
    {
        Run("load Runner");
        List<string> spawned = new List<string>();
        HashSet<GameObject> active = new HashSet<GameObject>();
        // 1800 single frames must produce at least eight stages. A stage object counts once while
        // active and counts again only after it has been deactivated, so reuse of an object
        // registers as a new spawn.
        for (int frame = 0; frame < 1800; frame++)
        {
            Run("frames 1");
            foreach (Stage stage in Stages())
                if (active.Add(stage.gameObject)) spawned.Add(stage.name);
            active.RemoveWhere(go => !go.activeSelf);
        }
        Assert.True(spawned.Count >= 8);
        for (int i = 1; i < spawned.Count; i++)
            Assert.DoesNotContain(spawned[i], spawned.GetRange(System.Math.Max(0, i - 3), System.Math.Min(3, i)));
        // At the end no more than three stages are active, with between one and nine obstacles.
        Assert.True(Stages().Count <= 3);
        Assert.InRange(All("Obstacle(Clone)").Count, 1, 9);
    }

    static List<Stage> Stages()
    {
        List<Stage> stages = new List<Stage>();
        foreach (GameObject go in Engine.Objects())
            if (go.activeSelf && go.GetComponent<Stage>()) stages.Add(go.GetComponent<Stage>());
        return stages;
    }

    [Fact]
    public void LevelGrowsWithTheDistanceAndTheGapGrowsWithTheLevel()
    {
        // Loading resets a level left at 4 back to 1. With an increment of 20 and the mark at 20,
        // the first level-up moves the mark to 40 beyond the player, which is 20 times the new
        // level 2, and adds one point.
        Game.m_level = 4;
        Run("load Runner");
        Assert.Equal(1, Game.m_level);
        Game game = Script<Game>();
        game.m_levelDistInc = 20;
        game.m_levelCurrentDist = 20f;
        while (Game.m_level == 1) Run("frames 1");
        Assert.Equal(Find("Player").transform.position.z + 40f, game.m_levelCurrentDist, 3);
        Run("wait 0.4");
        Assert.Equal(1, GlobalGameGUI.score);
    }

    [Fact]
    public void StarAddsToStoredStarsScoreSoundAndHud()
    {
        Run("load Runner", "wait 1");
        GameObject star = Find("Star(Clone)");
        // One star adds 1 to STAR_COUNT and 3 to the score, plays its sound and deactivates the
        // star.
        string screen = Run("hit Player Star(Clone)", "wait 0.4", "show");
        Assert.Equal(1, EncryptedPlayerPrefs.GetInt("STAR_COUNT", 0));
        Assert.Equal(3, GlobalGameGUI.score);
        Assert.Contains("AudioSource.Play StarSound", log.ToString());
        Assert.Contains("StarScore: 1", screen);
        Assert.False(star.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ObstacleCrashesEndsTheGameAndSavesTheBestDistance(bool newBest)
    {
        // A stored best of 100000 cannot be beaten, so that case keeps it and plays no high-score
        // sound. With no stored best, the crash distance becomes the best. The distance is read
        // before the crash and must not change after it.
        if (!newBest) EncryptedPlayerPrefs.SetInt("BEST_SCORE", 100000);
        Run("load Runner", "wait 1");
        Game game = Script<Game>();
        int distance = game.GetDistanceRan();
        string screen = Run("hit Player Obstacle(Clone)", "wait 2.1", "show");
        Assert.True(game.GameOver);
        Assert.True(Find("Crash").activeSelf);
        Assert.Contains("ResultsDistance: Distance: " + distance + "m", screen);
        Assert.Contains("[ReloadGame(true)]", screen);
        Assert.Equal(newBest ? distance : 100000, game.GetBestScore());
        Assert.Equal(newBest, log.ToString().Contains("PlayOneShot Effects HighScore"));
        Assert.Equal(distance, game.GetDistanceRan());
    }

    [Fact]
    public void StarsNeverGoBelowZeroAndCubeLevelsDefaultToOne()
    {
        Run("load Runner");
        Game game = Script<Game>();
        // Taking 5 from 2 stars gives 0, not −3. Cube levels read 1 until one is saved; after
        // RED_LEVEL_NUM is set to 4, FAST returns 4.
        game.IncStars(2);
        game.DecStars(5);
        Assert.Equal(0, game.GetStars());
        Assert.Equal(0, game.StarScore);
        foreach (Player.PlayerStat stat in System.Enum.GetValues(typeof(Player.PlayerStat)))
            Assert.Equal(1, game.GetCubeLevel(stat));
        EncryptedPlayerPrefs.SetInt("RED_LEVEL_NUM", 4);
        Assert.Equal(4, game.GetCubeLevel(Player.PlayerStat.FAST));
    }

    [Fact]
    public void GateCountsAStageWithoutHarm()
    {
        Run("load Runner", "wait 1", "hit Player Gate");
        Assert.Equal(1, Script<Game>().StageCount);
        Assert.False(Script<Game>().GameOver);
    }

    [Fact]
    public void SavedPowerupsChangeTheCraftAndTheStartBurstDoublesTheSpeed()
    {
        // With all four powerups saved at 1, the speed becomes 30 + 8 × 0.15 = 31.2. The sphere is
        // on at scale 9, the player is scaled to 0.6 and the mouse point sits at y −8.
        foreach (string powerup in new[] { "forwardSpeed", "magnet", "Shrinken", "sidewaySpeed" }) Run("pref " + powerup + " 1");
        Run("load Runner");
        Player player = Script<Player>();
        Assert.Equal(30f + 8 * 0.15f, Script<Game>().m_speed, 3);
        Assert.True(player.m_interactiveSphere.gameObject.activeSelf);
        Assert.Equal(9f, player.m_interactiveSphere.localScale.x);
        Assert.Equal(0.6f, player.transform.localScale.x, 3);
        Assert.Equal(-8f, player.m_mousePosObj.localPosition.y, 3);

        // At 0.3 seconds the start burst has doubled 31.2 to 62.4; by 2.3 seconds the speed is
        // back at 31.2.
        Run("wait 0.3");
        Assert.Equal(2 * 31.2f, Script<Game>().m_speed, 3);
        Run("wait 2");
        Assert.Equal(31.2f, Script<Game>().m_speed, 3);
    }

    [Fact]
    public void WithoutPowerupsTheMagnetSphereIsOff()
    {
        Run("load Runner");
        Assert.False(Script<Player>().m_interactiveSphere.gameObject.activeSelf);
        Assert.Equal(30f, Script<Game>().m_speed);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeRestoresThem()
    {
        // Pausing freezes the player's z and mutes the listener. UnPause restores volume 1 and
        // movement.
        Run("load Runner", "wait 0.5", "click Pause");
        Transform player = Find("Player").transform;
        float z = player.position.z;
        Run("wait 1");
        Assert.Equal(z, player.position.z);
        Assert.Equal(0f, AudioListener.volume);

        Run("click UnPause", "wait 0.5");
        Assert.True(player.position.z > z);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void ReleaseOverGroundJumpsWhenJumpingIsOn()
    {
        Run("load Runner");
        PlayerCollision collision = Script<PlayerCollision>();
        // Setting a jump force alone does nothing. A release over the ground gives the upward 5
        // only once m_jumpEnabled is set.
        collision.m_jumpForce = new Vector3(0f, 5f, 0f);
        Run("press 360 640", "release 360 640");
        Assert.Equal(0f, Find("Player").GetComponent<Rigidbody>().velocity.y);

        collision.m_jumpEnabled = true;
        Run("press 360 640", "release 360 640");
        Assert.Equal(5f, Find("Player").GetComponent<Rigidbody>().velocity.y);
    }
}
