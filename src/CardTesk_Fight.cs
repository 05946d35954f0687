/*
 * Shows the deck panel for the cards held in CreateCard.playerCards, using the same six-column
 * grid and scroll view content as CardTesk.CreateCards. ShowCardTesk copies that list into its own
 * instance list and places the panel and backdrop. CreateCards then replaces the old card objects
 * with one prefab per Card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardTesk_Fight : MonoBehaviour
{
    public RectTransform tesk;
    public GameObject cardPrefab;
    public RectTransform black;

    /// <summary>
    /// Per-instance list; it holds the same Card objects as the source list, not copies.
    /// </summary>
    public List<Card> playerCards = new List<Card>();
    public void ShowCardTesk()
    {
        // Cleared first so repeated opens do not add the source cards twice.
        playerCards.Clear();
        playerCards.AddRange(CreateCard.playerCards);
        tesk.localPosition = new Vector3(0, 15, 0);
        black.localPosition = new Vector3(0, 0, 0);
        CreateCards();
    }
    public void CreateCards()
    {
        GameObject[] cards = new GameObject[playerCards.Count];
        GameObject parent_CardPlayer = GameObject.Find("Canvas/Event-卡牌库/Scroll View/Viewport/Content");
        // Cards left from an earlier open are destroyed, so the grid holds only this deck.
        for (int i = 0; i < parent_CardPlayer.transform.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so the loop's indices and childCount
            // stay valid.
            Destroy(parent_CardPlayer.transform.GetChild(i).gameObject);
        }
        // One row per six cards, rounded up: 7 cards give n of 2 and a content height of 190.
        int n = 0;
        for (int i = 0; i < playerCards.Count; i++)
        {
            if (i % 6 == 0)
            {
                n++;
            }
        }
        GameObject.Find("Canvas/Event-卡牌库/Scroll View/Viewport/Content").GetComponent<RectTransform>().sizeDelta = new Vector2(0, n * 95);
        int t = -1;
        for (int i = 0; i < playerCards.Count; i++)
        {

            if (i % 6 == 0)
            {
                t++;
            }
            Vector3 temV = Vector3.zero;
            // For n of 2, n / 2 is the integer 1, so rows sit at 47.5 and -47.5; an odd n puts the
            // middle row at 0.
            if (n % 2 == 0)
            {
                temV = new Vector3(-180 + 72 * (i % 6), (n / 2 - 0.5f) * 95 - 95 * t, 0);
            }
            else
            {
                temV = new Vector3(-180 + 72 * (i % 6), (n - 1) / 2 * 95 - 95 * t, 0);
            }
            cards[i] = Instantiate(cardPrefab, temV, Quaternion.identity);

            cards[i].transform.localScale = new Vector3(0.09f, 0.09f, 1);
            // Passing false makes temV the local position under the content and keeps the 0.09
            // scale.
            cards[i].transform.SetParent(parent_CardPlayer.transform, false);

            cards[i].name = i.ToString();
            cards[i].transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + playerCards[i].cardType + "_" + playerCards[i].id);
            // Types other than the four listed keep the prefab's type text and energy sprite.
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
            // Resources.Load returns null for a missing path, so an unknown star value leaves this
            // Image with no sprite.
            cards[i].transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/Star_" + playerCards[i].star);
        }
    }
}
