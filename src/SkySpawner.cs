/*
 * When a Player-tagged collider enters this trigger, a sky piece is spawned 150 units above
 * endPoint on world Y and destroyed ten seconds later.
 */
using UnityEngine;

public class SkySpawner : MonoBehaviour
{
    [SerializeField] private GameObject skyPrefab;
    [SerializeField] private Transform endPoint;

    private Vector3 upSpawn = new Vector3(0, 150, 0);

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) SpawnSky();
    }

    private void SpawnSky()
    {
        Destroy(Instantiate(skyPrefab, endPoint.position + upSpawn, transform.rotation), 10);
    }
}
