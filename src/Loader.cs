/*
 * Instantiates the main-thread dispatcher prefab on Awake when no dispatcher instance is found.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public GameObject UnityMainThreadDispatcherPrefab;

    void Awake()
    {
        if (UnityMainThreadDispatcher.Instance() == null)
        {
            Instantiate(UnityMainThreadDispatcherPrefab);
        }

    }
}
