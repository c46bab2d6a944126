using UnityEngine;

[RequireComponent (typeof (Animator))]
[RequireComponent (typeof (NavMeshAgent))]
public class EnemyMovement : MonoBehaviour
{
    private Transform player;               
    private PlayerHealth playerHealth;      
    private EnemyHealth enemyHealth;        
    private NavMeshAgent nav;               
    private Animator anim;

    public float rotationDamping;   // how fast to rotate to face the player
    public float playerDistance;    // how close the enemy gets to the player


    void Awake ()
    {
        // Set up references
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = player.GetComponent <PlayerHealth> ();
        enemyHealth = GetComponent <EnemyHealth> ();
        nav = GetComponent <NavMeshAgent> ();
        anim = GetComponent <Animator> ();
        // This overrides any Inspector value, so damping always starts at 1.
        rotationDamping = 1f;
    }


    /// <summary>
    /// Chasing runs only while both enemy and player have health above 0. Otherwise the agent is
    /// switched off.
    /// </summary>
    void Update ()
    {
        if(enemyHealth.currentHealth > 0 && playerHealth.currentHealth > 0)
        {
            nav.SetDestination(player.position);
            // Set the Speed parameter of the AI to match the NavMeshAgent
            anim.SetFloat("speed", nav.speed);
            
            // The enemy only turns to face the player within 15 units; farther away it just
            // follows the path.
            playerDistance = Vector3.Distance (player.position, transform.position);
            // If the player is within a certain distance, turn towards them
            if(playerDistance < 15)
                lookAtPlayer ();
        } else {
            // Disable AI object
            nav.enabled = false;
        }
        
    }

    // Gradually turn to face the player, following their every movement
   void lookAtPlayer ()
   {
       // Compute the target rotation
       Quaternion targetRotation = Quaternion.LookRotation (player.position - transform.position);
       
       // Gradually rotate the enemy to facethe player.
       transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * rotationDamping);
   }
}
