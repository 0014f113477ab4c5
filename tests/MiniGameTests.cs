/*
 * Plays the three small games through taps and simulated collisions and checks their physics,
 * spawning, scoring and game-over screen. Hits are sent by object name with "hit A B". The score
 * is read from the static GlobalGameGUI.score, which the base class resets to 0 before each test.
 * Each game ends on a spike, and the final score is shown shortly after.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiniGameTests : HostTest
{
    [Fact]
    public void DotUpFlapsUpFollowedByTheCameraScoresPartsAndDiesOnASpike()
    {
        Run("load DotUp", "wait 1.1");
        Transform player = Find("Player").transform;
        Camera camera = Camera.main;
        // Five terrain parts and two spikes are in place 1.1 seconds after loading, with the
        // player at y 0.
        Assert.Equal(5, All("TerrainPart(Clone)").Count);
        Assert.Equal(2, All("Spike(Clone)").Count);
        Assert.Equal(0f, player.position.y);
        Run("tap 360 640", "frames 10");
        Assert.True(player.position.y > 0.3f);
        // Two seconds after the tap the player has fallen below 0, while the camera stays above
        // 0.3 and then holds still. The camera keeps its highest point rather than following the
        // fall.
        Run("wait 2");
        float cameraTop = camera.transform.position.y;
        Assert.True(cameraTop > 0.3f && player.position.y < 0f);
        Run("wait 1");
        Assert.Equal(cameraTop, camera.transform.position.y, 3);

        // Two hits in a row add one part and one point, so a repeated hit counts once. Moving the
        // player to y 26 lets the next hit score again.
        Run("hit Player TerrainPart(Clone)", "hit Player TerrainPart(Clone)", "wait 1.1");
        Assert.Equal(6, All("TerrainPart(Clone)").Count);
        Assert.Equal(1, GlobalGameGUI.score);
        player.position = new Vector3(0f, 26f, 0f);
        Run("hit Player TerrainPart(Clone)", "wait 1.1");
        Assert.Equal(2, GlobalGameGUI.score);

        // Dying plays the death sound, shakes the camera and turns the background red.
        Run("hit Player Spike(Clone)");
        Assert.Contains("AudioSource.Play DeathSound", log.ToString());
        Assert.True(camera.GetComponent<CarJumpCamera>().Shaking);
        Assert.Equal(Color.red, camera.backgroundColor);
        Assert.Contains("Score: Your Score: 2", Run("wait 1.1", "show"));
    }

    [Fact]
    public void FlatFlappyCrossesFlipsSpawnsPipesScoresWrapsAndDiesOnASpike()
    {
        Run("load FlatFlappy");
        GameObject player = Find("Player");
        // The expected crossing speed works out to 1.125. A tap reverses its sign and spawns the
        // first pipe.
        float crossing = 2f * 5f * 720f / 1280f / 5f;
        Assert.Equal(crossing, player.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Empty(All("Pipe(Clone)"));

        Run("tap 360 640");
        Assert.Equal(-crossing, player.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Single(All("Pipe(Clone)"));
        // After 8.1 more seconds five pipes exist. The first one is coloured with the spawner's
        // first colour and sits above y 8.
        Run("wait 8.1");
        Assert.Equal(5, All("Pipe(Clone)").Count);
        FlatFlappySpawner spawner = Script<FlatFlappySpawner>();
        Assert.Equal(spawner.pipeColors[0], All("Pipe(Clone)")[0].transform.GetChild(0).GetComponent<SpriteRenderer>().color);
        Assert.True(All("Pipe(Clone)")[0].transform.position.y > -7f + 15f);

        // A pipe that touches the spawner is removed. Passing a pipe scores 1 after 0.4 seconds,
        // and leaving through the left bound puts the player at the right bound's x.
        Run("hit PipeSpawner Pipe(Clone)");
        Assert.Equal(4, All("Pipe(Clone)").Count);
        Run("hit Player Pipe(Clone)", "wait 0.4");
        Assert.Equal(1, GlobalGameGUI.score);
        Run("hit Player LeftBound");
        Assert.Equal(Find("RightBound").transform.position.x, player.transform.position.x);

        Run("hit Player Spike");
        Assert.False(player.GetComponent<FlatFlappyPlayer>().isAlive);
        // After death, pipes are neither spawned nor moved, so four remain at the same place 2.1
        // seconds later.
        Vector3 pipeAtDeath = All("Pipe(Clone)")[0].transform.position;
        Assert.Contains("Score: Your Score: 1", Run("wait 2.1", "show"));
        Assert.Equal(4, All("Pipe(Clone)").Count);
        Assert.Equal(pipeAtDeath, All("Pipe(Clone)")[0].transform.position);
    }

    [Fact]
    public void FrogGameAlternatesLedgesJumpsWhenGroundedAndEnteredLedgesTurnToGround()
    {
        Run("load FrogGame");
        GameObject player = Find("Player");
        FrogGameTerrainPart[] ledges = Ledges();
        // The four ledges, sorted by height, alternate their style and sit 2.5 units apart.
        Assert.Equal(4, ledges.Length);
        for (int i = 1; i < ledges.Length; i++)
        {
            Assert.NotEqual(ledges[i - 1].myTerrainStyle, ledges[i].myTerrainStyle);
            Assert.Equal(ledges[i - 1].transform.position.y + 2.5f, ledges[i].transform.position.y, 3);
        }

        Run("tap 360 640", "frames 2");
        Assert.Contains("AudioSource.Play JumpSound", log.ToString());
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0f);

        FrogGameTerrainPart first = ledges[0];
        // Entering the first ledge spawns a fifth one. Within 0.3 seconds the ledge has scored and
        // hidden its normal terrain. By 0.5 seconds the terrain is back and the ledge's first
        // spike is hidden.
        Run("hit Player " + first.name);
        Assert.Equal(5, Ledges().Length);
        Run("wait 0.3");
        Assert.Equal(1, GlobalGameGUI.score);
        Assert.False(first.normalTerrain.gameObject.activeSelf);
        Run("wait 0.2");
        Assert.True(first.normalTerrain.gameObject.activeSelf);
        Assert.False(first.spikes[0].gameObject.activeSelf);

        // A player standing on the ledge is pushed sideways at 4 units per second, negative for a
        // Left ledge. Three seconds later the fall speed has settled at 10 downward.
        player.transform.position = first.transform.position + new Vector3(0f, 0.5f, 0f);
        Run("wait 1", "frames 1");
        float push = first.myTerrainStyle == FrogGameTerrainPart.TerrainStyle.Left ? -4f : 4f;
        Assert.Equal(push, player.GetComponent<Rigidbody2D>().velocity.x);
        Run("wait 3");
        Assert.Equal(-10f, player.GetComponent<Rigidbody2D>().velocity.y, 3);

        Run("hit Player Spike");
        Assert.True(Camera.main.GetComponent<CarJumpCamera>().Shaking);
        Assert.Contains("ParticleSystem.Play DeathParticles", log.ToString());
        Assert.Contains("Score: Your Score: 1", Run("wait 1.1", "show"));
    }

    /// <summary>
    /// Collects every active FrogGameTerrainPart and sorts the parts from lowest to highest y, so
    /// index 0 is the bottom ledge.
    /// </summary>
    static FrogGameTerrainPart[] Ledges()
    {
        System.Collections.Generic.List<FrogGameTerrainPart> ledges = new System.Collections.Generic.List<FrogGameTerrainPart>();
        foreach (GameObject go in Engine.Objects())
            if (go.activeInHierarchy && go.GetComponent<FrogGameTerrainPart>()) ledges.Add(go.GetComponent<FrogGameTerrainPart>());
        ledges.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
        return ledges.ToArray();
    }
}
