using UnityEngine;

public class Music : MonoBehaviour
{
    static Music music;
    void Awake()
    {
        music = this;
        DontDestroyOnLoad(this.gameObject);
        
    }
    void Start()
    {

    }

    private void OnEnable()
    {
        // Keeps only the first "music" tagged object so the audio that persists across scene loads
        // is not duplicated when a scene is reloaded.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("music"); //利用标签
        if (objs.Length > 1)//如果已经有声音物体，则销毁新的
        {
            for (int i = 0; i < objs.Length; i++)
            {
                if (i != 0)
                {
                    Destroy(objs[i]);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
