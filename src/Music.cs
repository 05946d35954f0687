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
        // A reloaded scene's copy destroys itself when another "music" tagged object exists, so the
        // audio that persists across scene loads is neither duplicated nor restarted, whatever
        // order the tag search returns.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("music"); //利用标签
        if (objs.Length > 1)//如果已经有声音物体，则销毁新的
        {
            for (int i = 0; i < objs.Length; i++)
            {
                if (objs[i] == gameObject)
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
