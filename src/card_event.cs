/*
 * Runs a battle against a boss with a 24-card deck of (type, value) pairs. Start deals a sorted
 * hand of eight, and Update rewrites the boss and shield labels every frame and routes left-clicks
 * by whos_round. On the player's turn one card is selected and Play applies it by type, then hands
 * over to a discard phase. There several cards are selected, and Discard accepts them only if
 * their values plus the shield reach boss_atk. Card objects are named by their index in
 * playerList, so every change to the hand is followed by ReCreateCard to keep names and indexes
 * matched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

//测试：战斗场景

public class card_event : MonoBehaviour
{
    /// <summary>
    /// Each pair is (card type, value); played and discarded cards go back on the end of this pile,
    /// and heal cards draw from its front.
    /// </summary>
    List<KeyValuePair<int,int>> cardList = new List<KeyValuePair<int, int>>();//卡堆
    List<KeyValuePair<int, int>> playerList = new List<KeyValuePair<int, int>>();//玩家手牌

    /// <summary>
    /// Holds playerList indexes parsed from the clicked objects' names; Play uses only the first
    /// entry, while Discard uses all of them.
    /// </summary>
    List <int> selectCard=new List<int>() ;//选中卡牌的索引

    /// <summary>
    /// Play, card_Health and Discard keep this equal to playerList.Count, and it is the number of
    /// card objects that are laid out, reset and recreated.
    /// </summary>
    int mycard = 8;//当前玩家手牌数
    int boss_atk = 10;//boss的伤害
    int boss_hp = 20;//boss的血量
    int whos_round = 1;//指向玩家(=1),等于0则为对手

    /// <summary>
    /// CreateCard increments this while building the deck, so the types come out as 0, 1 and 2 only
    /// because it starts at zero.
    /// </summary>
    private int cardType;//牌类
    /// <summary>
    /// Set by a shield card and added to the discard total; Discard resets it to zero once a
    /// discard is accepted.
    /// </summary>
    private int shield;//护盾值

    //生成卡牌
    public void CreateCard()
    {
        //生成卡堆
        for (int i=0;i<24;i++)
        {
            // Every eighth card moves on to the next type: indexes 0-7 are type 0, 8-15 type 1 and
            // 16-23 type 2, each with values 1 to 8.
            if (i != 0 && i % 8 == 0)
                cardType++;
            cardList.Add(new KeyValuePair<int, int>(cardType, i % 8 + 1));
        }
        //打乱卡堆
        Shuffle();
        //抽8张卡牌作为玩家手牌，并将其从卡堆中删除
        playerList = cardList.GetRange(0, 8);
        // The first eight cards of the shuffled pile become the hand and are removed from the
        // pile, so no card is in both lists.
        cardList.RemoveRange(0, 8);
        //排序卡堆和玩家手牌
        playerList.Sort((x, y) => { return (x.Value.CompareTo(y.Value) + x.Key.CompareTo(y.Key)*2); });
        cardList.Sort((x, y) => { return (x.Value.CompareTo(y.Value) + x.Key.CompareTo(y.Key)*2); });
        //生成卡牌obj
        GameObject[] card = new GameObject[24];
        for(int i=0;i<8;i++)
        {
            // Cards are spaced 2.857 units apart starting at x = -10, so the eighth card sits at
            // about x = 10.
            Vector3 position = new Vector3(-10+i*2.857f, -5, 0);
            
            card[i] = Instantiate(Resources.Load<GameObject>("card"), position, Quaternion.identity);
            card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Graphics/"+ (CardType)playerList[i].Key + "_0" + playerList[i].Value);
            // Higher indexes draw on top, so overlapping cards stack from left to right.
            card[i].GetComponent<SpriteRenderer>().sortingOrder = i + 1;
            // The index name is how a click on a card is mapped back to its playerList entry.
            card[i].name = i.ToString();
            Debug.Log(playerList[i]);
        }
    }
    //重新摆放卡牌
    public void ReCreateCard()
    {
        //销毁卡牌obj
        List<int> numberList = new List<int>();
        // All eight possible names are destroyed regardless of mycard, because the hand may have
        // just shrunk and its old objects still exist.
        numberList.Add(0);
        numberList.Add(1);
        numberList.Add(2);
        numberList.Add(3);
        numberList.Add(4);
        numberList.Add(5);
        numberList.Add(6);
        numberList.Add(7);
        foreach(int i in numberList)
        {
            Destroy(GameObject.Find(i.ToString()));
        }

        //排序卡堆和玩家手牌
        playerList.Sort((x, y) => { return (x.Value.CompareTo(y.Value) + x.Key.CompareTo(y.Key) * 2); });

        //生成卡牌obj
        GameObject[] card = new GameObject[24];
        // Only mycard objects are created, so mycard must already match playerList.Count.
        for (int i = 0; i < mycard; i++)
        {
            Vector3 position = new Vector3(-10 + i * 2.857f, -5, 0);

            card[i] = Instantiate(Resources.Load<GameObject>("card"), position, Quaternion.identity);
            card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Graphics/" + (CardType)playerList[i].Key + "_0" + playerList[i].Value);
            card[i].GetComponent<SpriteRenderer>().sortingOrder = i + 1;
            card[i].name = i.ToString();
        }
    }
    //打乱卡组
    public void Shuffle()
    {
        List<KeyValuePair<int, int>> newD = new List<KeyValuePair<int, int>>();
        foreach (KeyValuePair<int, int> item in cardList)
        {
            // Int Random.Range excludes its upper bound, so each card lands in any of the Count +
            // 1 slots, including the end, giving a random order.
            int index = UnityEngine.Random.Range(0, newD.Count + 1);
            newD.Insert(index, item);
        }
        cardList.Clear();
        foreach (KeyValuePair<int, int> item in newD)
        {
            cardList.Add(item);
        }
        newD.Clear();
    }
    //选牌为玩家手牌
    public void SelectCard()
    {
        // GetMouseButton is true on every frame the button is held, so the selection logic repeats
        // for as long as the press lasts.
        if (Input.GetMouseButton(0))//左键点击
        {//检测是否点到了按钮
            Vector3 mousePos = Input.mousePosition;
            mousePos.z = 0f;//屏幕平面上的z值为0
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);//将屏幕坐标转换为世界坐标

            RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero);//从摄像机位置以给定坐标发射射线检测，返回collider的碰撞信息

            Debug.DrawRay(worldPos, hit.point, Color.blue);//画出射线

            // The two hover flags stop a click on the play or discard button, which hits no
            // collider, from clearing the selection.
            int s = FindObjectOfType<btn_play>().onBtn;
            int d = FindObjectOfType<btn_discard>().onBtn;

            if (hit.collider != null)//点到了物体
            {
                // On the player's turn only one card can be selected: every card shrinks back to
                // scale 2 and the list is cleared before the clicked card is enlarged and added.
                for (int i = 0; i < mycard; i++)
                {
                    GameObject.Find(i.ToString()).transform.localScale = new Vector3(2, 2, 1);
                    selectCard.Clear();
                }
                hit.transform.localScale = new Vector3(3, 3, 1);
                if (!selectCard.Contains(Convert.ToInt32(hit.transform.name)))
                {
                    selectCard.Add(Convert.ToInt32(hit.transform.name));
                }
            }
            if (hit.collider == null&&s==0&&d==0)//点到空白处+鼠标没放在按钮上
            {
                for (int i = 0; i < mycard; i++)
                {
                    GameObject.Find(i.ToString()).transform.localScale = new Vector3(2, 2, 1);
                }
                selectCard.Clear();
            }
        }
    }
    //选牌为敌方手牌
    public void SelectCard_Discard()
    {
        if (Input.GetMouseButton(0))//左键点击
        {
            Vector3 mousePos = Input.mousePosition;
            mousePos.z = 0f;//屏幕平面上的z值为0
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);//将屏幕坐标转换为世界坐标

            RaycastHit2D hit = Physics2D.Raycast(worldPos, Vector2.zero);//从摄像机位置以给定坐标发射射线检测，返回collider的碰撞信息

            Debug.DrawRay(worldPos, hit.point, Color.blue);//画出射线

            int s = FindObjectOfType<btn_play>().onBtn;
            int d = FindObjectOfType<btn_discard>().onBtn;

            // In the discard phase clicks accumulate instead of replacing the previous selection.
            if (hit.collider != null)//点到了物体
            {
                hit.transform.localScale = new Vector3(3, 3, 1);
                if (!selectCard.Contains(Convert.ToInt32(hit.transform.name)))
                {
                    selectCard.Add(Convert.ToInt32(hit.transform.name));
                }
                // Descending order lets Discard remove cards one by one safely. For example,
                // removing 5 then 2 removes the intended cards, while removing 2 first would shift
                // card 5 to index 4.
                selectCard.Sort((x, y) => { return (-(x.CompareTo(y))); });
            }
            if (hit.collider == null && s == 0 && d == 0)//点到空白处+鼠标没放在按钮上
            {
                for (int i = 0; i < mycard; i++)
                {
                    GameObject.Find(i.ToString()).transform.localScale = new Vector3(2, 2, 1);
                }
                selectCard.Clear();
            }
        }
    }
    //玩家出牌
    public void Play()
    {
        // With nothing selected, no state changes and the turn stays with the player.
        if(selectCard.Count==0)
        {
            print("请选择一张卡牌");
        }
        else
        {
            // mycard is lowered before the effect runs, so card_Health counts the hand without the
            // card being played.
            mycard--;

            // Type 0 heals, type 1 attacks and type 2 shields.
            if(playerList[selectCard[0]].Key==0)
            {
                card_Health();
            }
            else if(playerList[selectCard[0]].Key == 1)
            {
                card_Attack();
            }
            else if(playerList[selectCard[0]].Key == 2)
            {
                card_Shield();
            }
            Button play = GameObject.Find("btn_play").GetComponent<Button>();
            Button discard = GameObject.Find("btn_discard").GetComponent<Button>();
            play.interactable = false;
            discard.interactable = true;

            // The effect runs before removal, and card_Health appends drawn cards to the end, so
            // selectCard[0] still points at the played card here.
            cardList.Add(playerList[selectCard[0]]);
            playerList.RemoveAt(selectCard[0]);

            // The turn passes to the discard phase: Update switches to SelectCard_Discard, and
            // only the discard button is enabled.
            whos_round = 0;
            selectCard.Clear();
            ReCreateCard();
        }
        //打印
        print("当前手牌：");
        foreach(KeyValuePair<int,int> t in playerList)
        {
            print(t);
        }
        print(boss_hp);
    }
    //玩家攻击造成伤害
    public void card_Attack()
    {
        // Subtracts the selected card's value from boss_hp; the branches cover indexes 0 to 7,
        // which is the largest hand mycard allows.
        if(selectCard[0] == 0)
        {
            boss_hp -= playerList[0].Value;
        }
        else if(selectCard[0] == 1)
        {
            boss_hp -= playerList[1].Value;
        }
        else if (selectCard[0] == 2)
        {
            boss_hp -= playerList[2].Value;
        }
        else if (selectCard[0] == 3)
        {
            boss_hp -= playerList[3].Value;
        }
        else if (selectCard[0] == 4)
        {
            boss_hp -= playerList[4].Value;
        }
        else if (selectCard[0] == 5)
        {
            boss_hp -= playerList[5].Value;
        }
        else if (selectCard[0] == 6)
        {
            boss_hp -= playerList[6].Value;
        }
        else if (selectCard[0] == 7)
        {
            boss_hp -= playerList[7].Value;
        }
    }
    //玩家治疗
    public void card_Health()
    {
        // Draws up to the heal value but never past eight. A hand of 8 playing heal 3 gives mycard
        // 7, and 7 + 3 >= 8, so one card is drawn; a hand of 5 playing heal 2 gives 4 + 2 = 6, so
        // two are drawn.
        if(mycard+playerList[selectCard[0]].Value>=8)
        {
            // The pile, including cards returned earlier, is reshuffled before drawing from its
            // front.
            Shuffle();
            for(int i=0;i<8-mycard;i++)
            {
                playerList.Add(cardList[0]);
                cardList.RemoveAt(0);
            }
            mycard = 8;
        }
        else
        {
            Shuffle();
            for(int i=0;i<playerList[selectCard[0]].Value;i++)
            {
                playerList.Add(cardList[0]);
                cardList.RemoveAt(0);
            }
            mycard = mycard + playerList[selectCard[0]].Value;
        }
        
    }
    //玩家获得护盾
    public void card_Shield()
    {
        // The new value replaces any earlier shield instead of adding to it.
        shield = playerList[selectCard[0]].Value;
    }
    //敌方出牌（弃牌）
    public void Discard()
    {
        int sum = 0;
        // With nothing selected the total stays 0 and the shield is not counted, so an empty
        // discard is rejected while boss_atk is positive.
        if (selectCard.Count!=0)
        {
            sum += shield;
            foreach(int i in selectCard)
            {
                sum += playerList[i].Value;
            }
        }
        // Example: a shield of 4 with cards of value 3 and 5 selected gives 12, which meets
        // boss_atk 10, while the cards alone (8) would be rejected.
        if(sum<boss_atk)
        {
            print("卡牌累计点数需等于或大于敌方造成的伤害");
        }
        else
        {
            mycard = mycard - selectCard.Count;
            Button play = GameObject.Find("btn_play").GetComponent<Button>();
            Button discard = GameObject.Find("btn_discard").GetComponent<Button>();
            play.interactable = true;
            discard.interactable = false;
            // All selected cards are copied to the pile before any are removed, because removal
            // shifts the indexes the copy loop reads.
            foreach (int i in selectCard)
            {
                cardList.Add(playerList[i]);
            }
            foreach (int i in selectCard)
            {
                // selectCard is kept in descending order, so each removal leaves the indexes still
                // to be removed valid.
                playerList.RemoveAt(i);
            }

            whos_round = 1;
            selectCard.Clear();
            ReCreateCard();
            // The shield counts toward a single accepted discard only.
            shield = 0;
        }
    }
    IEnumerable Wait_Seconds()
    {
        yield return new WaitForSeconds(2f);
    }
    // Start is called before the first frame update
    void Start()
    {
        CreateCard();
    }

    // Update is called once per frame
    void Update()
    {
        // The labels are looked up by name and rewritten every frame, so they always show the
        // current field values.
        GameObject.Find("boss_atk").GetComponent<Text>().text= "怪物攻击："+boss_atk.ToString();
        GameObject.Find("boss_hp").GetComponent<Text>().text = "怪物血量：" + boss_hp.ToString();
        GameObject.Find("shield").GetComponent<Text>().text = "护盾：" + shield.ToString();
        if(whos_round==1)
        {
            SelectCard();
        }
        else if(whos_round==0)
        {
            SelectCard_Discard();
        }
    }
}
