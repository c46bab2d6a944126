using UnityEngine;

// Point an object with a MeshCollider (i.e. player's hands) at this script
[RequireComponent (typeof (MeshCollider))]
public class BladeCollider : MonoBehaviour
{
    [System.NonSerialized]
    private EnemyHealth health;
    public int hurt;        //amount of hurt to do based on immediately first collision
    
    
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Enemy")
        {
            health = col.gameObject.GetComponent<EnemyHealth>();
            // Damage is a third of the enemy's starting health, rounded down. For example, 90
            // gives 30 per hit.
            hurt = health.startingHealth / 3;
            if(!health.isDead)
                health.takeDamage(hurt); 
            
        }
    }
}
