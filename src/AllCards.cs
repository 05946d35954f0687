/*
 * Loads card definitions from a comma-separated table into one shared list. Init reads the table
 * only while the list is empty, so repeated Init calls add nothing, but calling GetCards directly
 * appends every row again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using DG.Tweening;
using System;

public class AllCards : SingletonMono<AllCards>
{
    public List<Card> cardList = new List<Card>();

    public void Init()
    {
        if (cardList.Count == 0)
        {
            GetCards();
        }
    }

    public void GetCards()
    {
        // Rows split on '\n', and a trailing '\r' is trimmed, so a table saved with "\r\n" reads
        // the same.
        string[] strings = System.IO.File.ReadAllText(Application.dataPath + "/csv/card.csv", System.Text.Encoding.Default).Split('\n');
        foreach (string str in strings)
        {
            string[] s = str.TrimEnd('\r').Split(',');
            // Skips rows whose first field is "#" or empty, which covers the blank entry left
            // after a trailing newline.
            if (s[0] == "#" || s[0] == "")
            {
                continue;
            }
            string cardType = s[0];
            // A malformed number throws here and stops the load, and rows read before it stay in
            // the list.
            int id = int.Parse(s[1]);
            string cardName = s[2];
            int star = int.Parse(s[3]);
            int weight = int.Parse(s[4]);
            string cardEffect = s[5];
            Card card = new Card(cardType, id, cardName, star, weight, cardEffect);
            cardList.Add(card);
        }
    }
}
