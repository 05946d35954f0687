/*
 * Tests that play the event map through the Play base. Saved writes stats, a list of events and a
 * deck, NewGame starts a fresh run, and Host.Click and Host.Wait drive the scene. Each test opens
 * one event panel and checks its labels, positions and scales, along with the deck, gold and files
 * that Deck and Read return. Panels close by moving to a fixed height off screen, and a finished
 * event leaves the pool after a short wait.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The event map.</summary>
public class MapTests : Play
{
    /// <summary>
    /// These are the stats for every Saved map test; the shop and upgrade checks depend on the 100
    /// gold shown here (100 - price, 90).
    /// </summary>
    const string Stats = "100,4,3,5,20,0,4,1";
    /// <summary>
    /// The trailing slash lets a child index be appended; for child counts the slash is trimmed.
    /// </summary>
    const string Burn = "Canvas/Event-焚场/Scroll View/Viewport/Content/";
    const string Upgrade = "Canvas/Event-升星池/Scroll View/";

    /// <summary>
    /// Gives the name of a card's star sprite, such as "Star_2". The stub's Resources.Load names
    /// each sprite after the last segment of its path.
    /// </summary>
    static string Star(string card) => Find(card + "/Front/Star").GetComponent<Image>().sprite.name;

    [Fact]
    public void Map_shows_the_stats_and_a_fresh_run_of_fifteen_events()
    {
        NewGame();
        Assert.Equal("100", Label("Canvas/Text-金币"));
        Assert.Equal("4", Label("Canvas/Text-能量"));
        Assert.Equal("3", Label("Canvas/Text-手牌数"));
        Assert.Equal("20/20", Label("Canvas/血条/Text"));
        Assert.Equal("0/4", Label("Canvas/经验条/Text"));
        Assert.Equal(0, Find("Canvas/经验条/expBar").GetComponent<Image>().fillAmount);
        Assert.Equal("剩余事件：15", Label("Canvas/Text-剩余事件"));
        Assert.Equal("剩余：5", Label("Canvas/Text-剩余怪物"));
        Assert.Equal(15, Children("Canvas/eventPool"));
        // The pool lays events out in rows of three, at -151, 0 and 151 with y at 42.
        Assert.Equal(new Vector3(-151, 42, 0), Position("Canvas/eventPool/0"));
        Assert.Equal(new Vector3(151, 42, 0), Position("Canvas/eventPool/2"));
        Assert.Equal("怪物", Label("Canvas/eventPool/14/Text-Event"));
    }

    [Fact]
    public void Spring_heals_to_max_shows_its_tip_and_then_goes()
    {
        // Each space-separated pair makes one event, so with two pairs one event is left after the
        // spring goes.
        Saved(Stats, "0,1 1,6", Card("格挡", 1));
        Host.Click("Canvas/eventPool/0/btn_Event");
        Assert.Equal("20/20", Label("Canvas/血条/Text"));
        Assert.Equal(Vector3.one, Scale("Canvas/Event-生命之泉/health_tips"));
        // After 1 s the tip's x scale is 0. The event is still there until 1.2 s have passed.
        Host.Wait(1);
        Assert.Equal(new Vector3(0, 1, 1), Scale("Canvas/Event-生命之泉/health_tips"));
        Assert.NotNull(Find("Canvas/eventPool/0"));
        Host.Wait(0.2f);
        Assert.Null(Find("Canvas/eventPool/0"));
        Assert.Equal("剩余事件：1", Label("Canvas/Text-剩余事件"));
    }

    [Fact]
    public void Shop_sells_three_cards_at_star_times_ten_and_remembers_what_was_bought()
    {
        Saved(Stats, "0,3 1,6", Card("格挡", 1));
        Host.Click("Canvas/eventPool/0/btn_Event");
        Assert.Equal(new Vector3(0, 15, 0), Position("Canvas/Event-商店"));
        var offer = Enumerable.Range(0, 3).Select(i => Label($"Canvas/Event-商店/{i}/Front/Text-Name")).ToList();
        for (int i = 0; i < 3; i++)
        {
            // Substring(5) keeps the digits after "Star_", so "Star_3" gives a price of "30".
            Assert.Equal((int.Parse(Star("Canvas/Event-商店/" + i).Substring(5)) * 10).ToString(), Label($"Canvas/Event-商店/Btn-{i + 1}/Text"));
            Assert.True(On($"Canvas/Event-商店/Btn-{i + 1}"));
        }
        var price = int.Parse(Label("Canvas/Event-商店/Btn-2/Text"));
        Host.Click("Canvas/Event-商店/Btn-2");
        Host.Wait(0.1f);
        Assert.Equal((100 - price).ToString(), Label("Canvas/Text-金币"));
        // The bought card is appended after the 格挡 card, and the third field of its line is its
        // name.
        Assert.Equal(offer[1], Deck()[1].Split(',')[2]);
        // 0.csv holds one line per offered card; the seventh field turns to 0 only for the second
        // card, the one bought.
        Assert.Equal(new[] { "1", "0", "1" }, Read("0.csv").Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim().Split(',')[6]));
        Host.Click("Canvas/Event-商店/btn_Close");
        Assert.Equal(new Vector3(0, 500, 0), Position("Canvas/Event-商店"));
        Assert.Null(Find("Canvas/Event-商店/0"));
        Host.Click("Canvas/eventPool/0/btn_Event");
        // Reopening rebuilds the same offer from 0.csv. The bought card is scaled to zero and its
        // button is off.
        Assert.Equal(offer, Enumerable.Range(0, 3).Select(i => Label($"Canvas/Event-商店/{i}/Front/Text-Name")));
        Assert.Equal(new Vector3(0, 0, 0), Scale("Canvas/Event-商店/1"));
        Assert.False(On("Canvas/Event-商店/Btn-2"));
    }

    [Fact]
    public void Chest_keeps_its_card_across_a_rethink_and_gives_it_to_the_deck()
    {
        Saved(Stats, "0,5 1,6", Card("格挡", 1));
        Host.Click("Canvas/eventPool/0/btn_Event");
        var card = Label("Canvas/Event-宝箱/0/Front/Text-Name");
        Host.Click("Canvas/Event-宝箱/btn-rethink");
        Assert.Equal(new Vector3(0, 500, 0), Position("Canvas/Event-宝箱"));
        // Rethink closes the panel but stores the offered card's name in 0.csv, so the next
        // opening shows the same card.
        Assert.Equal(card, Read("0.csv").Split(',')[2]);
        Host.Click("Canvas/eventPool/0/btn_Event");
        Assert.Equal(card, Label("Canvas/Event-宝箱/0/Front/Text-Name"));
        Host.Click("Canvas/Event-宝箱/btn-get");
        Assert.Equal(card, Deck()[1].Split(',')[2]);
        // Adding the card must not write a doubled carriage return into playerCards.csv.
        Assert.DoesNotContain("\r\r", Read("playerCards.csv"));
        Host.Wait(1);
        Assert.Null(Find("Canvas/eventPool/0"));
    }

    [Fact]
    public void Burn_removes_the_chosen_card_and_leaves_when_confirmed()
    {
        Saved(Stats, "0,2 1,6", Card("格挡", 1), Card("祝福", 1), Card("普通攻击", 1));
        Host.Click("Canvas/eventPool/0/btn_Event");
        Assert.Equal(3, Children(Burn.TrimEnd('/')));
        Host.Click(Burn + "1/Front/Energy");
        Assert.Equal(Vector3.one, Scale("Canvas/Event-焚场/tipBox"));
        Assert.Equal("祝福", Label("Canvas/Event-焚场/Selected/selected/Front/Text-Name"));
        // A click on another card's name before confirming leaves the choice unchanged, so 祝福 is
        // the card removed.
        Host.Click(Burn + "0/Front/Text-Name");
        Host.Click("Canvas/Event-焚场/tipBox/btn-yes");
        Assert.Equal(new[] { "格挡", "普通攻击" }, Deck().Select(l => l.Split(',')[2]));
        Assert.Equal(2, Children(Burn.TrimEnd('/')));
        Assert.Null(Find("Canvas/Event-焚场/Selected/selected"));
        Host.Click(Burn + "0/Front/Energy");
        Host.Click("Canvas/Event-焚场/tipBox/btn-no");
        Assert.Equal(2, Deck().Length);
        // Answering no keeps the deck and shrinks the tip's x and y scale to 0.
        Assert.Equal(new Vector3(0, 0, 1), Scale("Canvas/Event-焚场/tipBox"));
        Host.Click("Canvas/Event-焚场/btn_Close");
        // Closing asks for confirmation in a second tip box; yes moves the panel to 900, and the
        // event goes after 1 s.
        Assert.Equal(Vector3.one, Scale("Canvas/Event-焚场/tipBox_1"));
        Host.Click("Canvas/Event-焚场/tipBox_1/btn-yes");
        Assert.Equal(new Vector3(0, 900, 0), Position("Canvas/Event-焚场"));
        Host.Wait(1);
        Assert.Null(Find("Canvas/eventPool/0"));
    }

    [Fact]
    public void Upgrade_raises_a_star_for_ten_coins_or_puts_the_card_back()
    {
        Saved(Stats, "0,4 1,6", Card("普通攻击", 1), Card("格挡", 1));
        Host.Click("Canvas/eventPool/0/btn_Event");
        Host.Click(Upgrade + "Viewport/Content/0/Front/Energy");
        Assert.NotNull(Find(Upgrade + "Selected/0"));
        Assert.Equal(Vector3.one, Scale("Canvas/Event-升星池/tipBox"));
        Host.Click(Upgrade + "Viewport/Content/1/Front/Text-Name");
        Host.Click("Canvas/Event-升星池/tipBox/btn-yes");
        // The upgraded card's sixth field matches that of a two-star 普通攻击, its fourth field is
        // "2", and the 10 coins are taken.
        Assert.Equal(Card("普通攻击", 2).Split(',')[5], Deck()[0].Split(',')[5].Trim());
        Assert.Equal("2", Deck()[0].Split(',')[3]);
        Assert.Equal("90", Label("Canvas/Text-金币"));
        Assert.Equal("Star_2", Star(Upgrade + "Viewport/Content/0"));
        Host.Click(Upgrade + "Viewport/Content/1/Front/Energy");
        Host.Click("Canvas/Event-升星池/tipBox/btn-no");
        // Answering no returns the card to the list at scale 0.09, still at star 1.
        Assert.Equal(new Vector3(0.09f, 0.09f, 1), Scale(Upgrade + "Viewport/Content/1"));
        Assert.Equal(new Vector3(0, 1, 1), Scale("Canvas/Event-升星池/tipBox"));
        Assert.Equal("1", Deck()[1].Split(',')[3]);
        Host.Click("Canvas/Event-升星池/btn_Close");
        Assert.Equal(new Vector3(0, 1300, 0), Position("Canvas/Event-升星池"));
        Assert.Equal(0, Children(Upgrade + "Viewport/Content"));
    }

    [Fact]
    public void Monster_records_the_positions_and_the_event_and_starts_a_fight()
    {
        Saved(Stats, "0,5 1,6 2,3", Card("格挡", 1));
        Host.Click("Canvas/eventPool/1/btn_Event");
        Assert.Equal("Fight", Engine.Scene);
        // strFight records the clicked event's index, and posList holds the three column
        // positions.
        Assert.Equal("1", MainModel.Data.strFight);
        Assert.Equal(new[] { -151f, 0, 151 }, MainModel.Data.posList);
    }

    [Fact]
    public void Closing_an_event_removes_it_and_brings_the_next_into_its_place()
    {
        Saved(Stats, "0,5 1,6 2,3 3,2", Card("格挡", 1));
        Host.Click("Canvas/eventPool/0/btn_Close");
        Assert.Null(Find("Canvas/eventPool/0"));
        Assert.Equal("剩余事件：3", Label("Canvas/Text-剩余事件"));
        // Event 3 moves into the freed first slot at -151, 42 and reaches half scale by 3 s.
        Assert.Equal(new Vector3(-151, 42, 0), Position("Canvas/eventPool/3"));
        Host.Wait(3);
        Assert.Equal(new Vector3(0.5f, 0.5f, 1), Scale("Canvas/eventPool/3"));
        Assert.False(On("Canvas/eventPool/1/btn_Close"));
        Host.Click("Canvas/eventPool/1/btn_Close");
        // Event 1's close button is off, so clicking it leaves three events.
        Assert.Equal(3, MainModel.Data.eventList.Count);
    }

    [Fact]
    public void Deck_view_lays_out_the_deck_in_rows_of_six_and_closes()
    {
        Saved(Stats, "0,6", Enumerable.Repeat(Card("格挡", 1), 7).ToArray());
        Host.Click("Canvas/btn_卡牌库");
        Host.Click("Canvas/btn_卡牌库");
        Assert.Equal(new Vector3(0, 15, 0), Position("Canvas/Event-卡牌库"));
        Assert.Equal(7, Children("Canvas/Event-卡牌库/Scroll View/Viewport/Content"));
        // Rows hold six cards, so the seventh starts a second row at -180, -47.5.
        Assert.Equal(new Vector3(-180, -47.5f, 0), Position("Canvas/Event-卡牌库/Scroll View/Viewport/Content/6"));
        Host.Click("Canvas/Event-卡牌库/btn_Close");
        Assert.Equal(new Vector3(0, 500, 0), Position("Canvas/Event-卡牌库"));
        Assert.Equal(0, Children("Canvas/Event-卡牌库/Scroll View/Viewport/Content"));
    }

    [Fact]
    public void Returning_to_the_title_records_the_positions_for_the_save()
    {
        Saved(Stats, "0,5 1,6 2,3", Card("格挡", 1));
        // The return button loads scene "1" after recording the column positions for the save.
        Host.Click("Canvas/btn_return1");
        Assert.Equal("1", Engine.Scene);
        Assert.Equal(new[] { -151f, 0, 151 }, MainModel.Data.posList);
    }
}
