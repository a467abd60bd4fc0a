/*
 * Scatters obstacleCount copies of a prefab at random points in a rectangle centred on this
 * object, each with a random yaw and a random x-scale. Placed centres are kept at least
 * minDistance apart. Each SpawnObstacles call first destroys the previous batch, then draws up to
 * 1000 random points and rejects any that lie too close to an earlier one. If the attempts run
 * out, it keeps what was placed and logs a warning.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laba7_ObstacleSpawner : MonoBehaviour
{
    public GameObject obstaclePrefab;
    public int obstacleCount = 5;
    public Vector2 areaSize = new Vector2(10f, 10f); // Максимальная область разпространения препятсвий
    /// <summary>
    /// x is the lower and y the upper bound for the obstacle's x-scale; the prefab's own x-scale is
    /// overwritten.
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
            // Obstacles already destroyed elsewhere compare equal to null in Unity and are
            // skipped.
            if (obstacle != null)
                Destroy(obstacle);
        }
        spawnedObstacles.Clear();
        placedPositions.Clear();

        int placed = 0; // Кол-во уже размещённых препятсвий
        int attempts = 0;   // Кол-во попыток размещения препятсвия

        // Rejected points count as attempts too, so a large minDistance in a small area can use up
        // all 1000 before obstacleCount is reached.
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
                // Only centres are compared, ignoring each obstacle's length and rotation; all
                // points share this object's y, so the distance is effectively horizontal.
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
            // Replaces the identity rotation given at creation with a random turn about y between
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
        Gizmos.color = Color.yellow;
        // A thin box matching the spawn area, drawn only while this object is selected.
        Gizmos.DrawWireCube(transform.position, new Vector3(areaSize.x, 0.1f, areaSize.y));
    }
}
