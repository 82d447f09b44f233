using UnityEngine;

/// <summary>
/// Base of a scene's one-of-a-kind component: Instance finds the scene's object on first use, and
/// again once that object is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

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
}
