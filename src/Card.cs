/*
 * Plain record for one card; the constructor fills the fields in the same order as the six columns
 * CardTesk.GetPlayer reads from each CSV row.
 */
using UnityEngine;

public class Card
{
    public string cardType;
    public int id;
    public string cardName;
    public int star;
    public int weight;
    public string cardEffect;
    public Card(string _cardType, int _id, string _cardName, int _star, int _weight, string _cardEffect)
    {
        this.cardType = _cardType;
        this.id = _id;
        this.cardName = _cardName;
        this.star = _star;
        this.weight = _weight;
        this.cardEffect = _cardEffect;
    }
}
