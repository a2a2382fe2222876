using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Helpers for making objects from prefabs, picking at random, layers, clothes and the pointer.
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

    /// <summary>
    /// A random item of the list that is not in exclude; the default when there is none.
    /// </summary>
    public static T Range<T>(List<T> list, List<T> exclude)
    {
        List<T> _left = list.FindAll(x => !exclude.Contains(x));
        return _left.Count > 0 ? _left[Random.Range(0, _left.Count)] : default(T);
    }

    /// <summary>
    /// Up to number items of the list, each taken once, in random order.
    /// </summary>
    public static List<T> MultiRange<T>(List<T> list, int number)
    {
        List<T> _left = new List<T>(list);
        List<T> _result = new List<T>();
        while (_result.Count < number && _left.Count > 0)
        {
            int _index = Random.Range(0, _left.Count);
            _result.Add(_left[_index]);
            _left.RemoveAt(_index);
        }
        return _result;
    }

    /// <summary>
    /// Puts the object and all its children on the layer.
    /// </summary>
    public static void ChangeLayer(GameObject go, string layerName)
    {
        foreach (Transform _item in go.GetComponentsInChildren<Transform>(true))
        {
            _item.gameObject.layer = LayerMask.NameToLayer(layerName);
        }
    }

    /// <summary>
    /// Dresses the model: copies of the clothes, under a child named Cloth, replace the ones it
    /// wore before.
    /// </summary>
    public static void ChangeCloth(Transform root, Transform[] clothes)
    {
        Transform _worn = root.Find("Cloth");
        if (_worn != null)
        {
            _worn.name = "OldCloth";
            Object.Destroy(_worn.gameObject);
        }
        Transform _parent = new GameObject("Cloth").transform;
        _parent.SetParent(root, false);
        foreach (Transform _cloth in clothes)
        {
            Object.Instantiate(_cloth.gameObject, _parent);
        }
    }

    /// <summary>
    /// Whether the finger is over a UI element.
    /// </summary>
    public static bool IsPointerOverUIObject()
    {
        PointerEventData _data = new PointerEventData(EventSystem.current);
        _data.position = Input.mousePosition;
        List<RaycastResult> _results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(_data, _results);
        return _results.Exists(x => x.gameObject.transform is RectTransform);
    }
}
