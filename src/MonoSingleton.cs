using UnityEngine;

/// <summary>
/// The one instance of T, registered in Awake. Where the scene has none, GetInstance makes one on a
/// new GameObject named after T.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T GetInstance()
    {
        if (instance == null)
        {
            new GameObject(typeof(T).Name).AddComponent<T>();
        }
        return instance;
    }

    protected virtual void Awake()
    {
        instance = (T)this;
    }
}
