using UnityEngine;


public class SpawnBullet : StateMachineBehaviour {

    public GameObject bullet;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    private Vector3 spawnPos;
    private Quaternion spawnRot;

    /// <summary>
    /// This runs each time the animator enters the state holding this behaviour. It fires one
    /// bullet, and the animator's object must carry an EnemyAttack.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        spawnPos = animator.gameObject.GetComponent<EnemyAttack>().getSpawn().position;
        spawnRot = animator.gameObject.GetComponent<EnemyAttack>().getSpawn().rotation;
        Instantiate(bullet, spawnPos, spawnRot);
    }
}
