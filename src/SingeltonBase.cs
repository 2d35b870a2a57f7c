using UnityEngine;

/// <summary>
/// Base of the managers the scripts reach through a static Instance: the live T of the loaded
/// scenes, else a new GameObject holding a new T. A destroyed instance compares equal to null, so
/// one left from an unloaded scene is looked up again. Managers that must outlive a scene load
/// call DontDestroyOnLoad themselves.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
