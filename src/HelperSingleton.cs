/*
 * Gives each MonoBehaviour subclass one static instance, found in the scene or created on first
 * access.
 */
using UnityEngine;

/// <summary>
/// シングルトンに出来るMonoBehaviourクラス
/// FindObjectをしてインスタンスを返す
/// </summary>
/// <typeparam name="T">MonoBehaviourクラス</typeparam>
public class HelperSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    // インスタンス
    static private T instance;

    // プロパティ
    static public T Instance
    {
        get
        {
            if (instance == null)
            {
                // Only when the scene holds no T is one added to a GameObject named _Helper, which
                // is reused if present.
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    GameObject obj = GameObject.Find("_Helper");
                    if (obj == null)
                    {
                        obj = new GameObject("_Helper");
                    }
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    void Awake()
    {
        // Awake overwrites the cache, so the newest component wins.
        instance = this as T;
    }

    protected virtual void OnDestroy()
    {
        // Only the cached instance clears it, so destroying a duplicate changes nothing.
        if (instance == this)
            instance = null;
    }
}
