using UnityEngine;

public class leftDoorOpener : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnTriggerEnter (Collider col)
    {
        // Only Enemy-tagged objects open the door. The object needs an Animation component holding
        // these clip names.
        if(col.gameObject.tag == "Enemy")
            GetComponent <Animation>().Play ("leftDoorOpening");
    }

    void OnTriggerExit (Collider col)
    {
        if(col.gameObject.tag == "Enemy")
            GetComponent <Animation>().Play ("leftDoorClosing");
    }
}
