// Stands in for the PoolingSystem asset: an object handed back to the pool is deactivated for reuse.
using UnityEngine;

public class PoolingSystem : MonoBehaviour {
    public static void DestroyAPS(GameObject go) {
        go.SetActive(false);
    }
}
