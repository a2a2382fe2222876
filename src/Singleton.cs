using UnityEngine;

/// <summary>
/// Scene singleton: Instance is the live component of that type in the scene, or null when there
/// is none.
/// </summary>
/// <typeparam name="T">The component type.</typeparam>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    /// <summary>
    /// The live component of type T; a destroyed one compares equal to null, so the lookup runs
    /// again.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Forgets the instance when it is the one destroyed.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
