/*
 * Loads the player's deck from playerCards.csv in Application.dataPath and shows it as a
 * six-column grid in a scroll view. ShowCardTesk empties the static list and lets GetPlayer append
 * one Card per row. It then places the panel and backdrop and has CreateCards replace the old card
 * objects with one prefab per Card.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class CardTesk : MonoBehaviour
{
    public RectTransform cardTesk;
    public GameObject cardPrefab;
    public RectTransform black;
    
    /// <summary>
    /// Static, so every instance reads and refills the same list.
    /// </summary>
    public static List<Card> playerCards = new List<Card>();
    public void ShowCardTesk()
    {
        // GetPlayer only appends, so without this each reopen would repeat the deck.
        playerCards.Clear();
        GetPlayer();
        cardTesk.localPosition = new Vector3(0,15,0);
        black.localPosition = new Vector3(0,0,0);
        CreateCards();
    }
    public void CreateCards()
    {
        GameObject[] cards = new GameObject[playerCards.Count];
        // GameObject.Find matches only active objects, so this content object must be active here.
        GameObject parent_CardPlayer = GameObject.Find("Canvas/Event-卡牌库/Scroll View/Viewport/Content");
        // Cards left from an earlier open are destroyed, so the grid holds only this deck.
        for (int i = 0; i < parent_CardPlayer.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay fixed and every old card is reached.
            Destroy(parent_CardPlayer.transform.GetChild(i).gameObject);
        }
        // n is the row count, one per index that starts a row of six: 13 cards give indices 0, 6
        // and 12, so n is 3 and the height below is 285.
        int n = 0;
        for (int i = 0; i < playerCards.Count; i++)
        {
            if (i%6==0)
            {
                n++;
            }
        }
        GameObject.Find("Canvas/Event-卡牌库/Scroll View/Viewport/Content").GetComponent<RectTransform>().sizeDelta = new Vector2(0, n*95);
        int t = -1;
        for (int i = 0; i < playerCards.Count; i++)
        {
            
            if (i%6==0)
            {
                t++;
            }
            Vector3 temV = Vector3.zero;
            // Columns sit at x from -180 to 180 in steps of 72, and rows are centred on 0 with the
            // top row (n-1)/2 rows up: n of 2 gives 47.5 and -47.5, and n of 3 gives 95, 0 and
            // -95.
            if (n%2==0)
            {
               temV = new Vector3(-180 + 72 * (i%6), (n/2-0.5f) * 95 - 95 * t, 0);
            }
            else
            {
                temV = new Vector3(-180 + 72 * (i % 6), (n-1)/2 * 95 - 95 * t, 0);
            }
            // SetParent with false keeps temV and the 0.09 scale as local values under the
            // content.
            cards[i] = Instantiate(cardPrefab, temV, Quaternion.identity);

            cards[i].transform.localScale = new Vector3(0.09f, 0.09f, 1);
            cards[i].transform.SetParent(parent_CardPlayer.transform, false);

            cards[i].name = i.ToString();
            cards[i].transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + playerCards[i].cardType + "_" + playerCards[i].id);
            // Attack uses Energy_0, Shield and Health use Energy_1, and Special uses Energy_2;
            // other types keep the prefab's type text and energy sprite.
            if (playerCards[i].cardType == "Attack")
            {
                cards[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
                cards[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_0");
            }
            else if (playerCards[i].cardType == "Shield")
            {
                cards[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
                cards[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (playerCards[i].cardType == "Health")
            {
                cards[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
                cards[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (playerCards[i].cardType == "Special")
            {
                cards[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
                cards[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
            }
            cards[i].transform.Find("Front/Text-Name").GetComponent<Text>().text = playerCards[i].cardName;
            cards[i].transform.Find("Front/Text-Effect").GetComponent<Text>().text = playerCards[i].cardEffect;
            cards[i].transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/Star_" + playerCards[i].star);
        }
    }
    public void GetPlayer()
    {
        string[] tempRecords = File.ReadAllText(Application.dataPath + "/playerCards.csv", System.Text.Encoding.Default).Split('\n');
        
        // The '\r' that the save writes before each '\n' is trimmed; a row whose first field is
        // empty, such as after a trailing newline, is skipped.
        foreach (string tempRecord in tempRecords)
        {
            string[] items = tempRecord.TrimEnd('\r').Split(',');
            if (items[0] != "")
            {
                string _cardType = items[0];
                // Fields are read by position, so a row with fewer than six fields, or with a
                // non-numeric id, star or weight, throws and leaves only the earlier rows in the
                // list.
                int _id = int.Parse(items[1]);
                string _cardName = items[2];
                int _star = int.Parse(items[3]);
                int _weight = int.Parse(items[4]);
                string _cardEffect = items[5];

                Card _card = new Card(_cardType, _id, _cardName, _star, _weight, _cardEffect);
                playerCards.Add(_card);
            }
        }
    }
}
