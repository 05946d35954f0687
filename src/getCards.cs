/*
 * Deals the player's starting deck. Start copies every card definition from the AllCards
 * singleton, and Init draws nine cards by weight and lays them out in two rows on the canvas. Init
 * also fills each card's texts and images from its fields and saves the drawn cards to
 * playerCards.csv. Finally it enables the next button and disables its own. The pointer handlers
 * enlarge this button and swap its frame sprite only while it is still interactable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;
using System.Text;

public class getCards : MonoBehaviour ,IPointerEnterHandler,IPointerExitHandler
{
    public List<Card> cardList = new List<Card>();//所有卡牌集
    public Button btn_Next;//继续按钮
    public Sprite[] sprites;//前置与侧面的边框
    public GameObject cardPrefab;//卡牌预制体
    public Image image;//选择框
    public List<Card> playerCards = new List<Card>();//玩家牌组

    // Start is called before the first frame update
    void Start()
    {
        cardList.AddRange(SingletonMono<AllCards>.Instance.cardList);//获取对象把里面的卡组复制到本地（继承的effectCards的数组）
    }

    // Update is called once per frame
    void Update()
    {
    }

    //选择第一次进入场景后选牌
    public void Init()
    {
        GameObject[] card = new GameObject[9];//定义卡牌的obj
        GameObject canvas = GameObject.Find("Canvas");//获取画布
        for (int i = 0;i<9;i++)
        {
            //随机获取卡牌的id（区间内）
            int total = GetTotalWeight();
            // Int Random.Range excludes its upper bound, so a is 1 to total, and the first card
            // whose running weight reaches a is taken. With weights 5, 3 and 2, a = 7 passes 5 but
            // not 8, picking the second card (chance 3/10).
            int a = Random.Range(1, total+1);
            int w = 0;
            foreach(Card card1 in cardList)
            {
                w += card1.weight;
                if(a<=w)
                {
                    // Cards are drawn with replacement, so the same card can appear more than once
                    // in the deck.
                    playerCards.Add(card1);
                    break;
                }
            }
            
            //实例化对应属性的卡牌预制体
            Vector3 position=new Vector3(-38f, 110f, 0f);
            // The first five cards form a row at y 110 and the other four a row at y 0, 80 units
            // apart from x -38; card 6, for instance, lands at (42, 0).
            if (i < 5)
            {
                position = new Vector3(-38 + 80 * i, 110f, 0f);
            }
            else
            {
                position= new Vector3(-38 + 80 * (i-5), 0f, 0f);
            }
            card[i] = Instantiate(cardPrefab, position, Quaternion.identity);
            card[i].transform.localScale = new Vector3(0.1f, 0.1f, 1);
            // With worldPositionStays false the spawn position becomes the card's local position
            // under the canvas.
            card[i].transform.SetParent(canvas.transform, false);
            // Each pass adds exactly one card, so playerCards[i] is the card just drawn.
            card[i].transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + playerCards[i].cardType + "_" + playerCards[i].id);//采用卡牌序号赋予图片
            if (playerCards[i].cardType == "Attack")
            {
                card[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
                card[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/"+"Energy_0");
            }
            else if (playerCards[i].cardType == "Shield")
            {
                card[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
                // Shield and health cards share the same energy icon.
                card[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/" + "Energy_1");
            }
            else if (playerCards[i].cardType == "Health")
            {
                card[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
                card[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/" + "Energy_1");
            }
            else if (playerCards[i].cardType == "Special")
            {
                card[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
                card[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/" + "Energy_2");
            }
            card[i].transform.Find("Front/Text-Name").GetComponent<Text>().text = playerCards[i].cardName;//赋予卡牌名字
            card[i].transform.Find("Front/Text-Effect").GetComponent<Text>().text = playerCards[i].cardEffect;//赋予卡牌效果
            card[i].transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/"+ "Star_" + playerCards[i].star);//设置星级

        }

        string csvPath = Application.dataPath + "/" + "playerCards.csv";
        // The file is written only after all nine cards are drawn, and it replaces any earlier
        // playerCards.csv.
        SaveCSV(csvPath);//存储玩家的cards
        btn_Next.interactable = true;//设置继续按钮可以按
        // Disabling this button prevents a second deal and also turns off its hover effect, so the
        // hover look is dropped first.
        OnPointerExit(null);
        GetComponent<Button>().interactable = false;
    }

    //计算总权重
    public int GetTotalWeight()
    {
        int totalWeight = 0;
        foreach(Card card in cardList)
        {
            totalWeight += card.weight;
        }
        return totalWeight;
    }

    //保存玩家拥有的卡牌数据
    public void SaveCSV(string CSVPath)
    {
        StringBuilder strBuilder = new StringBuilder();
        for (int i = 0; i < playerCards.Count; i++)
        {
            // Each card is one line of six comma-separated fields: type, id, name, star, weight,
            // effect.
            strBuilder.Append(playerCards[i].cardType + "," + playerCards[i].id + "," + playerCards[i].cardName + "," + playerCards[i].star + "," + playerCards[i].weight + "," + playerCards[i].cardEffect);
            //换行，添加\n会有一些问题，故使用系统自己的换行功能，
            strBuilder.Append("\r\n");
        }

        using (FileStream fs = new FileStream(CSVPath, FileMode.Create, FileAccess.Write))
        {
            TextWriter tw = new StreamWriter(fs, System.Text.Encoding.UTF8);
            tw.Write(strBuilder.ToString());
            tw.Close();
        }
    }

    //鼠标移动特效
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (GetComponent<Button>().interactable)
        {
            // Hover enlarges the button from 0.3 to 0.35 and switches to the second frame sprite;
            // exit restores both.
            transform.localScale = new Vector3(0.35f, 0.35f, 1);
            image.sprite = sprites[1];
        }
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (GetComponent<Button>().interactable)
        {
            transform.localScale = new Vector3(0.3f, 0.3f, 1);
            image.sprite = sprites[0];
        }
    }
}
