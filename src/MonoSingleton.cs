using UnityEngine;

/// <summary>
/// One live instance of T: the one that woke, or a new GameObject carrying T when there is none.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T I
    {
        get
        {
            if (instance == null)
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
