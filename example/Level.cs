// The host's part (not the game's scripts): builds the level that the game's scene holds, from
// the scripts in src/ and the engine stand-in's components.
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    /// <summary>
    /// enemy1 and enemy2 are inactive prefabs handed to the spawner. enemy is the one active clone
    /// the level starts with, and the player's attack targets it.
    /// </summary>
    public GameObject player, enemy, enemy1, enemy2, bullet, rightDoor, leftDoor;
    /// <summary>
    /// Half-turn about up: forward +z becomes -z, so an object placed at positive z looks back
    /// toward the player at the origin.
    /// </summary>
    static readonly Quaternion facingPlayer = Quaternion.AngleAxis(180f, Vector3.up);
    // Bullets pass through the triggers that sense reach: the blade and the enemies' ranges.
    const int Bullets = 8, Reach = 9;

    public Level()
    {
        player = Make("Player", "Player", 0f);
        player.AddComponent<Animator>().layerCount = 2;
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerControlScript>();
        player.AddComponent<PlayerHealth>();
        var attack = player.AddComponent<PlayerAttack>();
        Make("HealthBar", "Untagged", 0f, player).AddComponent<Slider>();
        // A child one unit ahead of the player, so it moves and turns with the player; its trigger
        // sphere keeps the default radius 0.5.
        GameObject hand = Make("Hand", "Untagged", 1f, player);
        hand.layer = Reach;
        hand.AddComponent<MeshCollider>().isTrigger = true;
        hand.AddComponent<BladeCollider>();

        // Tags match names because Report finds these objects by tag, and a tag search skips
        // inactive objects, so the objects stay active and only the two canvases and NextStageUI's
        // text start hidden.
        Make("DeadUI", "DeadUI", 0f).AddComponent<Canvas>().enabled = false;
        Make("WinUI", "WinUI", 0f).AddComponent<Canvas>().enabled = false;
        Make("KilledDisplay", "KilledDisplay", 0f).AddComponent<Text>();
        Make("SpawnedDisplay", "SpawnedDisplay", 0f).AddComponent<Text>();
        Make("NextStageUI", "NextStageUI", 0f).AddComponent<Text>().enabled = false;

        Physics.IgnoreLayerCollision(Bullets, Reach);
        bullet = Make("Bullet", "Bullet", 0f);
        bullet.layer = Bullets;
        Trigger(bullet, 0.1f);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<AudioSource>();
        bullet.AddComponent<bullet_helper>();
        bullet.SetActive(false);

        // Made after the bullet, because each enemy's Shooting state keeps a reference to it.
        // enemy1 starts with 90 health and rewards 25; enemy2 starts with 150 and rewards 50.
        enemy1 = Enemy("enemy1", 90, 25);
        enemy2 = Enemy("enemy2", 150, 50);

        var spawner = Make("EnemySpawner", "EnemySpawner", 0f).AddComponent<enemySpawner>();
        spawner.enemy1 = enemy1;
        spawner.enemy2 = enemy2;
        // The spawn point sits at z = 20 facing the player, with the doors at z = 17 between it
        // and the origin.
        spawner.spawnPoint = Make("SpawnPoint", "Untagged", 20f).transform;
        spawner.spawnPoint.rotation = facingPlayer;

        rightDoor = Door(1f);
        rightDoor.AddComponent<doorOpener>();
        leftDoor = Door(-1f);
        leftDoor.AddComponent<leftDoorOpener>();

        // The clone stands at z = 8 facing the player, so its SpawnPoint child, one unit ahead of
        // it, lands at z = 7.
        enemy = Object.Instantiate(enemy1, new Vector3(0f, 0f, 8f), facingPlayer);
        attack.target = enemy;
    }

    // An enemy prefab, made inactive: its Shooting state fires a bullet from its spawn point.
    GameObject Enemy(string name, int startingHealth, int healthReward)
    {
        // Tagged Enemy, so tag searches list the active clones but never this inactive prefab.
        GameObject prefab = Make(name, "Enemy", 0f);
        var animator = prefab.AddComponent<Animator>();
        animator.layerCount = 2;
        // This state is entered each time the Shooting bool turns from false to true, and only
        // then.
        animator.AddState("Shooting", new SpawnBullet { bullet = bullet });
        prefab.AddComponent<NavMeshAgent>();
        prefab.AddComponent<CapsuleCollider>();
        prefab.AddComponent<AudioSource>();
        var health = prefab.AddComponent<EnemyHealth>();
        health.startingHealth = startingHealth;
        health.healthReward = healthReward;
        prefab.AddComponent<EnemyMovement>();
        var attack = prefab.AddComponent<EnemyAttack>();
        prefab.AddComponent<ThirdPersonCharacter>();
        prefab.AddComponent<AICharacterControl>();
        Make("HealthBar", "Untagged", 0f, prefab).AddComponent<Slider>();
        Make("Poof", "Untagged", 0f, prefab).AddComponent<ParticleSystem>();
        GameObject range = Make("Range", "Untagged", 0f, prefab);
        range.layer = Reach;
        // A sphere of radius 10 on the reach layer, which bullets pass through, centred on the
        // enemy.
        Trigger(range, 10f);
        range.AddComponent<RangeFinder>();
        // One unit along the prefab's +z; a clone's rotation then carries this point toward
        // whatever the clone faces.
        attack.spawnPoint = Make("SpawnPoint", "Untagged", 1f, prefab).transform;
        prefab.SetActive(false);
        return prefab;
    }

    // A door beside the enemies' way in from the spawn point.
    static GameObject Door(float side)
    {
        GameObject door = Make("Door", "Untagged", 0f);
        door.transform.position = new Vector3(side, 0f, 17f);
        door.AddComponent<Animation>();
        // Radius 1 beside x = 0: an enemy capsule (0.5) walking down x = 0 overlaps it while
        // within about 1.12 of z = 17, since sqrt(1 + 1.12²) ≈ 1.5.
        Trigger(door, 1f);
        return door;
    }

    static void Trigger(GameObject owner, float radius)
    {
        var trigger = owner.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = radius;
    }

    // An object ahead of the origin (or of its parent, which faces +z while the level is built).
    static GameObject Make(string name, string tag, float ahead, GameObject parent = null)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(0f, 0f, ahead);
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }
}
