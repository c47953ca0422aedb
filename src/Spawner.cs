/*
 * A coroutine loops without end. Each pass it picks a random prefab, places it at a random point
 * in a square of half-width spawnArea around the spawner, and turns it spawnDirection degrees
 * about Y. It parents the copy under a container made in Start, schedules its destruction after
 * objectLifetime seconds, and waits a random time between minSpawnTime and maxSpawnTime.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject[] objectsToSpawn;
    public GameObject objectsParent;
    public float minSpawnTime = 0.2f;
    public float maxSpawnTime = 0.5f;
    public float spawnArea = 5f;
    public float spawnDirection = 90f;
    public float objectLifetime = 10f;

    void Start()
    {
        // Start creates a fresh container, replacing any object assigned in the inspector.
        objectsParent = new GameObject("SpawnedObjects");
        StartCoroutine(SpawnObject());
    }

    System.Collections.IEnumerator SpawnObject()
    {
        while (true)
        {
            Vector3 spawnPosition = transform.position + new Vector3(Random.Range(-spawnArea, spawnArea), 0f, Random.Range(-spawnArea, spawnArea));
            // The integer overload excludes Length, so the index always falls within the array.
            GameObject objectToSpawn = objectsToSpawn[Random.Range(0, objectsToSpawn.Length)];
            Quaternion spawnRotation = Quaternion.Euler(0f, spawnDirection, 0f);
            GameObject spawnedObject = Instantiate(objectToSpawn, spawnPosition, spawnRotation);
            spawnedObject.transform.SetParent(objectsParent.transform);
            Destroy(spawnedObject, objectLifetime);

            float spawnTime = Random.Range(minSpawnTime, maxSpawnTime);
            yield return new WaitForSeconds(spawnTime);
        }
    }
}
