using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T: MonoBehaviour
{
    public static T Instance=null;
    void Awake()
    {
        // Each Awake overwrites Instance, so the last instance to wake wins; it stays null until
        // some Awake runs.
        Instance = this as T; 
    }
}
