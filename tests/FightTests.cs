/*
 * Tests that play a fight through the Play base: Fight sets up the saved stats and deck, Host.Wait
 * moves time on, and DragCard and Host.Click stand in for the pointer. Assertions read labels,
 * child counts, positions, scales and button states of objects found by path. Each fight ends
 * either on the fight scene itself or, after a wait, on the map scene "3" or on the "end" scene,
 * and the map tests then check what the fight changed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Card fights.</summary>
public class FightTests : Play
{
    /// <summary>
    /// Hand cards sit under this object named by deal index, so playing one leaves a gap in the
    /// names: once "0" is used, "1" and "2" remain.
    /// </summary>
    const string Pool = "Canvas/cardPool";

    /// <summary>Drags the hand card with that name to X Y, through its energy icon.</summary>
    static void DragCard(string card, float x, float y) => Host.Drag($"{Pool}/{card}/Front/Energy", x, y);

    [Fact]
    public void Fight_starts_with_the_boss_for_the_monsters_left_and_deals_a_hand()
    {
        Fight("100,4,3,20,20,0,4,5", Card("格挡", 1));
        Assert.Equal("10/10", Label("Canvas/bossHealth/Text"));
        Assert.Equal("木精灵  Lv.1", Label("Canvas/boss/Text"));
        Assert.Equal("4", Label("Canvas/Text-魔力"));
        Assert.Equal(3, Children(Pool));
        // The wait lets the deal finish; three cards then lie 84 apart, at -84, 0 and 84.
        Host.Wait(2);
        Assert.Equal(new Vector3(-84, -80, 0), Position(Pool + "/0"));
        Assert.Equal(new Vector3(84, -80, 0), Position(Pool + "/2"));
        Assert.Equal("格挡", Label(Pool + "/1/Front/Text-Name"));
    }

    [Fact]
    public void Playing_a_card_above_the_line_uses_it_and_below_the_line_puts_it_back()
    {
        Fight("100,4,3,20,20,0,4,5", Card("普通攻击", 1));
        Host.Wait(2);
        // A drop at height 0 plays the card; a drop at -200 is below the line and puts it back.
        DragCard("0", 0, 0);
        Assert.Equal("9/10", Label("Canvas/bossHealth/Text"));
        Assert.Null(Find(Pool + "/0"));
        Assert.Equal("4", Label("Canvas/Text-魔力"));
        DragCard("2", 0, -200);
        Assert.Equal("9/10", Label("Canvas/bossHealth/Text"));
        // With two cards left the row closes up to -42 and 42, so card "2" sits at 42.
        Assert.Equal(new Vector3(42, -80, 0), Position(Pool + "/2"));
        Assert.Equal(Vector3.one, Scale("Canvas/Tip"));
        // The tip shows at full scale, and after 0.7 s its x scale is 0.
        Host.Wait(0.7f);
        Assert.Equal(new Vector3(0, 1, 1), Scale("Canvas/Tip"));
    }

    [Fact]
    public void Ending_the_turn_refills_mana_lets_the_boss_hit_and_deals_a_new_hand()
    {
        Fight("100,4,3,20,20,0,4,5", Card("格挡", 1));
        Host.Wait(2);
        DragCard("0", 0, 0);
        Assert.Equal("3", Label("Canvas/Text-魔力"));
        Host.Click("Canvas/Btn-Round");
        // The end-turn button stays off while the boss acts and comes back on once the new hand is
        // dealt.
        Assert.False(On("Canvas/Btn-Round"));
        Assert.Equal("4", Label("Canvas/Text-魔力"));
        Host.Wait(1.3f);
        // After the boss's turn the shield is back to 0 and health has gone from 20 to 19.
        Assert.Equal("0", Label("Canvas/Text-shield"));
        Assert.Equal("19/20", Label("Canvas/playerHealth/Text"));
        Host.Wait(1.5f);
        Assert.Equal(5, Children(Pool));
        Assert.True(On("Canvas/Btn-Round"));
    }

    [Fact]
    public void Winning_rewards_the_player_and_the_map_loses_that_monster()
    {
        Fight("100,4,3,20,20,0,4,5", Card("致命武器", 3));
        Host.Wait(2);
        DragCard("1", 0, 0);
        Assert.Equal(Vector3.one, Scale("Canvas/Tip-Win"));
        Host.Wait(2.4f);
        // Back on the map the fought event is gone, with one monster fewer, 20 more gold and 2
        // experience.
        Assert.Equal("3", Engine.Scene);
        Assert.Null(Find("Canvas/eventPool/0"));
        Assert.Equal("剩余：4", Label("Canvas/Text-剩余怪物"));
        Assert.Equal("120", Label("Canvas/Text-金币"));
        Assert.Equal("2/4", Label("Canvas/经验条/Text"));
    }

    [Fact]
    public void Beating_the_final_boss_leads_to_the_ending()
    {
        // These are the same stats with only the last field set to 1; the boss then has 70 health,
        // five cards are needed, and a win leads to "end" instead of "3".
        Fight("100,10,5,20,20,0,4,1", Card("致命武器", 3));
        Assert.Equal("70/70", Label("Canvas/bossHealth/Text"));
        Host.Wait(2);
        foreach (var card in new[] { "0", "1", "2", "3", "4" }) DragCard(card, 0, 0);
        Assert.Equal(Vector3.one, Scale("Canvas/Tip-Win"));
        Host.Wait(2.4f);
        Assert.Equal("end", Engine.Scene);
    }

    [Fact]
    public void Losing_shows_the_failure_and_returns_to_the_map_with_the_monster()
    {
        Fight("100,4,3,1,20,0,4,5", Card("殉道之剑", 1));
        Host.Wait(2);
        DragCard("0", 0, 0);
        Assert.Equal(Vector3.one, Scale("Canvas/Tip-Failed"));
        Host.Wait(1.4f);
        Assert.Equal("3", Engine.Scene);
        // After a loss the monster event is still in place and the monster count is unchanged, but
        // health stays at 1.
        Assert.Equal("怪物", Label("Canvas/eventPool/0/Text-Event"));
        Assert.Equal("剩余：5", Label("Canvas/Text-剩余怪物"));
        Assert.Equal("1/20", Label("Canvas/血条/Text"));
    }

    [Fact]
    public void Deck_view_in_a_fight_shows_cards_the_boss_added_and_the_fight_can_be_left()
    {
        Fight("100,4,3,40,40,0,4,4", Card("格挡", 1));
        Host.Wait(2);
        Host.Click("Canvas/Btn-Round");
        Host.Wait(1.3f);
        Host.Click("Canvas/btn_卡牌库");
        Host.Click("Canvas/btn_卡牌库");
        // The deck view lists the one 格挡 card and a 捣蛋牌 at index 1 that was not in the starting
        // deck.
        Assert.Equal(2, Children("Canvas/Event-卡牌库/Scroll View/Viewport/Content"));
        Assert.Equal(new Vector3(0, 15, 0), Position("Canvas/Event-卡牌库"));
        Assert.Equal("捣蛋牌", Label("Canvas/Event-卡牌库/Scroll View/Viewport/Content/1/Front/Text-Name"));
        Host.Click("Canvas/Event-卡牌库/btn_Close");
        // A click on the mana label must not log an exception.
        Host.Click("Canvas/Text-魔力");
        Assert.DoesNotContain("Exception", Log.ToString());
        Assert.Equal(0, Children("Canvas/Event-卡牌库/Scroll View/Viewport/Content"));
        Assert.Equal(new Vector3(0, 900, 0), Position("Canvas/turnBlack"));
        Host.Click("Canvas/btn_closeFight");
        Assert.Equal("3", Engine.Scene);
        Assert.Equal("怪物", Label("Canvas/eventPool/0/Text-Event"));
    }
}
