/*
 * Runs the shop's first buy button and, each frame, decides which of the three buy buttons the
 * player can afford. Prices and coins are read back from the UI text, and a purchase deducts coins
 * through MainModel.Data.useCoins. The card grant goes to the current event's Btn_Event a moment
 * later, while shop item 0 tweens away.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Btn_buy1 : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        //判断金钱足够与否
        int mycoins = int.Parse(GameObject.Find("Canvas/Text-金币").GetComponent<Text>().text);

        int num_1 = int.Parse(GameObject.Find("Canvas/Event-商店/Btn-1/Text").GetComponent<Text>().text);
        int num_2 = int.Parse(GameObject.Find("Canvas/Event-商店/Btn-2/Text").GetComponent<Text>().text);
        int num_3 = int.Parse(GameObject.Find("Canvas/Event-商店/Btn-3/Text").GetComponent<Text>().text);
        // A price above the coin count disables its button, e.g. a price of 120 against 100 coins;
        // nothing in this method turns a button back on.
        if (num_1 > mycoins)
        {
            GameObject.Find("Canvas/Event-商店/Btn-1").GetComponent<Button>().interactable = false;
        }
        if (num_2 > mycoins)
        {
            GameObject.Find("Canvas/Event-商店/Btn-2").GetComponent<Button>().interactable = false;
        }
        if (num_3 > mycoins)
        {
            GameObject.Find("Canvas/Event-商店/Btn-3").GetComponent<Button>().interactable = false;
        }
    }
    public void buy1()
    {
        // A "0" label skips the charge; any other text must parse as an integer.
        if (GameObject.Find("Canvas/Event-商店/Btn-1/Text").GetComponent<Text>().text != "0")
        {
            int num = int.Parse(GameObject.Find("Canvas/Event-商店/Btn-1/Text").GetComponent<Text>().text);
            MainModel.Data.useCoins(num);
        }       
        this.GetComponent<Button>().interactable = false;
        Invoke("usingBuy", 0.01f);
        
        GameObject.Find("Canvas/Event-商店/0").GetComponent<RectTransform>().DOLocalMove(new Vector3(-131, -195, 0), 1f);
        GameObject.Find("Canvas/Event-商店/0").GetComponent<RectTransform>().DOScale(new Vector3(0, 0, 0), 1f);
    }
    //延时触发函数
    public void usingBuy()
    {
        // The current event is the object under Canvas/eventPool whose name is held in the
        // 记录/theEvent text, so that text must match one of its children.
        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Event").GetComponent<Btn_Event>().buyCards_1();//执行购买
    }
}
