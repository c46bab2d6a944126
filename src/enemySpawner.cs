using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class enemySpawner : MonoBehaviour
{
    public int currentEnemies;
    public const int maxEnemies1 = 25;          // max enemies until 1st stage, spawn the Strong Boss
    public const int maxEnemies2 = 65;          // spawning this many after 1st stage until finished
    public GameObject enemy1;                  
    public GameObject enemy2;                    
    public Transform spawnPoint;
    
    private Text deadEnemies_display;
    private Text currentEnemies_display;
    private Text nextStage;
    private Canvas winGame;
    private int deadEnemies;  
    


	void Start ()
    {
        currentEnemies = 0;
        // The first spawn comes after 3 seconds, then one every 4 seconds, whatever the number
        // alive.
        InvokeRepeating ("Spawn", 3f, 4f);      // Spawn enemies every 4 seconds
        
        deadEnemies_display = GameObject.FindGameObjectWithTag ("KilledDisplay").GetComponent<Text>();
        currentEnemies_display = GameObject.FindGameObjectWithTag ("SpawnedDisplay").GetComponent<Text>();
        nextStage = GameObject.FindGameObjectWithTag ("NextStageUI").GetComponent<Text>();
        winGame = GameObject.FindGameObjectWithTag ("WinUI").GetComponent<Canvas>();
	}
	
	void Update ()
    {
        deadEnemies_display.text = deadEnemies.ToString();

        // All stages are keyed on kills. At exactly 25 kills the notice coroutine starts again
        // every frame until the next kill. At 65 kills the win canvas is shown.
        if(deadEnemies < maxEnemies1)
            currentEnemies_display.text = maxEnemies1.ToString();
        else if(deadEnemies == maxEnemies1)
                    StartCoroutine(flashNextStage());
        else if(deadEnemies < maxEnemies2)
                    currentEnemies_display.text = maxEnemies2.ToString();
        else if(deadEnemies == maxEnemies2)
                        winGame.enabled = true;
          
	}

    void Spawn ()
    {   
        // Spawn enemy type 1 until reach max1 number of deaths
        if(deadEnemies < maxEnemies1)
        {    
            // Type 1 spawns below 25 kills and type 2 from 25 to 64 kills. From 65 kills on,
            // nothing spawns, though the timer keeps calling.
            Instantiate (enemy1, spawnPoint.position, spawnPoint.rotation);
            currentEnemies++;
        }
        // Spawn enemy type 2 until reach max2 number of deaths
        else if(deadEnemies < maxEnemies2)
        {
            Instantiate (enemy2, spawnPoint.position, spawnPoint.rotation);
            currentEnemies++;
        }   // Else don't spawn anymore enemies since the game is basically over...
    }
    
    // This is called to observe how many enemies are left and how many have been killed so far.
    public void deadEnemy ()
    {
        deadEnemies++;
        // currentEnemies counts live enemies: it rises on each spawn and falls on each kill.
        currentEnemies--;
    }

    IEnumerator flashNextStage ()
    {
        nextStage.enabled = true;
        yield return new WaitForSeconds(2);
        nextStage.enabled = false;
    }

}
