/*
 * Update checks Time.time against a scheduled moment and spawns one prefab instance at a random
 * point in a square of half-width spawnRange around the spawner. The next moment is then drawn
 * again between spawnIntervalMin and spawnIntervalMax. Each instance is sent along one of four
 * horizontal axes through its EnemyController.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject enemyPrefab;
    public float spawnIntervalMin = 0.2f; // 最小生成時間間隔
    public float spawnIntervalMax = 0.5f; // 最大生成時間間隔
    public float spawnRange = 10f; // 生成範圍

    private float nextSpawnTime;

    void Start()
    {
        // 初始化下一次生成時間
        nextSpawnTime = Time.time + Random.Range(spawnIntervalMin, spawnIntervalMax);
    }

    void Update()
    {
        // 如果達到生成時間，生成一個物件
        if (Time.time >= nextSpawnTime)
        {
            // Only one instance is spawned per frame, even when the drawn interval is shorter than
            // the frame time.
            SpawnEnemy();
            // 設置下一次生成時間
            nextSpawnTime = Time.time + Random.Range(spawnIntervalMin, spawnIntervalMax);
        }
    }

    void SpawnEnemy()
    {
        // 隨機生成位置
        Vector3 spawnPosition = transform.position + new Vector3(Random.Range(-spawnRange, spawnRange), 0f, Random.Range(-spawnRange, spawnRange));

        // 創建一個物件實例
        GameObject enemyInstance = Instantiate(enemyPrefab, spawnPosition, Quaternion.identity);

        // 隨機設定物件的移動方向
        Vector3 moveDirection = Vector3.zero;
        // The integer overload excludes its upper bound, so the result is 0 to 3 and one of the
        // cases always sets a direction.
        switch (Random.Range(0, 4))
        {
            case 0:
                moveDirection = Vector3.right; // 往右邊
                break;
            case 1:
                moveDirection = Vector3.back; // 往後面
                break;
            case 2:
                moveDirection = Vector3.left; // 往左邊
                break;
            case 3:
                moveDirection = Vector3.forward; // 往前面
                break;
        }

        // 設定物件的移動方向
        enemyInstance.GetComponent<EnemyController>().SetMoveDirection(moveDirection);
    }
}
