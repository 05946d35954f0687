/*
 * Declines the chest: it moves the overlay and chest panel to y 500 and destroys box 0. It then
 * has the current event save its chest state to <event name>.csv in Application.dataPath, one of
 * the per-event files a new game deletes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class btn_box2 : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }
    public void rethink()
    {
        GameObject.Find("Canvas/turnBlack").transform.localPosition = new Vector3(0, 500, 0);
        GameObject.Find("Canvas/Event-宝箱").transform.localPosition = new Vector3(0, 500, 0);
        //遵循官方文档  仅销毁追加的宝箱
        Destroy(GameObject.Find("Canvas/Event-宝箱/0"));

        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        string strpath = Application.dataPath + "/" + eventName + ".csv";
        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Event").GetComponent<Btn_Event>().SaveBaoXiang(strpath);
    }
}
