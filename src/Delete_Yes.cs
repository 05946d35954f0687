/*
 * Handles the confirm buttons of two event panels: act1 and act2 act on the 焚场 panel and act3 on
 * the 升星池 panel. act2 moves the 焚场 panel away and starts closing the current event, and usingClose
 * finishes closing it one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Delete_Yes : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Confirms one card removal: sureDelete runs first, and only after it are the tip box shrunk
    /// and the selected marker destroyed.
    /// </summary>
    public void act1()
    {
        GameObject.Find("Canvas/Event-焚场").GetComponent<delete>().sureDelete();
        GameObject.Find("Canvas/Event-焚场/tipBox").GetComponent<RectTransform>().localScale = new Vector3(0,0,1);//tip框关闭（缩小）
        Destroy(GameObject.Find("Canvas/Event-焚场/Selected/selected"));
    }

    public void act2()
    {
        GameObject.Find("Canvas/turnBlack").GetComponent<RectTransform>().localPosition = new Vector3(0,500,0);//回到现实
        GameObject.Find("Canvas/Event-焚场").GetComponent<RectTransform>().localPosition = new Vector3(0, 900, 0);//回到现实
        GameObject.Find("Canvas/Event-焚场/tipBox_1").GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);//tip框关闭（缩小）

        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;

        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Event").GetComponent<Btn_Event>().deleteUseless();
        // The one-second delay lets deleteUseless run before the event card is destroyed.
        // usingClose reads theEvent again when it fires and does not reuse eventName.
        Invoke(nameof(usingClose), 1f);
        
    }

    public void usingClose()
    {
        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Close").GetComponent<event_Control>().mydestroyEvent();
    }

    public void act3()
    {
        GameObject.Find("Canvas/Event-升星池").GetComponent<upCards>().upCard();
    }
}
