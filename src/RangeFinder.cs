using UnityEngine;
 
// Attach to Trigger collider as a child of any object that wants to find targets in their range.
// i.e. Towers shooting at monsters, enemies shooting at the player, etc.
public class RangeFinder : MonoBehaviour
{
    public bool inRange;
    
	void Start ()
    {
        inRange = false;
	}

    // If target exits range, then out of range, don't attack
    void OnTriggerExit (Collider col)
    {
        // Any collider leaving clears the flag, even if another one is still inside.
        inRange = false;
    }   

    // If a target is in range, attack it.
    void OnTriggerEnter (Collider col)
    {
        inRange = true;
    }
}
