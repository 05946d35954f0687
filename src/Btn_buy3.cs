/*
 * Runs the shop's third buy button. It charges the price shown on Btn-3 unless that is "0",
 * disables the button, and tweens shop item 2 to (-131,-195) while shrinking it over one second.
 * About 0.01 s later it asks the current event's Btn_Event to run buyCards_3. Whether the button
 * is affordable is set by Btn_buy1's Update.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Btn_buy3 : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }
    public void buy3()
    {
        if (GameObject.Find("Canvas/Event-商店/Btn-3/Text").GetComponent<Text>().text != "0")
        {
            int num = int.Parse(GameObject.Find("Canvas/Event-商店/Btn-3/Text").GetComponent<Text>().text);
            MainModel.Data.useCoins(num);
        }
        
        this.GetComponent<Button>().interactable = false;
        Invoke("usingBuy", 0.01f);
        GameObject.Find("Canvas/Event-商店/2").GetComponent<RectTransform>().DOLocalMove(new Vector3(-131, -195, 0), 1f);
        GameObject.Find("Canvas/Event-商店/2").GetComponent<RectTransform>().DOScale(new Vector3(0, 0, 0), 1f);
    }
    //延时触发函数 
    public void usingBuy()
    {
        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Event").GetComponent<Btn_Event>().buyCards_3();//执行购买
    }
}
