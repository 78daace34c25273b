using UnityEngine;

/// <summary>
/// The scene's one T: found once, or made on a new GameObject named after T when the scene has
/// none. A destroyed instance equals null, so the next scene's T is found again.
/// </summary>
public static class MonoSingleton<T> where T : MonoBehaviour, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
