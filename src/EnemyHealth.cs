using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (AudioSource))]
[RequireComponent (typeof (CapsuleCollider))]
public class EnemyHealth : MonoBehaviour
{
    public int startingHealth;
    public int currentHealth;
    public int healthReward;    // Units of health to reward player for killing this enemy
    [System.NonSerialized]
    public ParticleSystem deathPoof;
    [System.NonSerialized]
    public PlayerHealth playerHealth;
    
    private AudioSource deathSound;
    private CapsuleCollider capsuleCollider;
    public   bool isDead;
    
    private Slider healthSlider;
    private float waitTime;         // Time in seconds before object gets destroyed

    private ThirdPersonCharacter character;
    private AICharacterControl aiControl;
    private enemySpawner spawner;
    

    void Start ()
    {
        spawner = GameObject.FindGameObjectWithTag ("EnemySpawner").GetComponent<enemySpawner>();
        // Find components
        playerHealth = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerHealth>();
        deathPoof = GetComponentInChildren<ParticleSystem>();
        character = GetComponent<ThirdPersonCharacter>();
        aiControl = GetComponent<AICharacterControl>();
        
        // Get other components on prefab
        capsuleCollider = GetComponent <CapsuleCollider>();
        deathSound = GetComponent <AudioSource>();
        healthSlider = GetComponentInChildren<Slider>();
        // Gives the death sound and particle effect 0.75 seconds to play before the object is
        // removed.
        waitTime = 0.75f;

        // Setup max health
        healthSlider.maxValue = startingHealth;
        currentHealth = startingHealth;
    }
    
    /// <summary>
    /// This returns early once the enemy is dead, so the player's reward and the spawner's kill
    /// count happen only once per enemy.
    /// </summary>
    public void takeDamage (int amount)
    {
        if(isDead)
            return;
        currentHealth -= amount;

        healthSlider.value = currentHealth;
        // Death triggers at 1 or below, not only at 0.
        if(currentHealth <= 1)
        {
            Death ();
        }
    }

    void Death ()
    {
        isDead = true;
        
        // Reward points to player
        playerHealth.gainHealth(healthReward);
        // This kill count drives the spawner's stage change and its win screen.
        spawner.deadEnemy();

        // Stop enemy movement
        aiControl.enabled = false;
        character.enabled = false;

        // Setup Collider so nothing happens to Enemy after death
        deathSound.Play();
        // As a trigger, the body no longer blocks anything during the delay before it is
        // destroyed.
        capsuleCollider.isTrigger = true;
        deathPoof.Play();
        
        Destroy (gameObject, waitTime);        
    }
}
