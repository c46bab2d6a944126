using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    // Define the target we are going to hurt
    public GameObject target;
    [System.NonSerialized]
    public float attackTimer;   // curr time of attack
    [System.NonSerialized]
    public float coolDown;      // rate of strikes
    public int damageAmount;    // damage done 
    [System.NonSerialized]
    public bool enable;         // Whether cursor is unlocked(false) or not (true)
   
    // Use this for initialization
    void Start ()
    {
        enable = true;
        damageAmount = 0;
        attackTimer = 0.0f;
        coolDown = 1.8f;
    }

// Update is called once per frame
    void Update ()
    {
        if(enable)
        {
            // The timer counts down and is clamped at 0, so the exact zero test below can pass.
            if(attackTimer > 0.0f)
                attackTimer -= Time.deltaTime;

            if(attackTimer < 0.0f)
                attackTimer = 0.0f;

            // Holding the button attacks at most once per cooldown of 1.8 seconds.
            if(Input.GetMouseButton (0) && attackTimer == 0.0f)
            {
                Attack();
                attackTimer = coolDown;
            }

        }
    }
    
    // Check if a target is near enough to attack
    void Attack(){
        float nearDistance = Vector3.Distance(target.transform.position, transform.position);
        Vector3 forward = (target.transform.position - transform.position).normalized;
        float forwardness = Vector3.Dot(forward, transform.forward);
        Debug.Log(nearDistance);
        
        // A hit needs the target within 2.5 units and in front of the player. A dot above 0.3
        // means within about 72 degrees of forward.
        if (nearDistance <= 2.5 && forwardness > 0.3) {
            EnemyHealth enemyHealth = target.GetComponent<EnemyHealth>();
            enemyHealth.takeDamage(damageAmount);
        }

    }
}
