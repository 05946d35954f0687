/*
 * Lets the player pick a card in the event view. On a left-click over UI it takes the topmost UI
 * hit and, if that element's grandparent is not named tipBox, reads the current event name from a
 * label. If the clicked element is named Energy, it stores the grandparent's name, the card's
 * index, as an int in num, shows the 焚场 tipBox and passes num to that event's
 * Btn_Event.SelectCard. sureDelete later passes the same num to Btn_Event.DeleteCard.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.EventSystems;

//tipBox预制体上拖动，用于出现选择框

public class delete : MonoBehaviour
{
    public int num;//选择的删除的卡牌的序列
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (EventSystem.current.IsPointerOverGameObject())
        {
            if (Input.GetMouseButtonDown(0))
            {
                PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
                pointerEventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                List<RaycastResult> raycastResultList = new List<RaycastResult>();
                //射线碰撞，获取碰撞的对象
                EventSystem.current.RaycastAll(pointerEventData, raycastResultList);

                // Clicks inside the tipBox itself are skipped, so using its own controls leaves
                // num unchanged.
                if (raycastResultList[0].gameObject.transform.parent?.parent?.name != "tipBox")
                {
                    // Nothing is picked unless this object's local y is exactly 15.
                    if (transform.localPosition.y==15)
                    {
                        string s = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;

                        if (raycastResultList[0].gameObject.name == "Energy")
                        {
                            //选择的是需要提升-移除的事件
                            num = int.Parse(raycastResultList[0].gameObject.transform.parent.parent.name);
                            GameObject.Find("Canvas/Event-焚场/tipBox").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                            GameObject.Find("Canvas/eventPool/"+s+"/btn_Event").GetComponent<Btn_Event>().SelectCard(num);
                        }
                    }
                }
            }
        }
    }

    public void sureDelete()
    {
        //call脚本进行删除
        string s = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        GameObject.Find("Canvas/eventPool/"+s+"/btn_Event").GetComponent<Btn_Event>().DeleteCard(num);
    }
}
