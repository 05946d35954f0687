/*
 * Each frame, a left click over UI is raycast. A click on a card's Energy stores the grandparent
 * name of the topmost hit, the card number, in num and selects that card on the current event's
 * Btn_Event, and upCard passes the same num to upStar.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.EventSystems.EventTrigger;



public enum CardState
{
    Front,Back
}
public enum CardType
{
	health,attack,shield
}

public class upCards : MonoBehaviour
{
    /// <summary>
    /// Card number parsed from the clicked element's grandparent name, and read later by upCard.
    /// </summary>
    public int num;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (EventSystem.current.IsPointerOverGameObject()&& Input.GetMouseButtonDown(0))//检测是否点击UI界面
        {
            //创建一个点击事件
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            //射线碰撞检测射线碰撞的UI
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);
            // results[0] is the topmost UI hit, and the code only proceeds while this object's
            // local y is exactly 15.
            if (results[0].gameObject.transform.parent?.parent?.name!="tipBox"&&this.transform.localPosition.y==15)
            {
                string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
                // Selection is skipped while tipBox is at full scale (1,1,1).
                if (results[0].gameObject.name == "Energy" && GameObject.Find("Canvas/Event-升星池/tipBox").GetComponent<RectTransform>().localScale!=new Vector3(1,1,1))
                {
                    // Grandparent names must be integer strings, or int.Parse throws
                    // FormatException.
                    num=int.Parse(results[0].gameObject.transform.parent.parent.name);
                    GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Event").GetComponent<Btn_Event>().selectStar(num);
                }           
             }
        } 
    }
    public void upCard()
    {
        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Event").GetComponent<Btn_Event>().upStar(num);
    }
}
