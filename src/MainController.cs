/*
 * Builds the event cards of the map scene from the shared MainModel.Data and keeps MainView in
 * step with that model. Start first fills the view and registers UpdateInfo with the model. It
 * then creates one card per eventList entry and places the first ones, either in the default
 * layout or at the saved posList x values. If NumMonster and MonsterCount differ, it then closes
 * the card named by strFight and calls deMonster.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 主要的逻辑
/// </summary>
public class MainController : MonoBehaviour
{
    /// <summary>
    /// View component on the same GameObject, fetched in Start.
    /// </summary>
    MainView mainView;//视图

    public GameObject eventPrefab;

    // Start is called before the first frame update
    void Start()
    {
        mainView = GetComponent<MainView>();
        // The view is filled once before subscribing, so it shows the current data even if the
        // model never reports a change.
        mainView.UpdateInfo(MainModel.Data);

        //表示监听
        MainModel.Data.AddEventListener(UpdateInfo);//传UpdateInfo的时候不用传括号

        // With no saved positions and events left this is a fresh map: children named 0, 1 and 2
        // are placed at x -151, 0 and 151.
        if (MainModel.Data.posList.Count == 0 && MainModel.Data.eventList.Count > 0)
        {
            // The placement below needs cards named 0, 1 and 2 after CreateAllEvent. Find returns
            // null for a missing one, and the localPosition assignment then throws.
            CreateAllEvent();
            GameObject.Find("Canvas/eventPool/0").transform.localPosition = new Vector3(-151f, 42.0f, 0);
            GameObject.Find("Canvas/eventPool/1").transform.localPosition = new Vector3(0f, 42.0f, 0);
            GameObject.Find("Canvas/eventPool/2").transform.localPosition = new Vector3(151.0f, 42.0f, 0);
        }
        else
        {
            // Reached when positions were saved or when no events remain. With no events,
            // CreateAllEvent creates nothing and none of the branches below run.
            CreateAllEvent();
            if (MainModel.Data.eventList.Count >= 3)
            {
                // The first three entries take the saved x values in order. For example, keys 7, 3
                // and 12 with posList -151, 0 and 151 put card 7 at x -151. posList must hold at
                // least as many values as there are cards being placed.
                GameObject.Find("Canvas/eventPool/" + MainModel.Data.eventList[0].key.ToString()).transform.localPosition = new Vector3(MainModel.Data.posList[0], 42.0f, 0);
                GameObject.Find("Canvas/eventPool/" + MainModel.Data.eventList[1].key.ToString()).transform.localPosition = new Vector3(MainModel.Data.posList[1], 42.0f, 0);
                GameObject.Find("Canvas/eventPool/" + MainModel.Data.eventList[2].key.ToString()).transform.localPosition = new Vector3(MainModel.Data.posList[2], 42.0f, 0);
            }
            else if (MainModel.Data.eventList.Count == 2)
            {
                GameObject.Find("Canvas/eventPool/" + MainModel.Data.eventList[0].key.ToString()).transform.localPosition = new Vector3(MainModel.Data.posList[0], 42.0f, 0);
                GameObject.Find("Canvas/eventPool/" + MainModel.Data.eventList[1].key.ToString()).transform.localPosition = new Vector3(MainModel.Data.posList[1], 42.0f, 0);
            }
            else if (MainModel.Data.eventList.Count == 1)
            {
                GameObject.Find("Canvas/eventPool/" + MainModel.Data.eventList[0].key.ToString()).transform.localPosition = new Vector3(MainModel.Data.posList[0], 42.0f, 0);
            }
            // With the saved positions cleared, the next Start falls back to the default layout
            // unless new positions have been saved.
            MainModel.Data.posList.Clear();
        }


        // This runs after the cards exist, because the card named by strFight must be found; its
        // fourth child must carry event_Control.
        if(MainModel.Data.NumMonster != MainModel.Data.MonsterCount)//数量不相同
        {
            GameObject.Find("Canvas/eventPool/" + MainModel.Data.strFight).transform.GetChild(3).GetComponent<event_Control>().mydestroyEvent();
            MainModel.Data.deMonster();
        }
    }

    /// <summary>
    /// Places card i at x -151 + 151i, y -500, names it by the entry's key and styles it by the
    /// entry's value 1 to 6. Start then moves the first cards up to y 42.
    /// </summary>
    public void CreateAllEvent()
    {
        GameObject[] allEvent = new GameObject[MainModel.Data.eventList.Count];

        GameObject eventPool = GameObject.Find("Canvas/eventPool");

        for (int i = 0; i < MainModel.Data.eventList.Count; i++)
        {
            Vector3 pos = new Vector3(-151+ 151*i, -500, 0);
            allEvent[i] = Instantiate(eventPrefab, pos, Quaternion.identity);

            //把事件设置为eventPool的子物体
            allEvent[i].transform.SetParent(eventPool.transform, false);

            // Naming by key is what lets Start and the strFight lookup find a card at
            // Canvas/eventPool/<key>.
            allEvent[i].name = MainModel.Data.eventList[i].key.ToString();//定名字

            // Values outside 1 to 6 keep the prefab's image and texts.
            if(MainModel.Data.eventList[i].value == 1)//页面设计
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件1-生命之泉");//传照片
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text ="使用";//下方文字
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text ="生命之泉";//标题文字
            }
            else if(MainModel.Data.eventList[i].value == 2)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件2-焚场");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "进入";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "焚场";
            }
            else if(MainModel.Data.eventList[i].value == 3)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件3-商店");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "进入";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "商店";
            }
            else if(MainModel.Data.eventList[i].value == 4)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件4-升星池");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "进入";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "升星池";
            }
            else if(MainModel.Data.eventList[i].value == 5)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件5-宝箱");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "打开";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "宝箱";
            }
            else if(MainModel.Data.eventList[i].value == 6)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件6-怪物");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "战斗";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "怪物";
                allEvent[i].transform.Find("btn_Close").GetComponent<Button>().interactable = false;
            }
            
        }
    }

    // The model outlives this scene, so the listener that Start added goes with this controller.
    void OnDestroy()
    {
        MainModel.Data.RemoveEventListener(UpdateInfo);
    }

    //当model改变的时候调用，改变视图
    public void UpdateInfo(MainModel data)
    {
        // Registered with the model in Start; if mainView is null the call is skipped.
        mainView?.UpdateInfo(data);
    }
}
