/*
 * Drives a fresh level through the shared frame loop and checks enemy spawning, the kill count
 * that brings the stronger enemy and then the win, and the door animations. State is read from
 * tagged objects and their UI text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void EnemiesSpawnFromThreeSecondsThenEveryFour()
    {
        Play.Start();
        Play.Run(3f);
        // At exactly three seconds only the placed enemy exists, and the first spawn appears one
        // short step later.
        Assert.Single(Play.Enemies);
        Assert.Equal("0", Play.Shows("KilledDisplay"));
        Assert.Equal("25", Play.Shows("SpawnedDisplay"));
        Play.Run(0.02f);
        Assert.Equal(2, Play.Enemies.Length);
        Play.Run(4f);
        Assert.Equal(3, Play.Enemies.Length);
        // Three tagged enemies against a counter of 2 show that the spawner counts only the
        // enemies it spawned itself.
        Assert.Equal(2, GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<enemySpawner>().currentEnemies);
    }

    [Fact]
    public void TwentyFiveKillsBringTheStrongerEnemyAndSixtyFiveWin()
    {
        Level level = Play.Start();
        var spawner = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<enemySpawner>();
        var nextStage = GameObject.FindGameObjectWithTag("NextStageUI").GetComponent<Text>();
        Play.Run(0.02f);
        for (int kill = 1; kill < 25; kill++)
            spawner.deadEnemy();
        // The placed enemy starts at 90 health, so this kill makes 24 + 1 = 25.
        level.enemy.GetComponent<EnemyHealth>().takeDamage(90);
        Play.Run(1f);
        Assert.True(nextStage.enabled);
        Play.Run(2f);
        Assert.Single(Play.Enemies, e => e.GetComponent<EnemyHealth>().startingHealth == 150);
        spawner.deadEnemy();
        Play.Run(2.02f);
        Assert.False(nextStage.enabled);
        Assert.Equal("65", Play.Shows("SpawnedDisplay"));
        // Each pass runs a frame so that the kill display updates before it is read again.
        while (Play.Shows("KilledDisplay") != "65")
        {
            spawner.deadEnemy();
            Play.Run(0.02f);
        }
        Assert.True(GameObject.FindGameObjectWithTag("WinUI").GetComponent<Canvas>().enabled);
        int enemies = Play.Enemies.Length;
        // Once the win shows, four seconds pass with no new enemy.
        Play.Run(4f);
        Assert.Equal(enemies, Play.Enemies.Length);
    }

    [Fact]
    public void DoorsOpenAndCloseForEnemiesOnly()
    {
        Level level = Play.Start();
        var right = level.rightDoor.GetComponent<Animation>();
        var left = level.leftDoor.GetComponent<Animation>();
        // The doors stay idle at one second, have opened by 3.8 s and have closed 0.6 s later.
        Play.Run(1f);
        Assert.Null(right.lastPlayed);
        Assert.Null(left.lastPlayed);
        Play.Run(2.8f);
        Assert.Equal("rightDoorOpening", right.lastPlayed);
        Assert.Equal("leftDoorOpening", left.lastPlayed);
        Play.Run(0.6f);
        Assert.Equal("rightDoorClosing", right.lastPlayed);
        Assert.Equal("leftDoorClosing", left.lastPlayed);
    }
}
