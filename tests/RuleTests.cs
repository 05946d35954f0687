/*
 * Checks the battle and reward rules through Play's helpers: Fight continues a saved run and
 * enters the first map event, Dealer reaches the CreateCard component, and cards are played either
 * by calling playerAttack directly or by dragging a hand card onto itself. The Boss, Health,
 * Shield and Mana properties re-read their labels on every access, so a snapshot taken before a
 * play can be compared with one taken after. The tests also cover the weighted rolls, the shop,
 * the upgrade pool and the prototype's discard rule. Waits matter because several effects appear
 * only after a delay, such as the monster's turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the game rests on: card effects, the boss, rewards, rolls, the shop, the upgrade and the prototype.</summary>
public class RuleTests : Play
{
    /// <summary>
    /// Hand cards are children of this object and are named by their index, as in
    /// "Canvas/cardPool/0".
    /// </summary>
    const string Pool = "Canvas/cardPool";

    /// <summary>
    /// The boss label has the form "current/max", and only the current value is taken.
    /// </summary>
    static int Boss => Pair("Canvas/bossHealth/Text").Item1;
    static int Health => Pair("Canvas/playerHealth/Text").Item1;
    static int Shield => int.Parse(Label("Canvas/Text-shield"));
    static int Mana => int.Parse(Label("Canvas/Text-魔力"));

    /// <summary>
    /// Each row gives the card name, its star, whether it is played through IsNuoHuo with the flag
    /// set, how many star-3 普通攻击 hits come first, and the expected change in boss health, player
    /// health, shield and mana. For example, 处决 at star 2 deals 2, but at star 3 after ten earlier
    /// hits it deals 15.
    /// </summary>
    [Theory]
    [InlineData("普通攻击", 1, false, 0, -1, 0, 0, 0)]
    [InlineData("普通攻击", 3, true, 0, -10, 0, 0, 0)]
    [InlineData("殉道之剑", 2, false, 0, -5, -2, 0, 0)]
    [InlineData("殉道之剑", 3, true, 0, -14, -3, 0, 0)]
    [InlineData("处决", 2, false, 0, -2, 0, 0, 0)]
    [InlineData("处决", 1, true, 0, -2, 0, 0, 0)]
    [InlineData("处决", 3, false, 10, -15, 0, 0, 0)]
    [InlineData("回光", 2, false, 0, -5, 0, 0, 0)]
    [InlineData("回光", 3, true, 0, -14, 0, 0, 0)]
    [InlineData("吸血", 3, false, 0, -7, 3, 0, 0)]
    [InlineData("吸血", 1, true, 0, -6, 1, 0, 0)]
    [InlineData("穿刺攻击", 1, false, 0, -2, 0, 0, 0)]
    [InlineData("穿刺攻击", 3, true, 0, -4, 0, 0, 0)]
    [InlineData("格挡", 2, false, 0, 0, 0, 2, -1)]
    [InlineData("祝福", 3, false, 0, 0, 7, 0, -1)]
    [InlineData("奇迹", 1, false, 0, 0, 9, 0, -1)]
    [InlineData("仓促治疗", 2, false, 0, 0, 9, 0, -1)]
    [InlineData("法杖", 3, false, 0, -6, 0, 0, -2)]
    [InlineData("法杖", 2, true, 0, -8, 0, 0, -2)]
    [InlineData("恶作剧", 2, false, 0, -10, 0, 0, -2)]
    [InlineData("恶作剧", 3, true, 0, -24, 0, 0, -2)]
    [InlineData("致命武器", 1, false, 0, -9, 0, 0, -2)]
    [InlineData("致命武器", 2, true, 0, -24, 0, 0, -2)]
    [InlineData("诅咒牌", 0, false, 0, 0, -2, 0, -2)]
    [InlineData("捣蛋牌", 0, false, 0, 0, 0, 0, -2)]
    public void Card_effects_follow_name_and_star_and_doubled_after_nuohuo(string name, int star, bool doubled, int hitsBefore, int boss, int health, int shield, int mana)
    {
        // The player starts with 9 energy and 20 of 40 health, so healing rows have room to rise.
        Fight("100,9,3,20,40,0,4,1", Card("格挡", 1));
        for (int i = 0; i < hitsBefore; i++) Dealer.playerAttack("普通攻击", 3);
        // Labels are read only after one step, so the snapshot reflects the earlier hits.
        Host.Wait(Host.Step);
        var before = (Boss, Health, Shield, Mana);
        if (doubled)
        {
            // The flag is set before IsNuoHuo; the last assertion checks that it is back to 0
            // after either path.
            CreateCard.isNuoHuo = 1;
            Dealer.IsNuoHuo(name, star);
        }
        else Dealer.playerAttack(name, star);
        Host.Wait(Host.Step);
        // Only differences are compared, so rows need no absolute values: a doubled star-3 普通攻击
        // moves the boss by -10.
        Assert.Equal((before.Boss + boss, before.Health + health, before.Shield + shield, before.Mana + mana), (Boss, Health, Shield, Mana));
        Assert.Equal(0, CreateCard.isNuoHuo);
    }

    [Fact]
    public void Special_cards_change_what_the_next_plays_do()
    {
        Fight("100,9,3,20,20,0,4,2", Card("普通攻击", 1));
        // Two seconds let the hand be dealt before cards are dragged.
        Host.Wait(2);
        // After 怒火 is played, two ordinary cards together bring the boss to 47.
        Dealer.playerAttack("怒火", 0);
        Host.Drag(Pool + "/0/Front/Energy", 0, 0);
        Host.Drag(Pool + "/1/Front/Energy", 0, 0);
        Assert.Equal(47, Boss);
        // 复制 at star 2 followed by one more play leaves three 普通攻击 in the deck.
        Dealer.playerAttack("复制", 2);
        Host.Drag(Pool + "/2/Front/Energy", 0, 0);
        Assert.Equal(3, CreateCard.playerCards.Count(c => c.cardName == "普通攻击"));

        // Health is 10 of 20, so the heal can be seen reaching 15 before the discard prompt
        // appears.
        Fight("100,9,3,10,20,0,4,2", Card("仓促治疗", 1));
        Host.Wait(2);
        Host.Drag(Pool + "/0/Front/Energy", 0, 0);
        Assert.Equal(15, Health);
        Assert.Equal(Vector3.one, Scale("Canvas/Tip-C"));
        // While the prompt is open, a second card is discarded instead of played: health stays 15
        // and one card remains.
        Host.Drag(Pool + "/1/Front/Energy", 0, 0);
        Assert.Equal(15, Health);
        Assert.Equal("完成丢弃", Label("Canvas/Tip-C/Text"));
        Assert.Equal(1, Children(Pool));

        // 死守 at star 2 gives a shield of 4 and empties the hand.
        Fight("100,9,3,20,20,0,4,2", Card("死守", 2));
        Host.Wait(2);
        Host.Drag(Pool + "/1/Front/Energy", 0, 0);
        Assert.Equal(4, Shield);
        Assert.Equal(0, Children(Pool));

        // 抽卡 at star 3 leaves five cards in the hand.
        Fight("100,9,3,20,20,0,4,2", Card("抽卡", 3));
        Host.Wait(2);
        Host.Drag(Pool + "/1/Front/Energy", 0, 0);
        Assert.Equal(5, Children(Pool));
    }

    [Fact]
    public void A_card_costing_more_mana_than_is_left_goes_back()
    {
        // With only 1 energy, 复制 stays in the hand (three cards remain) and the Tip appears,
        // whereas 祝福 is played and brings mana to 0.
        Fight("100,1,3,20,20,0,4,5", Card("复制", 1));
        Host.Wait(2);
        Host.Drag(Pool + "/0/Front/Energy", 0, 0);
        Assert.Equal(3, Children(Pool));
        Assert.Equal(Vector3.one, Scale("Canvas/Tip"));
        Fight("100,1,3,20,20,0,4,5", Card("祝福", 1));
        Host.Wait(2);
        Host.Drag(Pool + "/0/Front/Energy", 0, 0);
        Assert.Equal(2, Children(Pool));
        Assert.Equal(0, Mana);
    }

    [Fact]
    public void Shield_takes_the_boss_hit_first_and_only_the_rest_reaches_health()
    {
        Fight("100,4,3,20,20,0,4,5", Card("格挡", 1));
        // The shield comes first, then the round ends; 1.3 seconds are enough for the monster's
        // hit to land.
        Dealer.playerAttack("格挡", 3);
        Host.Click("Canvas/Btn-Round");
        Host.Wait(1.3f);
        // The first hit is fully absorbed and 1 shield is left; on the next round that 1 absorbs
        // part of the hit and 1 reaches health.
        Assert.Equal((20, 1), (Health, Shield));
        Host.Wait(1.5f);
        Host.Click("Canvas/Btn-Round");
        Host.Wait(1.3f);
        Assert.Equal((19, 0), (Health, Shield));
    }

    [Theory]
    [InlineData(4)]
    [InlineData(3)]
    [InlineData(2)]
    [InlineData(1)]
    public void Each_monster_level_adds_its_own_rule_after_hitting(int monsters)
    {
        // Health is 40 of 40 and the number of monsters left comes from the row.
        Fight($"100,4,3,40,40,0,4,{monsters}", Card("格挡", 1));
        // This holds the expected monster attack indexed by monsters left; index 0 is never used.
        var attack = new[] { 0, 6, 6, 6, 4 }[monsters];
        Dealer.playerAttack("普通攻击", 3);
        Host.Click("Canvas/Btn-Round");
        Host.Wait(1.3f);
        Assert.Equal(40 - attack, Health);
        var (boss, bossMax) = Pair("Canvas/bossHealth/Text");
        // The same star-3 hit takes 1 off the boss when 3 monsters are left and 5 in the other
        // cases.
        Assert.Equal(monsters == 3 ? bossMax - 1 : bossMax - 5, boss);
        // Skip(1) drops the saved 格挡, leaving only cards the monster added: 捣蛋牌 at 4 left, 诅咒牌 at
        // 1 left.
        var added = CreateCard.playerCards.Skip(1).Select(c => c.cardName);
        Assert.Equal(monsters == 4 ? new[] { "捣蛋牌" } : monsters == 1 ? new[] { "诅咒牌" } : new string[0], added);
        Host.Wait(1.5f);
        Host.Click("Canvas/Btn-Round");
        Host.Wait(1.3f);
        // With 2 left, the second hit costs 2 more, so health ends at 40 - 12 - 2 = 26.
        Assert.Equal(40 - attack * 2 - (monsters == 2 ? 2 : 0), Health);
    }

    /// <summary>
    /// Each row gives the monsters left, then the expected exp, max exp, energy, hand size and max
    /// health after the win.
    /// </summary>
    [Theory]
    [InlineData(5, 2, 4, 4, 3, 20)]
    [InlineData(4, 0, 6, 5, 4, 50)]
    [InlineData(3, 3, 4, 4, 3, 20)]
    [InlineData(2, 0, 6, 5, 4, 50)]
    public void Winning_gives_coins_and_experience_and_levels_up_at_four_and_two(int monsters, int exp, int expMax, int energy, int hand, int healthMax)
    {
        Fight($"100,4,3,20,20,0,4,{monsters}", Card("格挡", 1));
        // Four star-3 致命武器 plays are used to defeat the boss.
        for (int i = 0; i < 4; i++) Dealer.playerAttack("致命武器", 3);
        Host.Wait(Host.Step);
        var model = MainModel.Data;
        // Coins go from 100 to 120, health is filled to its maximum, and the monster count drops
        // by one. At 4 and 2 left, exp resets to 0 and the other stats rise.
        Assert.Equal((120, exp, expMax, energy, hand, healthMax, healthMax, monsters - 1),
            (model.Coins, model.Exp, model.ExpMax, model.Energy, model.HandCard, model.HealthMax, model.HealthPoint, model.NumMonster));
        // The level-up banner shows only on the rows where max health reaches 50.
        Assert.Equal(healthMax == 50 ? Vector3.one : new Vector3(0, 0, 1), Scale("Canvas/Tip-Win/levelUP"));
    }

    [Fact]
    public void Weighted_rolls_never_give_a_card_of_weight_zero()
    {
        Host.Start("1");
        Host.Click("Canvas/btn_Start");
        var deal = Find("Canvas/btn_GetCards").GetComponent<getCards>();
        // Each Init adds to getCards.playerCards, so thirty calls pile up thirty draws.
        for (int i = 0; i < 30; i++) deal.Init();
        var rolled = deal.playerCards.ToList();
        // Event 0 has value 3, and its button is used to call Event_3 and Event_5 directly.
        Saved("100,4,3,20,20,0,4,1", "0,3 1,6", Card("格挡", 1));
        Host.Wait(Host.Step);
        var room = Find("Canvas/eventPool/0/btn_Event").GetComponent<Btn_Event>();
        for (int i = 0; i < 30; i++)
        {
            // Both lists are cleared before each pass, so each roll is counted once.
            room.tradeList.Clear();
            room.boxList.Clear();
            room.Event_3(0);
            room.Event_5(0);
            rolled.AddRange(room.tradeList.Concat(room.boxList));
        }
        // Across getCards and both room rolls, each pass yields 13 cards in total.
        Assert.Equal(30 * 13, rolled.Count);
        Assert.DoesNotContain(rolled, c => c.weight == 0);
    }

    [Fact]
    public void Shop_disables_cards_the_coins_cannot_pay_for()
    {
        // With only 5 coins, each shop button must be enabled exactly when its price label is 5 or
        // less.
        Saved("5,4,3,20,20,0,4,1", "0,3 1,6", Card("格挡", 1));
        Host.Click("Canvas/eventPool/0/btn_Event");
        for (int i = 1; i <= 3; i++)
            Assert.Equal(int.Parse(Label($"Canvas/Event-商店/Btn-{i}/Text")) <= 5, On($"Canvas/Event-商店/Btn-{i}"));
    }

    [Fact]
    public void Upgrade_refuses_top_and_special_cards_and_a_short_purse()
    {
        // The deck order matches the tips: a star-3 card, the special 怒火 at star 0, then 格挡 with
        // too few coins.
        Saved("5,4,3,20,20,0,4,1", "0,4 1,6", Card("普通攻击", 3), Card("怒火", 0), Card("格挡", 1));
        Host.Click("Canvas/eventPool/0/btn_Event");
        var deck = Read("playerCards.csv");
        var tips = new[] { "卡牌星级已达最高", "特殊卡牌无法升级", "你没有足够的金币" };
        for (int i = 0; i < 3; i++)
        {
            Host.Click($"Canvas/Event-升星池/Scroll View/Viewport/Content/{i}/Front/Energy");
            Assert.Equal(tips[i], Label("Canvas/Event-升星池/tips/Text"));
            Assert.Equal(Vector3.one, Scale("Canvas/Event-升星池/tips"));
            Assert.Equal(new Vector3(0, 0, 1), Scale("Canvas/Event-升星池/tipBox"));
            // One second later the tip has shrunk back to zero scale.
            Host.Wait(1);
            Assert.Equal(new Vector3(0, 0, 1), Scale("Canvas/Event-升星池/tips"));
        }
        // None of the three refusals may change the saved deck.
        Assert.Equal(deck, Read("playerCards.csv"));
    }

    [Fact]
    public void Prototype_accepts_a_discard_only_when_cards_and_shield_reach_the_boss_attack()
    {
        Host.Start("card_event");
        Host.Click("0");
        // After a play, a discard with no card selected leaves the discard button enabled.
        Host.Click("Canvas/btn_play");
        Host.Click("Canvas/btn_discard");
        Assert.True(On("Canvas/btn_discard"));
        // The shield label is split on the full-width colon to get its number.
        var shield = int.Parse(Label("Canvas/shield").Split('：')[1]);
        var cards = Enumerable.Range(0, 8).Where(i => Find(i.ToString())).ToList();
        var (_, lowest) = cards.Select(i => (i, Proto(i).value)).OrderBy(c => c.value).First();
        var low = cards.First(i => Proto(i).value == lowest);
        Host.Click(low.ToString());
        Host.Click("Canvas/btn_discard");
        // If the lowest card plus the shield falls short of the boss attack of 10, that discard is
        // refused and every card is selected before discarding again.
        if (lowest + shield < 10)
        {
            Assert.True(On("Canvas/btn_discard"));
            foreach (var i in cards) Host.Click(i.ToString());
            Host.Click("Canvas/btn_discard");
        }
        // An accepted discard enables play again, disables discard and resets the shield to 0.
        Assert.True(On("Canvas/btn_play"));
        Assert.False(On("Canvas/btn_discard"));
        Assert.Equal("护盾：0", Label("Canvas/shield"));
    }
}
