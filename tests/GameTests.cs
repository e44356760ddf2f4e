/*
 * Tests the example game end to end. Each test's constructor clears the saved ints and reloads
 * scene 0, so every test starts from a fresh scene with a spawned ball. The tests push text
 * commands through Program.Command and then read state straight from the stub: objects, panels,
 * velocities and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene 0 through the commands the start reads.
public class GameTests
{
    public GameTests()
    {
        // PlayerPrefs survives scene loads, so without this the counts from an earlier test would
        // carry into the next.
        PlayerPrefs.DeleteAll();
        Program.Load();
    }

    /// <summary>
    /// Null when no clone is active.
    /// </summary>
    static GameObject Ball => GameObject.Find("Ball(Clone)");

    static AudioSource Music => GameObject.Find("Music").GetComponent<AudioSource>();

    static Vector3 PlayerVelocity => GameObject.Find("Player").GetComponent<Rigidbody>().velocity;

    static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    /// <summary>
    /// Passes when the squared distance is under 1e-4, that is, within 0.01 units.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        var difference = expected - actual;
        Assert.True(difference.x * difference.x + difference.y * difference.y + difference.z * difference.z < 1e-4f, $"{expected} != {actual}");
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Command(line);
        }
    }

    [Fact]
    public void MenuSwitchesPanels()
    {
        Assert.Equal("Menu", Program.Panels());
        Run("enter Pick Up", "click OnClickPlay");
        Assert.Equal("Gameplay", Program.Panels());
        Run("click OnClickOpions");
        Assert.Equal("Menu, Options", Program.Panels());
        Run("click OnClickOpionBack");
        Assert.Equal("Menu", Program.Panels());
        Run("click OnClickPlay", "key escape");
        Assert.Equal("Menu", Program.Panels());
    }

    [Fact]
    public void RetryReloadsAndExitQuits()
    {
        Run("enter Goal");
        var (game, ball) = (GameManager.instance, Ball);
        Run("click OnClickRetry");
        // Retry rebuilds the scene with a new manager and a new ball, but the count of 1 is kept
        // in PlayerPrefs.
        Assert.NotSame(game, GameManager.instance);
        Assert.NotSame(ball, Assert.IsType<GameObject>(Ball));
        Assert.Equal(1, PlayerPrefs.GetInt("counts"));
        var quit = false;
        Application.quitting += () => quit = true;
        Run("click OnClickExit");
        Assert.True(quit);
    }

    [Fact]
    public void OneBallSpawnsAtSpawnPoint()
    {
        var ball = Assert.Single(Engine.objects, found => found.name.EndsWith("(Clone)"));
        Assert.Same(GameObject.Find("Spawn Point").transform, ball.transform.parent);
        Near(Position("Spawn Point"), ball.transform.position);
    }

    [Fact]
    public void GoalScoresAndRespawns()
    {
        var ball = Ball;
        Run("enter Goal");
        Assert.Equal(1, PlayerPrefs.GetInt("counts"));
        Assert.Equal("Score count: 1", GameManager.instance.countText.text);
        Assert.DoesNotContain(ball, Engine.objects);
        Near(Position("Spawn Point"), Position("Ball(Clone)"));
    }

    [Fact]
    public void FifthGoalWinsThenEndsAfterASecond()
    {
        Run("enter Goal", "enter Goal", "enter Goal", "enter Goal");
        var ball = Ball;
        Run("enter Goal");
        Assert.Equal("You Win!!", GameManager.instance.winText.text);
        // The fifth goal resets the count to 0 and keeps the same ball.
        Assert.Equal(0, PlayerPrefs.GetInt("counts"));
        Assert.Same(ball, Ball);
        // The goal's own 0.02 s frame plus 0.9 s is still short of a second; the 0.2 s that
        // follows passes it.
        Run("wait 0.9");
        Assert.True(Music.isPlaying);
        Assert.Equal("Menu", Program.Panels());
        Run("wait 0.2");
        Assert.False(Music.isPlaying);
        Assert.Equal("Menu, Game Over", Program.Panels());
    }

    [Fact]
    public void HazardRespawnsAndShowsGameOver()
    {
        Run("enter Goal");
        var ball = Ball;
        Run("enter Pick Up1");
        Assert.Same(ball, Ball);
        Assert.Equal("Menu", Program.Panels());
        Run("enter Pick Up");
        Assert.NotSame(ball, Ball);
        Assert.Equal("Menu, Game Over", Program.Panels());
        Assert.Equal(1, PlayerPrefs.GetInt("counts"));
    }

    [Fact]
    public void MusicPlaysAndStops()
    {
        Assert.True(Music.isPlaying);
        Run("click StopMusic");
        Assert.False(Music.isPlaying);
        Run("click StartMusic");
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void SwipeMovesPlayerAwayFromCamera()
    {
        // Pressing and releasing at one point leaves the player still.
        Run("touch 100 100", "release 100 100");
        Near(new Vector3(), PlayerVelocity);
        Run("touch 100 100", "release 100 300");
        Near(new Vector3(0, 0, 10), PlayerVelocity);
        // The stub turns (0, 0, 10) by 90 degrees about y into (10, 0, 0), so the last swipe is
        // read relative to the camera.
        Camera.main.transform.eulerAngles = new Vector3(0, 90, 0);
        Run("touch 0 0", "touch 50 50", "release 50 90");
        Near(new Vector3(0, 0, 10), PlayerVelocity);
        Run("release 0 200");
        Near(new Vector3(10, 0, 0), PlayerVelocity);
    }

    [Fact]
    public void SwipeThrowsBallOnce()
    {
        Run("touch 100 100", "wait 0.23", "release 100 300");
        var body = Ball.GetComponent<Rigidbody>();
        Assert.False(body.isKinematic);
        // 200 pixels over 0.25 s is 800, times 0.8 is 640, and the stub's 0.02 s AddForce step
        // makes that a velocity of 12.8.
        var thrown = new Vector3(0, 200 / 0.25f * 0.8f * 0.02f, 0);
        Near(thrown, body.velocity);
        // A second swipe does not add to the throw.
        Run("touch 100 100", "release 100 300");
        Near(thrown, body.velocity);
    }

    [Fact]
    public void CameraKeepsItsOffset()
    {
        var offset = Position("Main Camera") - Position("Player");
        Run("touch 0 0", "release 0 100", "wait 1");
        // A speed of 10 over the 1 s wait brings the player to z = 10.
        Near(new Vector3(0, 0, 10), Position("Player"));
        Near(offset, Position("Main Camera") - Position("Player"));
    }

    [Fact]
    public void PickUpsTurn()
    {
        var start = GameObject.Find("Pick Up1").transform.eulerAngles;
        Run("wait 1");
        // One second of turning adds (15, 30, 45) degrees.
        Near(start + new Vector3(15, 30, 45), GameObject.Find("Pick Up1").transform.eulerAngles);
    }

    [Fact]
    public void PutterRemovesOnlyPickUp1()
    {
        // Both objects are hit, but only Pick Up1 is removed.
        Run("hit Pick Up", "hit Pick Up1");
        Assert.NotNull(GameObject.Find("Pick Up"));
        Assert.Null(GameObject.Find("Pick Up1"));
    }
}
