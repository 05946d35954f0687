using UnityEngine;


/// <summary>
/// The first Instance access creates a persistent object named after T. Awake registers an
/// instance placed in a scene when none is registered yet, and destroys any later copy.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if(instance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                instance = obj.AddComponent<T>();
                DontDestroyOnLoad(instance);
            }          
            return instance;         
        }
    }
    
    void Awake()
    {
        if(instance != null && instance != gameObject.GetComponent<T>())
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this as T; 
        }
    }
}
