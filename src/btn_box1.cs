/*
 * Takes the chest's reward by calling getOneBox on the current event's Btn_Event. It then tweens
 * box 0 away over one second, moves the overlay and hides both choice buttons. After one second,
 * matching the tween, it has the event's btn_Close run mydestroyEvent.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class btn_box1 : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }
    public void GetOne()
    {
        // The current event is the object under eventPool named by the 记录/theEvent text.
        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Event").GetComponent<Btn_Event>().getOneBox();
        GameObject.Find("Canvas/Event-宝箱/0").GetComponent<RectTransform>().DOLocalMove(new Vector3(-131, -195, 0), 1f);
        GameObject.Find("Canvas/Event-宝箱/0").GetComponent<RectTransform>().DOScale(new Vector3(0, 0, 0), 1f);
        GameObject.Find("Canvas/turnBlack").transform.localPosition = new Vector3(0, 500, 0);
        GameObject.Find("Canvas/Event-宝箱/btn-get").GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
        GameObject.Find("Canvas/Event-宝箱/btn-rethink").GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);

        Invoke("usingClose", 1f);
    }
    public void usingClose()
    {
        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Close").GetComponent<event_Control>().mydestroyEvent();
    }
}
