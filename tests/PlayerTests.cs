/*
 * Holds keys through Play.Run and reads Animator parameters, transforms and health fields to check
 * movement, turning, slashing, attack reach and cooldown, healing and death. TargetAt sets up the
 * attack tests with a still enemy straight ahead on z and a player blow of 10.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void KeysMoveAndTurnThePlayerAndTheMouseSlashes()
    {
        Level level = Play.Start();
        Transform player = level.player.transform;
        var animator = level.player.GetComponent<Animator>();
        Play.Run(1f, KeyCode.W);
        // One second of W moves the player 5 units along z, so the speed is 5 units per second.
        Assert.Equal(5f, player.position.z, 0.01f);
        Assert.Equal(1f, animator.GetFloat("speed"));
        Play.Run(1f, KeyCode.D, KeyCode.Mouse0);
        Assert.Equal(1f, player.forward.x, 0.01f);
        Assert.True(animator.GetBool("Slashing"));
        Play.Run(0.02f, KeyCode.DownArrow);
        // The down arrow gives speed -1, and with the mouse released Slashing is off again.
        Assert.Equal(-1f, animator.GetFloat("speed"));
        Assert.False(animator.GetBool("Slashing"));
    }

    // The placed enemy held still at that distance ahead, with a blow of 10.
    static EnemyHealth TargetAt(float ahead)
    {
        Level level = Play.Start();
        // Disabling movement keeps the target at the distance set below.
        level.enemy.GetComponent<EnemyMovement>().enabled = false;
        level.enemy.transform.position = new Vector3(0f, 0f, ahead);
        Play.Run(0.02f);
        level.player.GetComponent<PlayerAttack>().damageAmount = 10;
        return level.enemy.GetComponent<EnemyHealth>();
    }

    [Fact]
    public void HoldingTheButtonHitsATargetInReachOncePerCooldown()
    {
        EnemyHealth target = TargetAt(2.2f);
        Play.Run(2f, KeyCode.Mouse0);
        // Two seconds of holding takes 90 to 70, which is two blows of 10, one per cooldown.
        Assert.Equal(70, target.currentHealth);
    }

    [Theory]
    [InlineData(2.6f)]
    [InlineData(-2.2f)]
    public void NoHitBeyondReachOrBehind(float ahead)
    {
        EnemyHealth target = TargetAt(ahead);
        Play.Run(0.02f, KeyCode.Mouse0);
        Assert.Equal(90, target.currentHealth);
    }

    [Fact]
    public void BulletsCostTenAndHealingStopsAtStartingHealth()
    {
        Level level = Play.Start();
        var health = level.player.GetComponent<PlayerHealth>();
        Play.Run(1f);
        // One bullet in the first second takes 400 to 390, and the slider follows.
        Assert.Equal(390, health.currentHealth);
        Assert.Equal(390f, health.healthSlider.value);
        health.gainHealth(25);
        Assert.Equal(400, health.currentHealth);
        health.currentHealth = 401;
        health.gainHealth(25);
        // Above the 400 cap healing changes nothing: it neither adds health nor pulls it back to
        // 400.
        Assert.Equal(401, health.currentHealth);
    }

    [Fact]
    public void ThePlayerDiesAtOneAndEverythingStops()
    {
        Level level = Play.Start();
        var health = level.player.GetComponent<PlayerHealth>();
        var animator = level.player.GetComponent<Animator>();
        var enemy = level.enemy.GetComponent<Animator>();
        Play.Run(0.04f, KeyCode.W, KeyCode.Mouse0);
        Assert.True(enemy.GetBool("Shooting"));
        // Losing 399 of the 400 starting health already brings up the death canvas.
        health.TakeDamage(399);
        Assert.True(GameObject.FindGameObjectWithTag("DeadUI").GetComponent<Canvas>().enabled);
        Vector3 at = level.player.transform.position;
        Play.Run(1f, KeyCode.W, KeyCode.Mouse0);
        Assert.Equal(at, level.player.transform.position);
        Assert.Equal(0f, animator.GetFloat("speed"));
        Assert.False(animator.GetBool("Slashing"));
        Assert.False(enemy.GetBool("Shooting"));
        Assert.True(health.currentHealth <= 0);
        Vector3 enemyAt = level.enemy.transform.position;
        // After the player's death the enemy also stays where it is.
        Play.Run(0.5f);
        Assert.Equal(enemyAt, level.enemy.transform.position);
    }
}
