/*
 * Sets the enemy Animator's "Shooting" flag each physics step from a child RangeFinder's inRange
 * flag and the health of the enemy and the player. Start must find a Player-tagged object with
 * PlayerHealth and a RangeFinder child, because FixedUpdate reads both without null checks.
 */
using UnityEngine;

// Attach to anything that will attack the player
[RequireComponent(typeof (Animator))]
public class EnemyAttack : MonoBehaviour
{

    public GameObject shot;
    public Transform spawnPoint;
    public float speed = 10.0f;
    public PlayerHealth playerHealth;      

    private Animator anim;                          
    private bool shooting;
    private RangeFinder rangeFinder;
    private Rigidbody fire;
    private EnemyHealth enemyHealth;

    void Start ()
    {
        // Look for Player
        playerHealth = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerHealth>();

        // Get other components on prefab
        enemyHealth = GetComponent<EnemyHealth>();

        anim = GetComponent <Animator>();
        if (anim.layerCount == 2)
            anim.SetLayerWeight (1, 1f);
        
        shooting = true;
        
        // Check if target is in range
        rangeFinder = GetComponentInChildren<RangeFinder>();
    }

    /// <summary>
    /// SpawnBullet reads this transform's position and rotation when its animator state is entered,
    /// to place each new bullet.
    /// </summary>
    public Transform getSpawn()
    {
        return spawnPoint;
    }

    void FixedUpdate ()
    {
        if (rangeFinder.inRange)
        {
            shooting = true;
        } else {
                shooting = false;
        }
        
        if (playerHealth.isDead)
        {
            shooting = false;
            anim.SetBool ("Shooting", shooting);
        }
        
        // Once the enemy is dead, the Animator keeps the last Shooting value it received.
        if(!enemyHealth.isDead && !playerHealth.isDead)
            anim.SetBool ("Shooting", shooting);
    }
}
