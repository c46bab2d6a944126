using UnityEngine;

// Place on Projectiles with Rigidbodies. Helper will ensure that projectiles don't travel forever or collide with things that shouldn't affect them.
[RequireComponent (typeof (AudioSource))]
public class bullet_helper : MonoBehaviour {
    
    private AudioSource shot;
    /// <summary>
    /// A projectile that hits nothing is removed 2 seconds after Start.
    /// </summary>
    private float destructTime = 2.0f;   // Time until destroy happens to this object
    /// <summary>
    /// This force is applied once in Start. With the default force mode, the speed it gives depends
    /// on the Rigidbody's mass.
    /// </summary>
    private float bulletSpeed = 1000.0f; // Speed that projectile will be fired at
    
    // Use this for initialization
    void Start () {
        // Destroy projectile after 2 seconds
        Destroy (gameObject, destructTime);
        // The projectile must also carry a Rigidbody, or the launch below fails.
        shot = GetComponent<AudioSource>();
        if (shot != null)
            shot.Play();        // Plays attack sound for the object with this script
        // Launch projectile
        GetComponent <Rigidbody>().AddForce (transform.forward * bulletSpeed);
    }

    void OnTriggerEnter (Collider col)
    {
        Destroy (gameObject);

    }
}
