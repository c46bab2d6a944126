/*
 * Tracks the player's health and shows it on a child Slider. On death it disables
 * PlayerControlScript, zeroes the animator's speed and Slashing parameters, and enables the Canvas
 * tagged DeadUI. The trigger handler applies 10 damage on contact with a Bullet-tagged collider,
 * and EnemyHealth calls gainHealth when an enemy dies.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
    public int startingHealth = 400;
    public int currentHealth;
    [System.NonSerialized]
    public Slider healthSlider;

    private Canvas deadCanvas;
    private Animator anim;              // Reference to Animator component
    private PlayerControlScript playerMovement;       // Reference to Player Movement
    public bool isDead;


    void Start ()
    {
        deadCanvas = GameObject.FindGameObjectWithTag ("DeadUI").GetComponent<Canvas>();
        healthSlider = GetComponentInChildren<Slider>();
        healthSlider.maxValue = startingHealth;
        playerMovement = GetComponent <PlayerControlScript>();
        currentHealth = startingHealth;
        healthSlider.value = currentHealth;
    }


    void Update ()
    {
    }
        
    public void TakeDamage (int amount)
    {
        currentHealth -= amount;

        healthSlider.value = currentHealth;
        // Death fires at 1 or below, not only at 0, and the isDead check keeps it from running
        // twice while health keeps dropping.
        if(currentHealth <= 1 && isDead == false)
            Death ();
    }

    public void gainHealth (int amount)
    {
        if(currentHealth <= startingHealth)
        {
            // Healing is capped: at 390 of 400, a reward of 25 sets health to 400 rather than 415.
            if(currentHealth + amount > startingHealth){
                currentHealth = startingHealth;
                healthSlider.value = currentHealth;

            } else {
            currentHealth += amount;
            healthSlider.value = currentHealth;    
            }
        }
    }

    // Called when Player dies
    void Death ()
    {
        isDead = true;
        
        // Stop movement
        playerMovement.enabled = false;

        // Stop running anim
        playerMovement.anim.SetFloat ("speed", 0f);

        // Stop attacking
        playerMovement.anim.SetBool ("Slashing", false);

        // Show gameOver UI
        deadCanvas.enabled = true;

    }

    void OnTriggerEnter (Collider col)
    {
        if(col.gameObject.tag == "Bullet")
            TakeDamage (10);
    }


}
