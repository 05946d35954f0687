/*
 * Runs the event popups on the map for a card game. When an event button is clicked, chooseEvent
 * reads the event's label, stores the active event object's name in a UI text, and opens the
 * matching panel: shop, chest, card removal, star upgrade, healing fountain or monster fight. The
 * player's deck lives in playerCards. It is reloaded from playerCards.csv under
 * Application.dataPath on each chooseEvent and rewritten by SavePlayer after every purchase,
 * removal, chest pickup or upgrade. Shop and chest offers are drawn by weight from cardList, the
 * catalog copied from AllCards at Start, and each event keeps its own CSV named after the event
 * object so that a revisit shows the same offers. UI objects are found by hierarchy path, and card
 * views are named by their list index so that later handlers can find them again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Text;
using UnityEngine.SceneManagement;

public class Btn_Event : MonoBehaviour {

    /// <summary>
    /// Catalog copied from the AllCards singleton in Start. Its order sets the cumulative ranges in
    /// the weighted draws and decides which entry upStar treats as the next star level.
    /// </summary>
    public List<Card> cardList = new List<Card>();

    /// <summary>
    /// The deck as read from playerCards.csv. Indices into this list are also the names of the card
    /// views built by Event_2 and Event_4, so the num arguments from buttons are positions in this
    /// list.
    /// </summary>
    public List<Card> playerCards = new List<Card>();

    /// <summary>
    /// The current shop's three offers, filled by Event_3(0) or GetShanDian. Offer i belongs to the
    /// card view named i and to the button Btn-(i+1).
    /// </summary>
    public List<Card> tradeList = new List<Card>();

    /// <summary>
    /// The chest's card. Only element 0 is shown, saved or granted.
    /// </summary>
    public List<Card> boxList = new List<Card>();

    /// <summary>
    /// Runs parallel to tradeList: 1 if the offer is still on sale, 0 if its card was hidden when
    /// the shop file was last saved.
    /// </summary>
    public List<int> isbuyList = new List<int>();

    /// <summary>
    /// Template for every card view. Each builder looks up Front, Front/Text-Type, Front/Energy,
    /// Front/Text-Name, Front/Text-Effect and Front/Star on it by path, so the prefab needs those
    /// children.
    /// </summary>
    public GameObject cardPrefab;


    void Start () 
    {
        // Every draw and upgrade lookup later reads this catalog, so it has to be filled before
        // any event is chosen.
        cardList.AddRange(SingletonMono<AllCards>.Instance.cardList);
    }

    void Update () {
    }

    /*_____________选择事件_______________*/

    public void chooseEvent()   //选择事件
    {
        // GetPlayerCards appends to the list, so the deck is cleared first; otherwise each click
        // would duplicate it.
        playerCards.Clear();
        GetPlayerCards();
        // The event type comes from the label of the clicked button's parent in eventPool. The
        // parent's name is stored in 记录/theEvent, which buyCards_N, deHealthEvent and the monster
        // branch read later.
        string eventName = GameObject.Find("Canvas/eventPool/" + transform.parent.name+ "/Text-Event").GetComponent<Text>().text;
        GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text = transform.parent.name;
        if (eventName == "商店")    //商店
        {
            // Panels are shown by moving them on screen, here the dimming overlay and the shop
            // panel, rather than by activating objects.
            GameObject.Find("Canvas/turnBlack").transform.localPosition = new Vector3(0, 0, 0);
            GameObject.Find("Canvas/Event-商店").transform.localPosition = new Vector3(0, 15, 0);
            // Each shop has its own file named after its event object, e.g. an object named Event7
            // uses Event7.csv.
            string CSVPath_1 = Application.dataPath + "/" + transform.parent.name + ".csv";
            // On a first visit, three offers are drawn and written out at once. On later visits
            // the same offers and their sold flags are rebuilt from the file.
            if (!File.Exists(CSVPath_1)) 
            {
                if (tradeList.Count != 3)
                {
                    Event_3(0);
                    SaveShanDian(CSVPath_1);
                }
            }
            else 
            {
                GetShanDian(CSVPath_1);
                Event_3(1);
            }
            // A buy button is enabled only if the price (ten coins per star) is within the gold
            // shown in Text-金币 and the offer's card view is not scaled to zero. For example, a
            // 2-star card costs 20, so with 15 gold its button is disabled.
            for (int i=0;i<3;i++)
            {
                int nowMoney = int.Parse(GameObject.Find("Canvas/Text-金币").GetComponent<Text>().text);
                if (tradeList[i].star*10<=nowMoney&&GameObject.Find("Canvas/Event-商店/" + i).transform.localScale != Vector3.zero)
                {
                    GameObject.Find("Canvas/Event-商店/Btn-" + (i + 1)).GetComponent<Button>().interactable = true;
                }
                else 
                {
                    GameObject.Find("Canvas/Event-商店/Btn-" + (i + 1)).GetComponent<Button>().interactable = false;
                    Debug.Log("已经买了，不能再买");
                }
            }
        }
        else if (eventName == "宝箱")   //宝箱
        {
            // Chest files use the same naming rule as shop files.
            string CSVPath_1 = Application.dataPath + "/" + transform.parent.name + ".csv";
            if (!File.Exists(CSVPath_1))
            {
                Event_5(0);
            }
            else
            {
                GetBaoXiang(CSVPath_1);
                Event_5(1);
            }
        }
        else if (eventName == "焚场")   //焚场
        {
            Event_2();
        }
        else if (eventName == "升星池")   //升星池
        {
            Event_4();
        }
        else if (eventName == "生命之泉")   //生命之泉
        {
            // Restores full health and shows the tip. After 1 s the tip hides, and 0.2 s later the
            // event is removed. Invoke looks these methods up by their string names, so renaming
            // usingHealthTip or deHealthEvent breaks the calls without a compile error.
            MainModel.Data.healthToMax();
            GameObject.Find("Canvas/Event-生命之泉/health_tips").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            Invoke("usingHealthTip", 1f);
            Invoke("deHealthEvent", 1.2f);
        }
        else if (eventName == "怪物")   //怪物
        {
            // The stored event object name is handed to MainModel.Data.Pos before the Fight scene
            // loads.
            MainModel.Data.Pos(GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text);
            SceneManager.LoadScene("Fight");
        }
    }

    /// <summary>
    /// Replaces boxList with the file's contents. Each line is split on commas into type, id, name,
    /// star, weight and effect. A line whose first field is empty is skipped, so a trailing newline
    /// adds nothing, while a malformed number makes int.Parse throw.
    /// </summary>
    public void GetBaoXiang(string filePath)
    {
        boxList.Clear();
        string[] lines = File.ReadAllText(filePath, Encoding.Default).Split('\n');
        foreach (string line in lines)
        {
            string[] items = line.Split(',');
            if (items[0] != "")
            {
                string cardType = items[0];
                int id = int.Parse(items[1]);
                string cardName = items[2];
                int star = int.Parse(items[3]);
                int weight = int.Parse(items[4]);
                string cardEffect = items[5];
                Card card = new Card(cardType, id, cardName, star, weight, cardEffect);
                boxList.Add(card);//对象加入容器
            }
        }
    }

    /// <summary>
    /// Writes only boxList[0], as a single line with no terminator. FileMode.Create overwrites any
    /// earlier file.
    /// </summary>
    public void SaveBaoXiang(string CSVPath)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(boxList[0].cardType + "," + boxList[0].id + "," + boxList[0].cardName + "," + boxList[0].star + "," + boxList[0].weight + "," + boxList[0].cardEffect);
        //使用FileStream打开文件
        using (FileStream fs = new FileStream(CSVPath, FileMode.Create, FileAccess.Write))
        {
            //保存到文本文件
            using (TextWriter writer = new StreamWriter(fs, Encoding.UTF8))
            {
                writer.Write(sb);
                writer.Close();
            }
        }
    }

    //读取CSV文件
    public void GetShanDian(string filePath)
    {
        // Both lists are cleared first so that a reload replaces them. Each line carries the six
        // card fields plus a seventh sold flag, which is added to isbuyList in step with
        // tradeList.
        tradeList.Clear();
        isbuyList.Clear();
        string[] lines = File.ReadAllText(filePath, Encoding.Default).Split('\n');
        foreach (string line in lines)
        {
            string[] items = line.Split(',');
            if (items[0] != "")
            {
                string cardType = items[0];
                int id = int.Parse(items[1]);
                string cardName = items[2];
                int star = int.Parse(items[3]);
                int weight = int.Parse(items[4]);
                string cardEffect = items[5];
                Card card = new Card(cardType, id, cardName, star, weight, cardEffect);
                tradeList.Add(card);//对象加入容器
                isbuyList.Add(int.Parse(items[6]));
            }
        }
    }

    //保存文件
    public void SaveShanDian(string CSVPath) 
    {
        StringBuilder sb = new StringBuilder();
        // Every offer starts as on sale. An offer whose card view has any scale other than the
        // 0.15 that Event_3 gives a visible card is saved as 0. The flag therefore reflects the
        // scene at call time: a purchase is saved as sold only if the card's scale has already
        // changed when this runs.
        int[] isbuy = {1,1,1};
        for (int i = 0; i < 3; i++)
        {
            if (GameObject.Find("Canvas/Event-商店/" + i).GetComponent<RectTransform>().localScale != new Vector3(0.15f,0.15f,1))
            {
                Debug.Log("大小："+ GameObject.Find("Canvas/Event-商店/" + i).GetComponent<RectTransform>().localScale);
                isbuy[i] = 0;
            }
            // One line per offer, e.g. type Attack, id 3, star 2, weight 5 and on sale gives
            // "Attack,3,<name>,2,5,<effect>,1" followed by CRLF.
            sb.Append(tradeList[i].cardType + "," + tradeList[i].id + "," + tradeList[i].cardName + "," + tradeList[i].star + "," + tradeList[i].weight + "," + tradeList[i].cardEffect+","+isbuy[i]);
            sb.Append("\r\n");
        }
        //使用FileStream打开文件
        using (FileStream fs = new FileStream(CSVPath, FileMode.Create, FileAccess.Write))
        {
            //保存到文本文件
            using (TextWriter writer = new StreamWriter(fs, Encoding.UTF8))
            {
                writer.Write(sb);
                writer.Close();
            }
        }
    }



    /// <summary>
    /// Hides the tip by flattening its x scale to zero.
    /// </summary>
    public void usingHealthTip()
    {
        GameObject.Find("Canvas/Event-生命之泉/health_tips").GetComponent<RectTransform>().localScale = new Vector3(0, 1, 1);
    }

    //摧毁此元件
    public void deHealthEvent()
    {
        // The stored event name leads to that event's btn_Close, whose
        // event_Control.mydestroyEvent removes the event.
        string nowName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        GameObject.Find("Canvas/eventPool/" + nowName+ "/btn_Close").GetComponent<event_Control>().mydestroyEvent();
    }

    //选中一张星进行升级
    public void selectStar(int num)
    {
        // Three guards each show a message for one second via usingTips and stop: star 3 is the
        // maximum, star 0 marks a special card, and fewer than 10 gold cannot pay the upgrade cost
        // that upStar charges.
        int nowMoney = int.Parse(GameObject.Find("Canvas/Text-金币").GetComponent<Text>().text);
        if (playerCards[num].star==3)
        {
            GameObject.Find("Canvas/Event-升星池/tips").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            GameObject.Find("Canvas/Event-升星池/tips/Text").GetComponent<Text>().text = "卡牌星级已达最高";
            Invoke("usingTips", 1f);
            return;
        }
        if (playerCards[num].star == 0)
        {
            GameObject.Find("Canvas/Event-升星池/tips").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            GameObject.Find("Canvas/Event-升星池/tips/Text").GetComponent<Text>().text = "特殊卡牌无法升级";
            Invoke("usingTips", 1f);
            return;
        }
        if(nowMoney<10)
        {
            GameObject.Find("Canvas/Event-升星池/tips").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            GameObject.Find("Canvas/Event-升星池/tips/Text").GetComponent<Text>().text = "你没有足够的金币";
            Invoke("usingTips", 1f);
            return;
        }
        // The chosen card grows from 0.09 to 0.15 and moves under Selected, keeping its world
        // position. upStar and nonSelect take Selected's first child, so they rely on the selected
        // card being there.
        GameObject.Find("Canvas/Event-升星池/Scroll View/Viewport/Content/"+num).GetComponent<RectTransform>().localScale = new Vector3(0.15f, 0.15f, 1);
        GameObject.Find("Canvas/Event-升星池/Scroll View/Viewport/Content/" + num).transform.SetParent(GameObject.Find("Canvas/Event-升星池/Scroll View/Selected").transform, true);
        // Opens the confirmation box whose buttons lead to upStar or nonSelect.
        GameObject.Find("Canvas/Event-升星池/tipBox").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
    }

    //暂时使用tip
    public void usingTips() 
    {
        GameObject.Find("Canvas/Event-升星池/tips").GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
    }

    //使选中框消失
    public void nonSelect() 
    {
        // Returns the selected card to the grid and resets every view to the 0.09 grid scale.
        GameObject.Find("Canvas/Event-升星池/Scroll View/Selected").transform.GetChild(0).SetParent(GameObject.Find("Canvas/Event-升星池/Scroll View/Viewport/Content").transform, true);
        for (int i = 0; i < playerCards.Count; i++) 
        {
            GameObject.Find("Canvas/Event-升星池/Scroll View/Viewport/Content/" +i).GetComponent<RectTransform>().localScale = new Vector3(0.09f, 0.09f, 1);
        }
    }

    //删除升星池卡牌对象
    public void deleteStar() 
    {
        // Views can sit under either Content or Selected, so each index is destroyed under both
        // parents.
        for (int i = 0; i < playerCards.Count; i++)
        {
            Destroy(GameObject.Find("Canvas/Event-升星池/Scroll View/Viewport/Content/" + i));
            Destroy(GameObject.Find("Canvas/Event-升星池/Scroll View/Selected/" + i));
        }
    }

    //实施升星功能,判断是否升级高星级卡包
    public void upStar(int num)
    {
        // n becomes the catalog position of the entry with the same name and star. The effect at
        // n+1 is used as the next level's text, so the catalog must list a card's star levels one
        // after another in ascending order. For example, with Strike★1 at index 4 and Strike★2 at
        // index 5, upgrading Strike★1 finds n=4 and copies the effect from index 5.
        int n = 0;
        foreach (Card tableCard in cardList)
        {
            if (tableCard.cardName == playerCards[num].cardName && tableCard.star == playerCards[num].star)
            {
                break;
            }
            n++;
        }
        // This changes the Card object held in playerCards directly.
        playerCards[num].star += 1;
        playerCards[num].cardEffect = cardList[n+1].cardEffect;
        //保存cards
        MainModel.Data.useCoins(10);
        // Hides the confirmation box, returns the card to grid scale, and refreshes its effect
        // text and star sprite before moving it back into Content.
        GameObject.Find("Canvas/Event-升星池/tipBox").GetComponent<RectTransform>().localScale = new Vector3(0, 1, 1);
        GameObject.Find("Canvas/Event-升星池/Scroll View/Selected/" + num).GetComponent<RectTransform>().localScale = new Vector3(0.09f, 0.09f, 1);
        GameObject.Find("Canvas/Event-升星池/Scroll View/Selected/" + num+ "/Front/Text-Effect").GetComponent<Text>().text = playerCards[num].cardEffect;
        GameObject.Find("Canvas/Event-升星池/Scroll View/Selected/" + num + "/Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + "Star_" + playerCards[num].star);
        GameObject.Find("Canvas/Event-升星池/Scroll View/Selected").transform.GetChild(0).SetParent(GameObject.Find("Canvas/Event-升星池/Scroll View/Viewport/Content").transform, true);
        string CSVPath_2 = Application.dataPath + "/playerCards.csv";
        // Saves the whole deck so the new star and effect persist.
        SavePlayer(CSVPath_2);
    }

    //----------------升星池------------------
    public void Event_4()
    {
        // Shows the upgrade panel and lays out the deck in a grid of six cards per row.
        GameObject.Find("Canvas/turnBlack").transform.localPosition = new Vector3(0, 0, 0);
        GameObject.Find("Canvas/Event-升星池").transform.localPosition = new Vector3(0, 15, 0);
        GameObject[] cardArray = new GameObject[playerCards.Count];
        GameObject panl = GameObject.Find("Canvas/Event-升星池/Scroll View/Viewport/Content");
        // line ends as the number of rows, count divided by 6 rounded up: 8 cards give 2 rows and
        // 13 give 3. An empty deck gives 0 rows and a zero-height content area.
        int line = 0;
        for (int i = 0; i < playerCards.Count; i++)
        {
            if (i % 6 == 0)
            {
                line += 1;
            }
        }
        // Each row takes 95 units, so the scroll content is just tall enough for all rows.
        GameObject.Find("Canvas/Event-升星池/Scroll View/Viewport/Content").GetComponent<RectTransform>().sizeDelta = new Vector2(0, line * 95);
        int row = -1;   //排数
        for (int i = 0; i < playerCards.Count; i++)
        {
            if (i % 6 == 0)
            {
                row += 1;
            }
            Vector3 position = Vector3.zero;
            // Rows are centred on the content. With an even row count, y = (line/2 − 0.5)·95 −
            // 95·row, so 2 rows sit at 47.5 and −47.5. With an odd count, y = (line−1)/2·95 −
            // 95·row, so 3 rows sit at 95, 0 and −95. x steps by 72 from −180, so six columns span
            // −180 to 180.
            if (line % 2 == 0)
            {
                position = new Vector3(-180 + 72 * (i % 6), (line / 2 - 0.5f) * 95 -95* row, 0);
            }
            else
            {
                position = new Vector3(-180 + 72 * (i % 6), (line - 1) / 2 * 95 - 95 * row, 0);
            }
            cardArray[i] = Instantiate(cardPrefab, position, Quaternion.identity);
            cardArray[i].transform.localScale = new Vector3(0.09f, 0.09f, 1);
            // Because worldPositionStays is false, the position given to Instantiate ends up as
            // the local position inside the content.
            cardArray[i].transform.SetParent(panl.transform, false);
            // Naming views by deck index lets selectStar, upStar, nonSelect and deleteStar find
            // them again by path.
            cardArray[i].name = "" + i;
        }
        for (int i = 0; i < playerCards.Count; i++)
        {
            // The face sprite is loaded from Resources as Card_image/{type}_{id}. The type label
            // and energy sprite follow cardType, and a type other than the four listed keeps the
            // prefab's defaults.
            cardArray[i].transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + playerCards[i].cardType + "_" + playerCards[i].id);
            if (playerCards[i].cardType == "Attack")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_0");
            }
            else if (playerCards[i].cardType == "Shield")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (playerCards[i].cardType == "Health")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (playerCards[i].cardType == "Special")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
            }
            cardArray[i].transform.Find("Front/Text-Name").GetComponent<Text>().text = playerCards[i].cardName;
            cardArray[i].transform.Find("Front/Text-Effect").GetComponent<Text>().text = playerCards[i].cardEffect;
            // The star sprite path is Card_image/Star_{star}, so a sprite is needed for each star
            // value used.
            cardArray[i].transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + "Star_" + playerCards[i].star);
        }
    }

    //----------------焚场------------------
    //删除代表卡牌
    public void DeleteCard(int num) 
    {
        // Removes the card at index num and saves the deck. The destroy loop runs to Count+1
        // because the list is already one shorter than the number of views. Event_2 then rebuilds
        // the grid so that names match the new indices again.
        playerCards.RemoveAt(num);
        //保存cards
        string CSVPath_2 = Application.dataPath + "/playerCards.csv";
        SavePlayer(CSVPath_2);
        for(int i = 0; i < playerCards.Count+1; i++) 
        {
            Destroy(GameObject.Find("Canvas/Event-焚场/Scroll View/Viewport/Content/" + i));
        }
        Event_2();
    }

    //删除焚场卡牌对象
    public void deleteUseless() 
    {
        // Destroys the current removal-grid views, one per deck entry, by their index names.
        for (int i = 0; i < playerCards.Count; i++)
        {
            Destroy(GameObject.Find("Canvas/Event-焚场/Scroll View/Viewport/Content/" + i));
        }
    }

    //生成selected对象
    public void SelectCard(int num)
    {

        // Builds a larger preview (scale 0.25, at 0,27) of the card at num under
        // Event-焚场/Selected, named "selected".
        GameObject card;
        GameObject panl = GameObject.Find("Canvas/Event-焚场/Selected");
        Vector3 position = new Vector3(0, 27, 0);

        card = Instantiate(cardPrefab, position, Quaternion.identity);
        card.transform.localScale = new Vector3(0.25f, 0.25f, 1);
        card.transform.SetParent(panl.transform, false);
        card.name = "selected";
        card.transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + playerCards[num].cardType + "_" + playerCards[num].id);
        if (playerCards[num].cardType == "Attack")
        {
            card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
            card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_0");
        }
        else if (playerCards[num].cardType == "Shield")
        {
            card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
            card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
        }
        else if (playerCards[num].cardType == "Health")
        {
            card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
            card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
        }
        else if (playerCards[num].cardType == "Special")
        {
            card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
            card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
        }
        card.transform.Find("Front/Text-Name").GetComponent<Text>().text = playerCards[num].cardName;
        card.transform.Find("Front/Text-Effect").GetComponent<Text>().text = playerCards[num].cardEffect;
        card.transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + "Star_" + playerCards[num].star);
    }

    public void Event_2()
    {
        // Same six-column layout and rendering as Event_4, applied to the removal panel.
        GameObject.Find("Canvas/turnBlack").transform.localPosition = new Vector3(0, 0, 0);
        GameObject.Find("Canvas/Event-焚场").transform.localPosition = new Vector3(0, 15, 0);
        GameObject[] cardArray = new GameObject[playerCards.Count];
        GameObject panl = GameObject.Find("Canvas/Event-焚场/Scroll View/Viewport/Content");
        int line = 0;
        for (int i = 0; i < playerCards.Count; i++)
        {
            if (i % 6 == 0)
            {
                line += 1;
            }
        }
        GameObject.Find("Canvas/Event-焚场/Scroll View/Viewport/Content").GetComponent<RectTransform>().sizeDelta = new Vector2(0, line * 95);
        int row = -1;   //排数
        for (int i = 0; i < playerCards.Count; i++)
        {
            if (i % 6 == 0)
            {
                row += 1;
            }
            Vector3 position = Vector3.zero;
            if (line % 2 == 0)
            {
                position = new Vector3(-180 + 72 * (i % 6), (line / 2 - 0.5f) * 95 - 95 * row, 0);
            }
            else
            {
                position = new Vector3(-180 + 72 * (i % 6), (line - 1) / 2 * 95 - 95 * row, 0);
            }
            cardArray[i] = Instantiate(cardPrefab, position, Quaternion.identity);
            cardArray[i].transform.localScale = new Vector3(0.09f, 0.09f, 1);
            cardArray[i].transform.SetParent(panl.transform, false);
            cardArray[i].name = "" + i;
        }
        for (int i = 0; i < playerCards.Count; i++)
        {
            cardArray[i].transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + playerCards[i].cardType + "_" + playerCards[i].id);
            if (playerCards[i].cardType == "Attack")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_0");
            }
            else if (playerCards[i].cardType == "Shield")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (playerCards[i].cardType == "Health")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (playerCards[i].cardType == "Special")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
            }
            cardArray[i].transform.Find("Front/Text-Name").GetComponent<Text>().text = playerCards[i].cardName;
            cardArray[i].transform.Find("Front/Text-Effect").GetComponent<Text>().text = playerCards[i].cardEffect;
            cardArray[i].transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + "Star_" + playerCards[i].star);
        }
    }

    //----------------宝箱------------------
    public void getOneBox()
    {
        // Grants the chest's card and saves the deck at once.
        playerCards.Add(boxList[0]);
        string CSVPath_2 = Application.dataPath + "/playerCards.csv";
        SavePlayer(CSVPath_2);
    }

    //生成宝箱卡牌
    public void Event_5(int num)
    {
        // Shows the chest panel at the origin together with its get and rethink buttons. num 0
        // draws a new card, while num 1 shows the card that GetBaoXiang loaded.
        GameObject.Find("Canvas/turnBlack").transform.localPosition = new Vector3(0, 0, 0);
        GameObject.Find("Canvas/Event-宝箱").transform.localPosition = new Vector3(0, 0, 0);
        GameObject.Find("Canvas/Event-宝箱/btn-get").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        GameObject.Find("Canvas/Event-宝箱/btn-rethink").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        //生成一张卡片
        GameObject card ;
        GameObject panl = GameObject.Find("Canvas/Event-宝箱");
        Vector3 position;
        if (num == 0)
        {
            // Random.Range with int arguments excludes its maximum, so the roll is between 1 and
            // the total weight. The catalog is walked with a running sum, and the first card whose
            // sum reaches the roll is picked. With weights 5, 3, 2 and a roll of 7, the sum is 5
            // and then 8, so the second card wins. Each card's chance is its weight divided by the
            // total.
            int Random_Num = UnityEngine.Random.Range(1, GetTotalWeight() + 1);
            int nownum = 0;
            foreach (Card tableCard in cardList)
            {
                nownum += tableCard.weight;
                if (Random_Num <= nownum)
                {
                    // Appended, but only index 0 is displayed, saved and granted.
                    boxList.Add(tableCard);
                    break;
                }
            }
        }
        position = new Vector3(0, 30, 0);
        card = Instantiate(cardPrefab, position, Quaternion.identity);
        card.transform.localScale = new Vector3(0.28f, 0.28f, 1);
        card.transform.SetParent(panl.transform, false);
        card.name = 0 + "";
        card.transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + boxList[0].cardType + "_" + boxList[0].id);
        if (boxList[0].cardType == "Attack")
        {
            card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
            card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_0");
        }
        else if (boxList[0].cardType == "Shield")
        {
            card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
            card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
        }
        else if (boxList[0].cardType == "Health")
        {
            card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
            card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
        }
        else if (boxList[0].cardType == "Special")
        {
            card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
            card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
        }
        card.transform.Find("Front/Text-Name").GetComponent<Text>().text = boxList[0].cardName;
        card.transform.Find("Front/Text-Effect").GetComponent<Text>().text = boxList[0].cardEffect;
        card.transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + "Star_" + boxList[0].star);
    }

    //----------------商店------------------
    //第一张卡买下来
    public void buyCards_1()
    {
        // Adds offer 0 to the deck and saves the deck, then saves the shop's state to the file
        // named by the stored event.
        playerCards.Add(tradeList[0]);
        //保存cards
        string CSVPath_2 = Application.dataPath + "/playerCards.csv";
        SavePlayer(CSVPath_2);
        //保存好按钮状态
        string evtName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        string CSVPath_1 = Application.dataPath + "/" + evtName + ".csv";
        SaveShanDian(CSVPath_1);
    }
    //第二张卡买下来
    public void buyCards_2()
    {
        // Same steps as buyCards_1, for offer 1.
        playerCards.Add(tradeList[1]);
        //保存cards
        string CSVPath_2 = Application.dataPath + "/playerCards.csv";
        SavePlayer(CSVPath_2);
        //保存好按钮状态
        string evtName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        string CSVPath_1 = Application.dataPath + "/" + evtName + ".csv";
        SaveShanDian(CSVPath_1);
    }
    //第三张卡买下来
    public void buyCards_3()
    {
        // Same steps as buyCards_1, for offer 2.
        playerCards.Add(tradeList[2]);
        //保存cards
        string CSVPath_2 = Application.dataPath + "/playerCards.csv";
        SavePlayer(CSVPath_2);
        //保存好按钮状态
        string evtName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;
        string CSVPath_1 = Application.dataPath + "/" + evtName + ".csv";
        SaveShanDian(CSVPath_1);
    }
    //生成商店卡牌
    public void Event_3(int num)
    {
        //生成三张卡片
        GameObject[] cardArray = new GameObject[3];
        // Builds the three shop card views. num 0 draws each offer with the same weighted roll as
        // the chest, while num 1 uses tradeList and isbuyList as GetShanDian loaded them.
        GameObject panl = GameObject.Find("Canvas/Event-商店");
        for (int i = 0; i < 3; i++)
        {
            if (num == 0)
            {
                int Random_Num = UnityEngine.Random.Range(1, GetTotalWeight() + 1);
                int nownum = 0;
                foreach (Card tableCard in cardList)
                {
                    nownum += tableCard.weight;
                    if (Random_Num <= nownum)
                    {
                        tradeList.Add(tableCard);
                        break;
                    }
                }
            }
            // The button shows the price, star × 10, e.g. "30" for a 3-star card.
            GameObject.Find("Canvas/Event-商店/Btn-" + (i + 1) + "/Text").GetComponent<Text>().text = "" + tradeList[i].star * 10;
            // The three cards sit at x = −120, 0 and 120, at y = 10.
            Vector3 position = new Vector3(-120 + 120 * (i), 10, 0);
            //创建一个对象
            cardArray[i] = Instantiate(cardPrefab, position, Quaternion.identity);
            if (num == 0)
            {
                cardArray[i].transform.localScale = new Vector3(0.15f, 0.15f, 1);
            }
            else if(num == 1)
            {
                // Sold offers are kept at zero scale rather than left out, so indices stay aligned
                // and chooseEvent's zero-scale check disables their buttons.
                if(isbuyList[i]==1)
                {
                    cardArray[i].transform.localScale = new Vector3(0.15f, 0.15f, 1);
                }
                else if(isbuyList[i]==0)
                {
                    cardArray[i].transform.localScale = new Vector3(0f, 0f, 0f);
                }
            }
            cardArray[i].transform.SetParent(panl.transform, false);
            cardArray[i].name = i + "";
        }
        for (int i = 0; i < 3; i++)
        {
            cardArray[i].transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + tradeList[i].cardType + "_" + tradeList[i].id);
            if (tradeList[i].cardType == "Attack")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_0");
            }
            else if (tradeList[i].cardType == "Shield")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (tradeList[i].cardType == "Health")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (tradeList[i].cardType == "Special")
            {
                cardArray[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
                cardArray[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
            }
            cardArray[i].transform.Find("Front/Text-Name").GetComponent<Text>().text = tradeList[i].cardName;
            cardArray[i].transform.Find("Front/Text-Effect").GetComponent<Text>().text = tradeList[i].cardEffect;
            cardArray[i].transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + "Star_" + tradeList[i].star);
        }
    }

    //----------卡包事件------------
    public int GetTotalWeight()
    {
        // Sum of all catalog weights, the upper bound of the weighted rolls.
        int num = 0;
        foreach (Card tableCard in cardList)
        {
            num += tableCard.weight;
        }
        return num;
    }

    //玩家的卡牌保存到csv
    public void SavePlayer(string CSVPath) 
    {
        // Rewrites the whole deck, one CRLF-terminated line per card in the six-field order that
        // GetPlayerCards reads. FileMode.Create truncates the old file.
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < playerCards.Count; i++)
        {
            sb.Append(playerCards[i].cardType + "," + playerCards[i].id + "," + playerCards[i].cardName + "," + playerCards[i].star + "," + playerCards[i].weight + "," + playerCards[i].cardEffect);
            sb.Append("\r\n");
        }

        //使用FileStream打开文件
        using (FileStream fs = new FileStream(CSVPath, FileMode.Create, FileAccess.Write))
        {
            //保存到文本文件
            using (TextWriter writer = new StreamWriter(fs, Encoding.UTF8))
            {
                writer.Write(sb);
                writer.Close();
            }
        }
    }

    //读取玩家的卡牌
    public void GetPlayerCards()
    {
        // The file must exist, since ReadAllText throws otherwise. Lines are stripped of '\r'
        // before splitting, and lines starting with "#" or empty are skipped. Cards are appended
        // without clearing, so callers clear playerCards first.
        string CSVPath_1 = Application.dataPath + "/playerCards.csv";
        string[] lines = File.ReadAllText(CSVPath_1, Encoding.Default).Split('\n');
        foreach (string line in lines)
        {
            string[] items = line.TrimEnd('\r').Split(',');
            if ((items[0] != "#") && (items[0] != ""))
            {
                string cardType = items[0];
                int id = int.Parse(items[1]);
                string cardName = items[2];
                int star = int.Parse(items[3]);
                int weight = int.Parse(items[4]);
                string cardEffect = items[5];
                Card card = new Card(cardType, id, cardName, star, weight, cardEffect);
                playerCards.Add(card);//对象加入容器
            }
        }
    }
}
