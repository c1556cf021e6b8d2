/*
 * Each time this object is enabled, it spawns one gem as its child at unit scale.
 */
using UnityEngine;

public class GemSpawner : MonoBehaviour
{
    public GameObject gemPrefab;

    private void OnEnable()
    {
        GameObject go = Instantiate(gemPrefab, transform);
        go.transform.localScale = new Vector3(1, 1, 1);
    }
}
