/*
 * Spawns GameManager's platform prefab as a child of this spawner at start; RespawnMethod hides
 * that object for two seconds and then shows it again through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformSpawner : MonoBehaviour {

    GameObject spawnObj;

	// Use this for initialization
	void Start () {

        spawnObj = Instantiate(GameManager.Instance._PlatFormSpawn, transform.position, transform.rotation);
        spawnObj.transform.SetParent(transform);
	}

    
	
	// Update is called once per frame
	void Update () {
		
	}


    public void RespawnMethod () 
    {
          StartCoroutine(respawn());
    }

    IEnumerator respawn()
    {
        spawnObj.SetActive(false);
        yield return new WaitForSeconds(2);
        spawnObj.SetActive(true);
        
    }
}
