/*
 * When a Player-tagged collider enters this trigger, a road piece is spawned at endPoint and
 * destroyed ten seconds later.
 */
using UnityEngine;

public class RoadSpawner : MonoBehaviour
{
    [SerializeField] private GameObject roadPrefab;
    [SerializeField] private Transform endPoint;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) SpawnRoad();
    }

    private void SpawnRoad()
    {
        Destroy(Instantiate(roadPrefab, endPoint.position, transform.rotation), 10);
    }
}
