/*
 * Runs the scene through Engine.Frame and checks the clock, points, ball, chasers, music, cameras
 * and game state. xUnit makes a new Tests object for each test, so the pc field rebuilds the world
 * every time. Input, Application.isPlaying, GameManager.gameState and the console writer are
 * static, however, and carry over from test to test.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class Tests
{
    PlayerController pc = Example.Scene();

    /// <summary>
    /// Holds the given keys for every frame and lets them go afterwards. A key put in
    /// Input.released before the call counts for the first frame only, since each Frame clears that
    /// set.
    /// </summary>
    void Run(int frames, params KeyCode[] keys)
    {
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        Input.held.Clear();
    }

    /// <summary>
    /// Only copies count: Instantiate adds (Clone) to the name, so the template Sphere is left out.
    /// </summary>
    GameObject[] Chasers() => GameObject.world.Where(o => o.name == "Sphere(Clone)").ToArray();

    [Fact]
    public void RoundClockCounts()
    {
        var ui = pc.uitext;
        Run(75);
        Assert.Equal("Time: 58 Points: 2", ui.time.text + " " + ui.points.text);
        Assert.False(ui.start.gameObject.activeSelf || ui.endGame.gameObject.activeSelf || ui.second_camera.gameObject.activeSelf);
        Assert.True(ui.main_camera.gameObject.activeSelf);
        Assert.Equal(GameManager.GameState.bouncing, GameManager.gameState);
    }

    [Fact]
    public void KeysMoveAndTurn()
    {
        Run(50, KeyCode.W);
        Run(25, KeyCode.S);
        Assert.Equal(7.5, pc.transform.position.z, 2);
        Run(60, KeyCode.D);
        var from = pc.transform.position;
        Run(50, KeyCode.W);
        // The expected (15, 0, 0) needs the D frames to have added a 90-degree yaw, since at 90
        // degrees Translate sends local z wholly onto +x.
        Assert.True((pc.transform.position - from - new Vector3(15, 0, 0)).magnitude < 0.01);
    }

    [Fact]
    public void SpaceJumpsAndAddsAChaser()
    {
        Input.released.Add(KeyCode.Space);
        Run(1);
        Assert.Equal(new Vector3(15, 10, 0), Chasers()[5].transform.position);
        Run(10);
        Assert.True(pc.transform.position.y > 0);
        Run(1100);
        // Rigidbody.Step lowers the vertical speed by 9.81 per second in each 0.02-second frame
        // and stops the ball at the floor, height 0.
        Assert.Equal(0, pc.transform.position.y);
    }

    [Fact]
    public void ChasersFollowTheBall()
    {
        Run(20, KeyCode.W);
        // Find skips inactive objects, so this holds whether the template was deactivated or
        // destroyed.
        Assert.Null(GameObject.Find("Sphere"));
        Assert.Equal(5, Chasers().Count(c => c.GetComponent<NavMeshAgent>().destination.z == pc.transform.position.z));
    }

    [Fact]
    public void HitCostsFivePoints()
    {
        var speaker = new StringWriter();
        Console.SetOut(speaker);
        Run(300);
        // Half a unit from the origin, where the ball starts, is inside the 1-unit contact range
        // of Rigidbody.Step, so the next frame sends OnCollisionEnter.
        Chasers()[0].transform.position = new Vector3(0.5f, 0, 0);
        Run(1);
        Assert.Equal(4, Chasers().Length);
        Assert.Equal("Points: 2", pc.uitext.points.text);
        Assert.Equal("hit", speaker.ToString().Trim());
    }

    [Fact]
    public void GameEndsWhenTimeRunsOut()
    {
        var ui = pc.uitext;
        Run(1);
        for (int i = 0; i < 5; i++)
            pc.destroyEnemy();
        Run(100, KeyCode.W);
        Run(3000);
        Engine.Send(pc, "Update");
        Assert.Equal("preostalo vreme: 0 broj osvojenih poena: 60", ui.result.text);
        Assert.True(ui.result.enabled && ui.endGame.gameObject.activeSelf && ui.second_camera.gameObject.activeSelf);
        Assert.False(pc.audioSource1.isPlaying || ui.main_camera.gameObject.activeSelf);
        Assert.Equal("Time: 60 Points: 1", ui.time.text + " " + ui.points.text);
        Assert.Equal(GameManager.GameState.gameover, GameManager.gameState);
        Assert.Equal(new Vector3(0, 0, 0), pc.transform.position);
    }

    [Fact]
    public void GameEndsWhenPointsRunOutAndRestarts()
    {
        Run(610);
        Assert.Equal("preostalo vreme: 52 broj osvojenih poena: 0", pc.uitext.result.text);
        pc.uitext.setBreaker();
        Run(2);
        Assert.Equal("Time: 59", pc.uitext.time.text);
        Assert.True(pc.audioSource1.isPlaying);
    }

    [Fact]
    public void EscapeQuits()
    {
        Input.released.Add(KeyCode.Escape);
        Run(1);
        Assert.False(Application.isPlaying);
        // isPlaying is static, so it is set back for the tests that follow.
        Application.isPlaying = true;
    }

    [Fact]
    public void MusicRestartsWhenStopped()
    {
        Run(1);
        pc.audioSource1.Stop();
        Run(1);
        Assert.True(pc.audioSource1.isPlaying);
    }

    [Fact]
    public void EnemiesAreAddedAndRemoved()
    {
        Run(1);
        pc.InstantiateEnemy(2);
        pc.destroyEnemy();
        Assert.Equal(6, Chasers().Length);
        GameObject.Find("GameManager").GetComponent<GameManager>().GameOver();
        Assert.Equal(GameManager.GameState.gameover, GameManager.gameState);
    }

    [Fact]
    public void ResetPutsTheBallBack()
    {
        Run(20, KeyCode.W);
        pc.uitext.resetGame();
        Assert.Equal(new Vector3(0, 0, 0), pc.transform.position);
    }
}
