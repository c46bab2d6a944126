/*
 * Checks the level's first enemy: blade damage, a single death and its reward, chasing and
 * turning, and shooting. Each test gets a level from Play.Start, advances game time with Play.Run,
 * and then reads state straight off the components. The expected numbers follow from what Level
 * sets, such as enemy1's 90 health and 25 reward, its start at z = 8, and the 0.02 s frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void TheBladeTakesAThirdOfAnEnemysStartingHealth()
    {
        Level level = Play.Start();
        Play.Run(2f);
        // enemy1 starts at 90, so taking a third leaves 60.
        Assert.Equal(60, level.enemy.GetComponent<EnemyHealth>().currentHealth);
    }

    [Fact]
    public void AnEnemyDiesOnceAtOneRewardingThePlayer()
    {
        Level level = Play.Start();
        GameObject enemy = level.enemy;
        var health = enemy.GetComponent<EnemyHealth>();
        var player = level.player.GetComponent<PlayerHealth>();
        Play.Run(0.02f);
        // Set so the reward shows: 300 plus enemy1's reward of 25 gives the 325 checked below.
        player.currentHealth = 300;
        health.takeDamage(30);
        Assert.Equal(60f, enemy.GetComponentInChildren<Slider>().value);
        Assert.Equal(90f, enemy.GetComponentInChildren<Slider>().maxValue);
        health.takeDamage(59);
        // Health has gone 90, 60, 1; this blow still leaves 1, and each death effect below is
        // counted once.
        health.takeDamage(30);
        Assert.Equal(1, health.currentHealth);
        Assert.Equal(325, player.currentHealth);
        Assert.False(enemy.GetComponent<AICharacterControl>().enabled);
        Assert.False(enemy.GetComponent<ThirdPersonCharacter>().enabled);
        Assert.Equal(1, enemy.GetComponent<AudioSource>().timesPlayed);
        Assert.Equal(1, enemy.GetComponentInChildren<ParticleSystem>().timesPlayed);
        Assert.True(enemy.GetComponent<CapsuleCollider>().isTrigger);
        // Between these runs the killed count shows 1, and the enemy is gone within a further 0.1
        // s.
        Play.Run(0.7f);
        Assert.Equal("1", Play.Shows("KilledDisplay"));
        Assert.Contains(enemy, Play.Enemies);
        Play.Run(0.1f);
        Assert.DoesNotContain(enemy, Play.Enemies);
    }

    [Fact]
    public void AnEnemyChasesThePlayerAndTurnsToFaceItWithinFifteen()
    {
        Level level = Play.Start();
        Transform enemy = level.enemy.transform;
        // Facing +z turns it away from the player, so the test can see it turn back.
        enemy.rotation = Quaternion.identity;
        Play.Run(1f);
        // From z = 8, moving at the agent's default 3.5 units a second for one second gives 4.5.
        Assert.Equal(4.5f, enemy.position.z, 0.1f);
        Assert.Equal(3.5f, level.enemy.GetComponent<Animator>().GetFloat("speed"));
        Assert.True(enemy.forward.z < 0f);
    }

    [Fact]
    public void AnEnemyFartherThanFifteenDoesNotTurn()
    {
        Level level = Play.Start();
        level.enemy.transform.position = new Vector3(0f, 0f, 30f);
        level.enemy.transform.rotation = Quaternion.identity;
        Play.Run(0.5f);
        Assert.Equal(1f, level.enemy.transform.forward.z);
    }

    [Fact]
    public void AnEnemyInRangeFiresOneBulletThatStopsAtThePlayerOrAfterTwoSeconds()
    {
        Level level = Play.Start();
        var animator = level.enemy.GetComponent<Animator>();
        // Three frames of 0.02 s.
        Play.Run(0.06f);
        Assert.True(animator.GetBool("Shooting"));
        GameObject bullet = Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        Assert.Equal(1, bullet.GetComponent<AudioSource>().timesPlayed);
        float z = bullet.transform.position.z;
        Play.Run(0.02f);
        // Moving 0.4 in one 0.02 s frame is 20 units a second toward the player.
        Assert.Equal(z - 0.4f, bullet.transform.position.z, 0.001f);
        Play.Run(0.4f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));

        level = Play.Start();
        Play.Run(0.06f);
        // Moved off the bullet's line, so the bullet never meets the player and times out instead.
        level.player.transform.position = new Vector3(5f, 0f, 0f);
        Play.Run(1.9f);
        Assert.False(level.enemy.GetComponentInChildren<RangeFinder>().inRange);
        Assert.False(level.enemy.GetComponent<Animator>().GetBool("Shooting"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        Play.Run(0.1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
    }
}
