/*
 * Drives the ending scene, the card_event prototype battle, the event and position save files, and
 * the IsSameOrSubclassOf extension through the shared Play helpers. Each test starts scenes
 * through Host and then reads back labels, scales, button states and files in the temporary save
 * folder. The end-scene test depends on a saved run being continued first, so that MainModel
 * already holds the stored stats. The event test builds Event_Script and event_Control on bare
 * GameObjects and calls their methods directly instead of going through a scene.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>The ending, the prototype battle and the other public calls.</summary>
public class OtherTests : Play
{
    [Fact]
    public void Ending_shows_its_title_grows_the_buttons_and_both_wipe_the_save()
    {
        // A run with 100 coins and a one-card deck is continued, so MainModel carries these stats
        // into the end scene.
        Saved("100,4,3,20,20,0,4,1", "0,6", Card("格挡", 1));
        // An extra save file is written here so the "again" button can be shown to delete it along
        // with the four usual ones.
        Write("4.csv", "");
        Host.Start("end");
        Assert.Equal(100, MainModel.Data.Coins);
        // The title label is checked only after one Host.Step has passed.
        Host.Wait(Host.Step);
        Assert.Equal("游戏通关！", Label("Canvas/Text"));
        // One more second is enough for both buttons to have grown to full scale.
        Host.Wait(1);
        Assert.Equal(Vector3.one, Scale("Canvas/btn-again"));
        Assert.Equal(Vector3.one, Scale("Canvas/btn-quit"));
        Host.Click("Canvas/btn-again");
        Assert.Equal("1", Engine.Scene);
        Assert.DoesNotContain(new[] { "4.csv", "data.csv", "event.csv", "cPosition.csv", "playerCards.csv" }, Saved);
        Assert.Null(Find("MainModel"));
        // Only data.csv is recreated, so the quit path is checked on its own deletion.
        Write("data.csv", "");
        Host.Start("end");
        Host.Click("Canvas/btn-quit");
        Assert.False(Saved("data.csv"));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Prototype_battle_plays_one_selected_card_then_waits_for_a_discard()
    {
        Host.Start("card_event");
        Assert.Equal("怪物攻击：10", Label("Canvas/boss_atk"));
        // The prototype names its eight card objects "0" to "7"; Find returns null for missing
        // ones, which the count treats as false.
        Assert.Equal(8, Enumerable.Range(0, 8).Count(i => Find(i.ToString())));
        Host.Click("0");
        Host.Click("5");
        // After clicking 0 and then 5, card 0 sits at scale 2 and card 5 at scale 3, so only the
        // later click stays selected.
        Assert.Equal(new Vector3(2, 2, 1), Scale("0"));
        Assert.Equal(new Vector3(3, 3, 1), Scale("5"));
        // The card's type and value are read before playing, because the played card may be
        // removed.
        var (type, value) = Proto(5);
        Host.Click("Canvas/btn_play");
        // The boss starts at 20, so an attack of value 4 should leave "怪物血量：16".
        if (type == "attack") Assert.Equal("怪物血量：" + (20 - value), Label("Canvas/boss_hp"));
        if (type == "shield") Assert.Equal("护盾：" + value, Label("Canvas/shield"));
        // A health card leaves all eight objects, while any other type removes the played card.
        Assert.Equal(type == "health" ? 8 : 7, Enumerable.Range(0, 8).Count(i => Find(i.ToString())));
        Assert.False(On("Canvas/btn_play"));
        Assert.True(On("Canvas/btn_discard"));
    }

    [Fact]
    public void Event_files_are_built_saved_and_read_back()
    {
        Host.Start("end");
        var events = new GameObject("events").AddComponent<Event_Script>();
        events.Init();
        // The save is split on CRLF after stripping a byte-order mark, and 15 rows are expected,
        // the last being "15,6".
        var lines = Read("event.csv").TrimStart('\uFEFF').Split("\r\n", System.StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(15, lines.Length);
        Assert.Equal("15,6", lines[14]);
        events.getEventCsv();
        Assert.Equal(Enumerable.Range(1, 15), events.eventNameList);
        events.initData();
        // initData stores 100 coins and 5 monsters, so spending 30 leaves "70,4,3,20,20,0,4,5".
        events.useCoins(30);
        Assert.Equal("70,4,3,20,20,0,4,5", Read("data.csv").TrimStart('\uFEFF'));
        // The three x positions are written out, cleared, then read back to prove the round trip.
        events.posList.AddRange(new[] { -151f, 0, 151 });
        events.SavePositionCsv(Dir + "/cPosition.csv");
        events.posList.Clear();
        events.GetCPosition();
        Assert.Equal(new[] { -151f, 0, 151 }, events.posList);

        var control = new GameObject("control").AddComponent<event_Control>();
        control.myList.Add(new KeyValuePair<int, int>(3, 6));
        // A second event_Control reading the same file must rebuild exactly the saved key/value
        // list.
        control.SaveCSV(Dir + "/event.csv");
        var reader = new GameObject("reader").AddComponent<event_Control>();
        reader.GetCsv();
        Assert.Equal(control.myList, reader.myList);
    }

    [Fact]
    public void Same_or_subclass_holds_for_the_type_itself_and_its_bases_only()
    {
        Assert.True(typeof(AllCards).IsSameOrSubclassOf(typeof(MonoBehaviour)));
        Assert.True(typeof(Card).IsSameOrSubclassOf(typeof(Card)));
        Assert.False(typeof(MonoBehaviour).IsSameOrSubclassOf(typeof(AllCards)));
    }
}
