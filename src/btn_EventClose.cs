/*
 * Closes the different event panels. Most methods move the assigned event panel and black overlay
 * to fixed local positions and destroy the objects the event spawned, while myCloseStar also tells
 * the current event's Btn_Event to run deleteStar.
 */
using UnityEngine;
using UnityEngine.UI;

public class btn_EventClose : MonoBehaviour
{
    public RectTransform myEvent;
    public RectTransform black;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void myClose()//卡牌库中用的是这个，删除相对应的实例
    {
        myEvent.localPosition = new Vector3(0, 500, 0);
        // Card instances are named 0 to n-1 under Content, so the loop count must equal the number
        // spawned; here it comes from CardTesk.playerCards.
        for (int i = 0; i < CardTesk.playerCards.Count; i++)
        { GameObject.Destroy(GameObject.Find("Canvas/Event-卡牌库/Scroll View/Viewport/Content/" + i)); }
        black.localPosition = new Vector3(0, 500, 0);
    }

    public void myClose1()//其他事件还需要的删除用这个
    {
        myEvent.localPosition = new Vector3(0, 500, 0);
        // Same as myClose, but it counts CreateCard.playerCards and puts the overlay at y 900
        // instead of 500.
        for (int i = 0; i < CreateCard.playerCards.Count; i++)
        { GameObject.Destroy(GameObject.Find("Canvas/Event-卡牌库/Scroll View/Viewport/Content/" + i)); }
        black.localPosition = new Vector3(0, 900, 0);
    }
    public void myCloseShanDian()//闪电商店
    {
        myEvent.localPosition = new Vector3(0, 500, 0);
        black.localPosition = new Vector3(0, 500, 0);
        // Removes the three shop items that Btn_buy1 to Btn_buy3 tween away.
        GameObject.Destroy(GameObject.Find("Canvas/Event-商店/0"));
        GameObject.Destroy(GameObject.Find("Canvas/Event-商店/1"));
        GameObject.Destroy(GameObject.Find("Canvas/Event-商店/2"));
    }
    public void closeFengchan()
    {
        GameObject.Find("Canvas/Event-焚场/tipBox").GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
        GameObject.Find("Canvas/Event-焚场/tipBox_1").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        GameObject.Destroy(GameObject.Find("Canvas/Event-焚场/Selected/selected"));
    }
    public void myCloseStar()//星辰场删除
    {
        GameObject.Find("Canvas/Event-升星池/tipBox").GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
        myEvent.localPosition = new Vector3(0, 1300, 0);
        black.localPosition = new Vector3(0, 500, 0);
        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Event").GetComponent<Btn_Event>().deleteStar();//执行删除
    }
}
