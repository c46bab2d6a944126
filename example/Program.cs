// The host's part (not the game's scripts): builds the level, then reads lines of held input
// ("W 50": the keys held, then how many frames) and runs the engine stand-in's frame loop.
using System;
using UnityEngine;
using UnityEngine.UI;

var level = new Level();
string line;
while ((line = Console.ReadLine()) != null)
{
    // With no number on the line, one frame runs; with several numbers, the last wins. So "W 50"
    // holds W for 50 frames, one second at 0.02 s each.
    int frames = 1;
    string unknown = null;
    Input.held.Clear();
    foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        if (int.TryParse(token, out int count))
            frames = count;
        else if (Enum.TryParse(token, out KeyCode key) && Enum.IsDefined(key))
            Input.held.Add(key);
        else
            unknown = token;
    }
    // Any unknown token drops the whole line: no frames run and nothing is reported, and only the
    // last unknown token is named.
    if (unknown != null)
    {
        Console.WriteLine($"unknown input '{unknown}': line skipped");
        continue;
    }
    // A count of zero or below runs no frames but still reports.
    for (int i = 0; i < frames; i++)
        Engine.Frame();
    // Keys are released after the run, so nothing stays held into the next line.
    Input.held.Clear();
    Report();
}

void Report()
{
    Transform player = level.player.transform;
    var health = level.player.GetComponent<PlayerHealth>();
    var animator = level.player.GetComponent<Animator>();
    var spawner = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<enemySpawner>();
    // Degrees from +z toward +x, moved into 0 to 360: forward (1, 0, 0) gives 90, and (0, 0, -1)
    // gives 180.
    double heading = (Math.Atan2(player.forward.x, player.forward.z) * 180 / Math.PI + 360) % 360;
    Console.WriteLine($"t={Time.time:F2} player {player.position} heading {heading:F0} health {health.currentHealth}"
        + $" speed {animator.GetFloat("speed")} Slashing {animator.GetBool("Slashing")}"
        + $" | DeadUI {Shown<Canvas>("DeadUI")} NextStageUI {Shown<Text>("NextStageUI")} WinUI {Shown<Canvas>("WinUI")}"
        + $" | killed {Shows("KilledDisplay")} spawned {Shows("SpawnedDisplay")} live {spawner.currentEnemies}");
    // A tag search returns only active objects, so the inactive prefabs are not listed.
    foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        Console.WriteLine($"  {enemy.name} at {enemy.transform.position} health {enemy.GetComponent<EnemyHealth>().currentHealth}"
            + $" Shooting {enemy.GetComponent<Animator>().GetBool("Shooting")}");
    Console.WriteLine($"  doors: right {level.rightDoor.GetComponent<Animation>().lastPlayed ?? "-"}, left {level.leftDoor.GetComponent<Animation>().lastPlayed ?? "-"}"
        + $"; bullets in flight {GameObject.FindGameObjectsWithTag("Bullet").Length}");
}

static bool Shown<T>(string tag) where T : Behaviour => GameObject.FindGameObjectWithTag(tag).GetComponent<T>().enabled;

static string Shows(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<Text>().text;
