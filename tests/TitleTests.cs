/*
 * Covers the title scene "1", the draw scene "2" and the entry into map scene "3". Tests start
 * scenes through Host, click buttons by path, and then check scene names, labels, scales,
 * positions and the files in the save folder. Continue and save-and-quit are checked as a pair:
 * one writes data.csv, event.csv and cPosition.csv, and the other rebuilds the map from them.
 * Other tests cover hover scaling, the music object surviving scene loads, the intro timing, and
 * the nine-card starting draw.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The title and the starting deck.</summary>
public class TitleTests : Play
{
    [Fact]
    public void Title_loads_the_card_table_and_shows_continue_only_with_a_deck()
    {
        Host.Start("1");
        // The title loads all 55 rows of the card table into the AllCards singleton.
        Assert.Equal(55, SingletonMono<AllCards>.Instance.cardList.Count);
        // With no deck file, the continue button is hidden at zero scale; with a deck it shows at
        // 0.35.
        Assert.Equal(new Vector3(0, 0, 1), Scale("Canvas/btn_Continue"));
        Write("playerCards.csv", Card("格挡", 1) + "\r\n");
        Host.Start("1");
        Assert.Equal(new Vector3(0.35f, 0.35f, 1), Scale("Canvas/btn_Continue"));
        // Every line break is turned into CRLF plus a blank line, yet 55 cards still load and no
        // effect keeps a trailing "\r".
        Write("csv/card.csv", Read("csv/card.csv").Replace("\n", "\r\n\r\n"));
        Host.Start("1");
        Assert.Equal(55, SingletonMono<AllCards>.Instance.cardList.Count);
        Assert.DoesNotContain(SingletonMono<AllCards>.Instance.cardList, c => c.cardEffect.EndsWith("\r"));
    }

    [Fact]
    public void New_game_deletes_the_save_and_starts_a_fresh_map()
    {
        // Stale save files are created so Start can be shown to delete all five.
        foreach (var file in new[] { "3.csv", "data.csv", "event.csv", "cPosition.csv", "playerCards.csv" }) Write(file, "");
        Write("data.csv", "7,4,3,20,20,0,4,1");
        Host.Start("1");
        // The title has already loaded the saved 7 coins before Start resets them.
        Assert.Equal(7, MainModel.Data.Coins);
        Host.Click("Canvas/btn_Start");
        Assert.Equal("2", Engine.Scene);
        Assert.DoesNotContain(new[] { "3.csv", "data.csv", "event.csv", "cPosition.csv", "playerCards.csv" }, Saved);
        Assert.Null(Find("MainModel"));
        // After the reset, the fresh model starts with 100 coins and 15 events.
        Assert.Equal(100, MainModel.Data.Coins);
        Assert.Equal(15, MainModel.Data.eventList.Count);
    }

    [Fact]
    public void Continue_restores_stats_events_and_positions()
    {
        // The stats give 55 coins, 30 of 50 health and 2 monsters left, plus three events.
        Saved("55,5,4,30,50,1,6,2", "3,2 7,6 9,5", Card("格挡", 1));
        Assert.Equal("3", Engine.Scene);
        Assert.Equal("55", Label("Canvas/Text-金币"));
        Assert.Equal("30/50", Label("Canvas/血条/Text"));
        Assert.Equal("剩余事件：3", Label("Canvas/Text-剩余事件"));
        Assert.Equal("剩余：2", Label("Canvas/Text-剩余怪物"));
        // Event 7 is second in the file, so it takes the middle x of 0, at a height of 42.
        Assert.Equal(new Vector3(0, 42, 0), Position("Canvas/eventPool/7"));
        // Event 9 has value 5, which shows as 宝箱.
        Assert.Equal("宝箱", Label("Canvas/eventPool/9/Text-Event"));
        // Empty event and position files must load as zero events without any exception reaching
        // the log.
        Write("event.csv", "");
        Write("cPosition.csv", "");
        Host.Start("1");
        Host.Click("Canvas/btn_Continue");
        Assert.Equal("剩余事件：0", Label("Canvas/Text-剩余事件"));
        Assert.DoesNotContain("Exception", Log.ToString());
    }

    [Fact]
    public void Save_and_quit_writes_what_continue_reads()
    {
        Host.Start("1");
        Host.Click("Canvas/btn_Exit");
        Assert.True(Application.quitRequested);
        // Quitting from the title with no run still writes cPosition.csv, but it is empty apart
        // from a byte-order mark.
        Assert.Equal("", Read("cPosition.csv").TrimStart('\uFEFF'));
        Saved("90,4,3,20,20,0,4,1", "0,5 1,2 2,3 3,6", Card("格挡", 1));
        // Closing event 0 removes it, so the three remaining events are saved with the first
        // position dropped.
        Host.Click("Canvas/eventPool/0/btn_Close");
        Host.Click("Canvas/btn_return1");
        Assert.Equal("1", Engine.Scene);
        Host.Click("Canvas/btn_Exit");
        Assert.True(Application.quitRequested);
        Assert.Equal("90,4,3,20,20,0,4,1", Read("data.csv"));
        Assert.Equal("1,2\n2,3\n3,6\n", Read("event.csv").TrimStart('\uFEFF'));
        // The stored positions become "0,151,-151", so event 3, third in the file, returns at x
        // -151.
        Assert.Equal("0,151,-151", Read("cPosition.csv").TrimStart('\uFEFF'));
        Host.Start("1");
        Host.Click("Canvas/btn_Continue");
        Assert.Equal("90", Label("Canvas/Text-金币"));
        Assert.Equal("剩余事件：3", Label("Canvas/Text-剩余事件"));
        Assert.Equal(new Vector3(-151, 42, 0), Position("Canvas/eventPool/3"));
    }

    [Fact]
    public void Hovering_buttons_scales_them_and_swaps_frames_while_interactable()
    {
        Host.Start("1");
        Host.Hover("Canvas/btn_Exit");
        // Hovering raises a title button from 0.35 to 0.4, and moving to another button restores
        // the first.
        Assert.Equal(new Vector3(0.4f, 0.4f, 1), Scale("Canvas/btn_Exit"));
        Host.Hover("Canvas/btn_Start");
        Assert.Equal(new Vector3(0.35f, 0.35f, 1), Scale("Canvas/btn_Exit"));
        Assert.Equal(new Vector3(0.4f, 0.4f, 1), Scale("Canvas/btn_Start"));
        Host.Click("Canvas/btn_Start");
        Host.Hover("Canvas/btn_Next");
        // Before drawing, btn_Next is not interactable and keeps its 0.3 scale when hovered.
        Assert.Equal(new Vector3(0.3f, 0.3f, 1), Scale("Canvas/btn_Next"));
        Host.Hover("Canvas/btn_GetCards");
        Assert.Equal(new Vector3(0.35f, 0.35f, 1), Scale("Canvas/btn_GetCards"));
        Assert.Equal("frame_1", Find("Canvas/btn_GetCards").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Host.Click("Canvas/btn_GetCards");
        Host.Hover("Canvas/btn_Next");
        // After the draw, hovering btn_Next swaps it to frame_1, and moving to btn_Return swaps it
        // back to frame_0.
        Assert.Equal("frame_1", Find("Canvas/btn_Next").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Host.Hover("Canvas/btn_Return");
        Assert.Equal("frame_0", Find("Canvas/btn_Next").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(new Vector3(0.35f, 0.35f, 1), Scale("Canvas/btn_Return"));
    }

    [Fact]
    public void Music_survives_scene_loads_and_a_second_copy_is_destroyed()
    {
        Host.Start("1");
        var music = Find("Music");
        Host.Click("Canvas/btn_Start");
        // The same Music object survives the load of the draw scene.
        Assert.Same(music, Find("Music"));
        Host.Click("Canvas/btn_Return");
        // Returning to the title would create a second copy, but only one object tagged music
        // remains.
        Assert.Same(music, GameObject.FindGameObjectsWithTag("music").Single());
    }

    [Fact]
    public void Intro_moves_bug_then_rect_and_then_shows_the_dialogue()
    {
        Host.Start("2");
        // After one second the bug has moved to x -5.65 while the dialogue is still hidden.
        Host.Wait(1);
        Assert.Equal(new Vector3(-5.65f, 0, 0), Find("bug").transform.position);
        Assert.Equal(new Vector3(0, 0, 1), Scale("Canvas/Dialogue_Image"));
        // After 1.1 more seconds the dialogue is shown at 0.5 by 0.4 and the get-cards animator
        // runs at speed 1.
        Host.Wait(1.1f);
        Assert.Equal(new Vector3(0.5f, 0.4f, 1), Scale("Canvas/Dialogue_Image"));
        Assert.Equal("点击抽卡按钮，获取初始卡牌", Label("Canvas/Dialogue_Image/Text"));
        Assert.Equal(1, Find("Canvas/btn_GetCards").GetComponent<Animator>().speed);
    }

    [Fact]
    public void Drawing_deals_nine_cards_in_two_rows_and_saves_the_deck()
    {
        Host.Start("1");
        Host.Click("Canvas/btn_Start");
        Host.Click("Canvas/btn_GetCards");
        // The deck file and the scene both hold nine cards.
        Assert.Equal(9, Deck().Length);
        var cards = Find("Canvas").GetComponentsInChildren<Transform>().Where(t => t.name == "card").ToList();
        Assert.Equal(9, cards.Count);
        // Card 4 ends the upper row at (282, 110) and card 8 ends the lower row at (202, 0).
        Assert.Equal(new Vector3(282, 110, 0), cards[4].localPosition);
        Assert.Equal(new Vector3(202, 0, 0), cards[8].localPosition);
        // The first card shown carries the name from the third column of the first deck row.
        Assert.Equal(Deck()[0].Split(',')[2], cards[0].Find("Front/Text-Name").GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(On("Canvas/btn_Next"));
        Assert.False(On("Canvas/btn_GetCards"));
    }

    [Fact]
    public void Leaving_the_draw_goes_to_the_map_or_the_title()
    {
        // NewGame draws and continues, so it must end on the map scene.
        NewGame();
        Assert.Equal("3", Engine.Scene);
        Host.Start("2");
        Host.Click("Canvas/btn_Return");
        Assert.Equal("1", Engine.Scene);
        Host.Start("card_event");
        Host.Click("Canvas/btn_return");
        Assert.Equal("1", Engine.Scene);
    }
}
