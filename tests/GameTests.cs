using UnityEngine;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene 0 through the commands the start reads.
public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Program.Load();
    }

    static GameObject Ball => GameObject.Find("Ball(Clone)");

    static AudioSource Music => GameObject.Find("Music").GetComponent<AudioSource>();

    static Vector3 PlayerVelocity => GameObject.Find("Player").GetComponent<Rigidbody>().velocity;

    static Vector3 Position(string name) => GameObject.Find(name).transform.position;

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
    public void GoalScoresAndRespawns()
    {
        var ball = Ball;
        Run("enter Goal");
        Assert.Equal(1, PlayerPrefs.GetInt("counts"));
        Assert.Equal("Score count: 1", GameManager.instance.countText.text);
        Assert.DoesNotContain(ball, Engine.objects);
        Near(Position("Spawn Point"), Position("Ball(Clone)"));
    }
}
