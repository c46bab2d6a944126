/*
 * Moves and turns the player from arrow or WASD keys by changing the transform directly each
 * frame, and copies the left mouse button and the Vertical axis into the Animator parameters
 * "Slashing" and "speed". Setting enable to false stops movement and Slashing updates, but
 * FixedUpdate still writes speed. PlayerHealth disables the whole component on death, which stops
 * both Update and FixedUpdate.
 */
using UnityEngine;

[RequireComponent(typeof (Animator))]
[RequireComponent(typeof (CapsuleCollider))]
[RequireComponent(typeof (Rigidbody))]
[RequireComponent(typeof (GameObject))]
public class PlayerControlScript : MonoBehaviour
{
    public Animator anim;
    [System.NonSerialized]
    public float animSpeed = 1f;
    public float meshMoveSpeed = 5f;
    public float rotation_speed = 90f;
    [System.NonSerialized]
    public bool enable = true;                          // Movement {true} or not {false}

    void Start ()
    {
        enable = true;
        
        // Setup references
        anim = GetComponent <Animator>();
        // When a second layer exists, its weight is set to 1 so that layer's animations take full
        // effect.
        if(anim.layerCount ==2)
            anim.SetLayerWeight (1, 1f);
        
    }
        
    void Update ()
    {
        // Movement scales with frame time: at meshMoveSpeed 5 and a 0.02 s frame the player moves
        // 0.1 units, and at rotation_speed 90 it turns 1.8 degrees.
        if(enable)
        {
            // Moving backwards
            if (Input.GetKey (KeyCode.DownArrow) || Input.GetKey (KeyCode.S))
                transform.position -= transform.forward * meshMoveSpeed * Time.deltaTime;
            // Moving forward
            if (Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.W))
                transform.position += transform.forward * meshMoveSpeed * Time.deltaTime;
            
            // Rotate left (Turn left)
            if (Input.GetKey (KeyCode.LeftArrow) || Input.GetKey (KeyCode.A))
                transform.Rotate (Vector3.up, -rotation_speed*Time.deltaTime);
            // Rotate right (Turn right)
            if (Input.GetKey (KeyCode.RightArrow) || Input.GetKey (KeyCode.D))
                transform.Rotate (Vector3.up, rotation_speed*Time.deltaTime);

            PlayAttackAnim();
        }
    }
    
    // Disable attack anim when idle
    void PlayAttackAnim ()
    {
        if(Input.GetMouseButton (0))    // Attack if left mouse is CLICKED
        {   
            anim.SetBool ("Slashing", true);    // Attack...
        }
        else if(!Input.GetMouseButton (0))
        {
            anim.SetBool ("Slashing", false);   // Idle...
        }
    }

// Grab animator inputs here
    void FixedUpdate ()
    {
        float walkVal = Input.GetAxis ("Vertical");
        anim.SetFloat ("speed", walkVal);
        anim.speed = animSpeed;
    }
}
