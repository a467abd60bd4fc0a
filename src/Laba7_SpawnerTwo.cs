/*
 * Places obstacleCount instances of a prefab at random points in a rectangle centred on this
 * object, giving each a random yaw and a random x-scale. Centres are kept at least minDistance
 * apart. Each SpawnObstacles call destroys the previous batch and then draws up to 1000 candidate
 * points, discarding any that lie too close to one already placed. If the attempts run out, the
 * obstacles placed so far remain and a warning is logged.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laba7_SpawnerTwo : MonoBehaviour
{
    public GameObject obstaclePrefab;
    public int obstacleCount = 5;
    public Vector2 areaSize = new Vector2(10f, 10f); // Максимальная область разпространения препятсвий
    /// <summary>
    /// x is the lower and y the upper bound for the obstacle's x-scale; it replaces the prefab's
    /// own x-scale.
    /// </summary>
    public Vector2 lengthRange = new Vector2(1f, 3f);    // диапазон ширины препятсвий
    public float minDistance = 2f; // минимальное расстояние между препятсвиями
    
    private List<Vector3> placedPositions = new List<Vector3>(); // Позиции уже размещённых препятсвий
    private List<GameObject> spawnedObstacles = new List<GameObject>(); // Список созданных препятсвий

    public void SpawnObstacles()
    {
        // Удаляем препятсвия
        foreach (var obstacle in spawnedObstacles)
        {
            // Objects destroyed elsewhere compare equal to null in Unity and are skipped.
            if (obstacle != null)
                Destroy(obstacle);
        }
        spawnedObstacles.Clear();
        placedPositions.Clear();

        int placed = 0; // Кол-во уже размещённых препятсвий
        int attempts = 0;   // Кол-во попыток размещения препятсвия

        // Every drawn point counts as an attempt, accepted or not, so a tight area or large
        // minDistance can end the loop early.
        while (placed < obstacleCount && attempts < 1000)
        {
            attempts++;

            // рассчет позиции для спавна очередного препятсвия
            float x = Random.Range(-areaSize.x / 2f, areaSize.x / 2f);
            float z = Random.Range(-areaSize.y / 2f, areaSize.y / 2f);
            Vector3 newPos = transform.position + new Vector3(x, 0f, z);

            // проверка дистанции
            bool tooClose = false;
            foreach (var pos in placedPositions)
            {
                // Only centre points are compared, not obstacle length or rotation; all share this
                // object's y, so the distance is in effect horizontal.
                if (Vector3.Distance(pos, newPos) < minDistance)
                {
                    tooClose = true;
                    break;
                }
            }
            if (tooClose) continue;

            //рассчет угла и ширины 
            GameObject obstacle = Instantiate(obstaclePrefab, newPos, Quaternion.identity);
            float randomAngle = Random.Range(0f, 360f);
            // Overrides the identity rotation used at creation with a random angle about y between
            // 0 and 360 degrees.
            obstacle.transform.rotation = Quaternion.Euler(0f, randomAngle, 0f);

            float randomLength = Random.Range(lengthRange.x, lengthRange.y);
            Vector3 scale = obstacle.transform.localScale;
            scale.x = randomLength;
            obstacle.transform.localScale = scale;

            placedPositions.Add(newPos);
            spawnedObstacles.Add(obstacle); // Добавляем препятсвие в список
            placed++;
        }

        if (placed < obstacleCount)
        {
            Debug.LogWarning("Не удалось разместить все препятствия — попробуйте увеличить область или уменьшить minDistance.");
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Визуальная область спавна
        Gizmos.color = Color.green;
        // Outlines the spawn area as a thin box, visible only while this object is selected.
        Gizmos.DrawWireCube(transform.position, new Vector3(areaSize.x, 0.1f, areaSize.y));
    }
}
