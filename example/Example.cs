// The start: does the Unity editor's part (builds the scene, sets its fields) and runs frames from typed lines.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// Builds the scene and reads console lines until input ends or the game quits, printing a status
// line after each. The words restart and reset call the UIText methods setBreaker and resetGame
// without running a frame. A single word is a key released for one frame, and a key string plus a
// count holds those keys for that many frames.
var pc = Example.Scene();
var ui = pc.uitext;
string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ');
    // Held keys last only for the line that named them; without this, the keys of an earlier line
    // would stay down.
    Input.held.Clear();
    if (words[0] == "restart")
        ui.setBreaker();
    else if (words[0] == "reset")
        ui.resetGame();
    else if (words.Length == 1)
    {
        Input.released.Add(Enum.Parse<KeyCode>(words[0], true));
        Engine.Frame();
    }
    else
    {
        // Each character is a key name and dashes are skipped, so "w-d 50" holds W and D for 50
        // frames; only one-letter keys can be held this way.
        foreach (var key in words[0].Where(k => k != '-'))
            Input.held.Add(Enum.Parse<KeyCode>(key.ToString(), true));
        for (int i = 0; i < int.Parse(words[1]); i++)
            Engine.Frame();
    }
    Console.WriteLine($"{ui.time.text} {ui.points.text} {GameManager.gameState} ball {pc.transform.position} chasers {GameObject.world.Count(o => o.name == "Sphere(Clone)")} music {pc.audioSource1.isPlaying} {(ui.result.enabled ? ui.result.text : "")}");
}

public static class Example
{
    /// <summary>
    /// Clears the world so each call starts fresh. The Sphere, given to pc as prefab, is the only
    /// object named Sphere, so the Sphere(Clone) objects counted after each line are its copies.
    /// </summary>
    public static PlayerController Scene()
    {
        GameObject.world.Clear();
        var ball = new GameObject("RollerBall");
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AudioSource>();
        var pc = ball.AddComponent<PlayerController>();
        var sphere = new GameObject("Sphere") { tag = "enemy" };
        sphere.transform.position = new Vector3(20, 0, 20);
        sphere.AddComponent<NavMeshAgent>();
        var enemy = sphere.AddComponent<Enemy>();
        enemy.player = ball;
        enemy.pc = pc;
        new GameObject("GameManager").AddComponent<GameManager>();
        var ui = new GameObject("Canvas").AddComponent<UIText>();
        ui.time = new GameObject("Time").AddComponent<Text>();
        ui.points = new GameObject("Points").AddComponent<Text>();
        ui.result = new GameObject("Result").AddComponent<Text>();
        ui.start = new GameObject("Start").AddComponent<Button>();
        ui.endGame = new GameObject("EndGame").AddComponent<Button>();
        ui.main_camera = new GameObject("Main Camera").AddComponent<Camera>();
        ui.second_camera = new GameObject("Second Camera").AddComponent<Camera>();
        pc.player = ball;
        pc.prefab = sphere;
        pc.uitext = ui;
        pc.backgroundClip = new AudioClip { name = "music" };
        pc.audioClip1 = new AudioClip { name = "hit" };
        return pc;
    }
}
