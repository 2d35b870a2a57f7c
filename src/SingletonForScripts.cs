using UnityEngine;

/// <summary>
/// The same single instance rule as SingeltonBase, for the scene's own scripts (Refrences,
/// FadeInOut, AdsManager, QuestSystem...): Instance is the live T of the loaded scenes, else a new
/// GameObject holding a new T.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : MonoBehaviour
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
