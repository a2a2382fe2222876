using UnityEngine;

/// <summary>
/// Helpers for making objects from prefabs.
/// </summary>
public static class Utility
{
    /// <summary>
    /// A copy of the prefab under the parent, keeping the prefab's local placement.
    /// </summary>
    public static GameObject InstantiateGO(GameObject prefab, Transform parent)
    {
        return Object.Instantiate(prefab, parent);
    }

    /// <summary>
    /// A copy of the prefab under the parent at the local position.
    /// </summary>
    public static GameObject InstantiateGO(GameObject prefab, Transform parent, Vector3 localPosition)
    {
        GameObject _go = InstantiateGO(prefab, parent);
        _go.transform.localPosition = localPosition;
        return _go;
    }

    /// <summary>
    /// A copy of the prefab standing at the spawn point, under the parent (the scene root when
    /// null).
    /// </summary>
    public static GameObject InstantiateDefaultGO(GameObject prefab, GameObject spawnPoint, Transform parent)
    {
        return Object.Instantiate(prefab, spawnPoint.transform.position, spawnPoint.transform.rotation, parent);
    }
}
