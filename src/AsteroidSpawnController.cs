/*
 * Spawns waves of the asteroid prefab at randomly chosen child positions of this object, then
 * waits 10 to 30 seconds before the next wave, with no end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AsteroidSpawnController : MonoBehaviour {
    public GameObject asteroidPrefab;
    Transform[] asteroidSlots;

    void Awake()
    {
        asteroidSlots = GetComponentsInChildren<Transform>();
    }

    // Use this for initialization
    void Start () {
        StartCoroutine(SpawnAsteroid_Coroutine());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    IEnumerator SpawnAsteroid_Coroutine()
    {
        while(true){
            for (int i = 0; i < Random.Range(2, 5); i++)
            {
                // Starts at 1 because GetComponentsInChildren returns this object's own Transform
                // first, so only child slots are picked.
                var r = Random.Range(1, asteroidSlots.Length);
                var asteroid = Instantiate(asteroidPrefab, asteroidSlots[r].position, Quaternion.identity);
                // Integer Random.Range gives a depth of 1 or 2.
                asteroid.transform.position = new Vector3(asteroid.transform.position.x, asteroid.transform.position.y, Random.Range(1, 3));
            }
            yield return new WaitForSeconds(Random.Range(10f, 30f));
        }
    }
}
