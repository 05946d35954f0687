// Stand-in for the Unity player's scene loading: builds in code each scene's objects that the
// scripts look up, bind or that a player clicks, with blank art, and the prefabs they instantiate.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Scenes
{
    static GameObject cardPrefab, eventPrefab;

    public static void Register()
    {
        // The null check makes Register run once per process. Host.Start calls it after every
        // Engine.Reset, while the prefabs, the Resources entry and the Engine.Scenes table from
        // the first call stay in place.
        if (cardPrefab != null) return;
        // The card prefab must be built before the event prefab, because MakeEvent hands
        // cardPrefab to Btn_Event. In the other order, that field would get null.
        cardPrefab = Engine.Asset(MakeCard);
        eventPrefab = Engine.Asset(MakeEvent);
        // Registers under the key card a root with a SpriteRenderer and a BoxCollider2D, at scale
        // 2. Engine.Asset builds it outside every scene, like the two prefabs.
        Resources.assets["card"] = Engine.Asset(() => At(new GameObject("card", typeof(SpriteRenderer), typeof(BoxCollider2D)), 0, 0, 2));
        // These keys are the names Engine.LoadScene looks up; Host.Main loads 1 when no argument
        // is given. Any other name only prints the build-settings message.
        Engine.Scenes["1"] = Title;
        Engine.Scenes["2"] = Draw;
        Engine.Scenes["3"] = Map;
        Engine.Scenes["Fight"] = Fight;
        Engine.Scenes["end"] = Ending;
        Engine.Scenes["card_event"] = Prototype;
    }

    static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        // RectTransform always comes first, ahead of the requested components. A null parent
        // leaves the object as a root, and passing false to SetParent keeps the local values as
        // they are rather than preserving the world position.
        var go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float scale = 1)
    {
        // The z position is 0, and the z scale stays 1 whatever scale is given. A scale of 0, used
        // below for tip boxes and some buttons, leaves the object collapsed until something
        // changes its scale.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(scale, scale, 1);
        return go;
    }

    static GameObject Label(GameObject parent, string name, string text = "")
    {
        var go = Node(parent, name, typeof(Text));
        go.GetComponent<Text>().text = text;
        return go;
    }

    /// <summary>A button with its caption as a child named Text.</summary>
    static GameObject Btn(GameObject parent, string name, string caption, params Type[] components)
    {
        // The two Prepend calls order the components as Image, Button, then the given types. The
        // caption label is the last child, so Host.Click's topmost lookup lands on it and walks
        // back up to this Button.
        var go = Node(parent, name, components.Prepend(typeof(Button)).Prepend(typeof(Image)).ToArray());
        Label(go, "Text", caption);
        return go;
    }

    /// <summary>A button carrying the script T, whose click calls the given handler of it.</summary>
    static GameObject Btn<T>(GameObject parent, string name, string caption, Func<T, UnityAction> click) where T : Component
    {
        var go = Btn(parent, name, caption, typeof(T));
        // The handler picker receives the T component on this same object, so c => c.goto1 yields
        // a listener bound to this instance only.
        OnClick(go, click(go.GetComponent<T>()));
        return go;
    }

    /// <summary>
    /// Listeners added here run through onClick.Invoke, which Host.Click calls only while the
    /// Button is interactable.
    /// </summary>
    static void OnClick(GameObject button, UnityAction action) => button.GetComponent<Button>().onClick.AddListener(action);

    static GameObject Bar(GameObject parent, string name, string bar)
    {
        // Builds a holder with two children: an Image named after bar, then a Text label named
        // Text.
        var go = Node(parent, name);
        Node(go, bar, typeof(Image));
        Label(go, "Text");
        return go;
    }

    /// <summary>An event panel, off screen, with its scrolling card list.</summary>
    static GameObject Panel(GameObject parent, string name, params Type[] components)
    {
        // The panel starts at y 500, off screen. Its empty Scroll View, Viewport and Content chain
        // is the list that card rows can be placed into.
        var panel = At(Node(parent, name, components.Prepend(typeof(Image)).ToArray()), 0, 500);
        Node(Node(Node(panel, "Scroll View"), "Viewport"), "Content");
        return panel;
    }

    static void Close(GameObject parent, string name, GameObject panel, GameObject black, Func<btn_EventClose, UnityAction> handler)
    {
        // Each close button gets its own btn_EventClose instance, and handler picks which method
        // of it the click runs. The two RectTransform casts hold because Node gave both objects a
        // RectTransform.
        var close = Btn(parent, name, "关闭", handler).GetComponent<btn_EventClose>();
        close.myEvent = (RectTransform)panel.transform;
        close.black = (RectTransform)black.transform;
    }

    /// <summary>
    /// Returns a new two-sprite array on each call, so every script that takes one gets its own
    /// array.
    /// </summary>
    static Sprite[] Frames() => new[] { Resources.Load<Sprite>("pic/frame_0"), Resources.Load<Sprite>("pic/frame_1") };

    // Child 0 Back; child 1 Front with the type, name, effect, star and energy: eight transforms.
    static GameObject MakeCard()
    {
        var card = Node(null, "card");
        Node(card, "Back", typeof(Image));
        var front = Node(card, "Front", typeof(Image));
        Label(front, "Text-Type");
        Label(front, "Text-Name");
        Label(front, "Text-Effect");
        Node(front, "Star", typeof(Image));
        Node(front, "Energy", typeof(Image));
        return card;
    }

    static GameObject MakeEvent()
    {
        // The event prefab root is built at half scale.
        var root = At(Node(null, "event"), 0, 0, 0.5f);
        Node(root, "event_image", typeof(Image));
        Btn<Btn_Event>(root, "btn_Event", "", c => c.chooseEvent).GetComponent<Btn_Event>().cardPrefab = cardPrefab;
        Label(root, "Text-Event");
        Btn<event_Control>(root, "btn_Close", "关闭", c => c.mydestroyEvent);
        return root;
    }

    static GameObject Canvas() => Node(null, "Canvas");

    static void Title()
    {
        var canvas = Canvas();
        At(Btn<btn_Start>(canvas, "btn_Start", "开始游戏", c => c.goto1), 0, 40, 0.35f);
        // The continue button starts collapsed at scale 0, unlike its two neighbours.
        At(Btn<btn_Start>(canvas, "btn_Continue", "继续游戏", c => c.btnContinue), 0, -20, 0);
        At(Btn<btn_Exit>(canvas, "btn_Exit", "退出游戏", c => c.exit), 0, -80, 0.35f);
        // The music object is a root outside the canvas, found by its music tag rather than by a
        // path.
        var music = new GameObject("Music") { tag = "music" };
        music.AddComponent<AudioSource>();
        music.AddComponent<Music>();
    }

    static void Draw()
    {
        var canvas = Canvas();
        var dialogue = At(Node(canvas, "Dialogue_Image", typeof(Image)), 0, 150, 0);
        var text = Label(dialogue, "Text");
        var rect = At(Node(canvas, "rect", typeof(Image)), 3, 300);
        var next = At(Btn(canvas, "btn_Next", "继续", typeof(btn_Next)), 250, -200, 0.3f);
        // The next button starts disabled. getCards receives its Button below through
        // deal.btn_Next.
        next.GetComponent<Button>().interactable = false;
        next.GetComponent<Image>().sprite = Frames()[0];
        next.GetComponent<btn_Next>().image = next.GetComponent<Image>();
        next.GetComponent<btn_Next>().sprites = Frames();
        OnClick(next, next.GetComponent<btn_Next>().goto3);
        // This Animator is the one Scene2 gets as anim_btn; the Image and the getCards script sit
        // on the same object.
        var draw = At(Btn(canvas, "btn_GetCards", "抽卡", typeof(getCards), typeof(Animator)), 0, -200, 0.3f);
        var deal = draw.GetComponent<getCards>();
        deal.btn_Next = next.GetComponent<Button>();
        deal.image = draw.GetComponent<Image>();
        deal.image.sprite = Frames()[0];
        deal.sprites = Frames();
        deal.cardPrefab = cardPrefab;
        OnClick(draw, deal.Init);
        At(Btn<btn_Return>(canvas, "btn_Return", "返回", c => c.goto1), -250, -200, 0.3f);
        // The bug sprite is a root rather than a canvas child, placed at x -12.
        var bug = At(new GameObject("bug", typeof(SpriteRenderer)), -12, 0);
        var intro = new GameObject("Scene2").AddComponent<Scene2>();
        intro.mytext = text.GetComponent<Text>();
        intro.bug = bug.transform;
        intro.rect = rect.transform;
        intro.anim_btn = draw.GetComponent<Animator>();
    }

    static void Map()
    {
        var canvas = Canvas();
        Node(canvas, "eventPool");
        Label(canvas, "Text-金币", "0");
        Label(canvas, "Text-能量", "0");
        Label(canvas, "Text-手牌数", "0");
        Bar(canvas, "血条", "healthBar");
        Bar(canvas, "经验条", "expBar");
        Label(canvas, "Text-剩余事件");
        Label(canvas, "Text-剩余怪物");
        Label(Node(canvas, "记录"), "theEvent");
        // This black overlay, parked at y 500, is shared by the deck and by every close button in
        // this scene.
        var black = At(Node(canvas, "turnBlack", typeof(Image)), 0, 500);

        var deckPanel = Panel(canvas, "Event-卡牌库");
        var deck = Btn(canvas, "btn_卡牌库", "卡牌库", typeof(CardTesk)).GetComponent<CardTesk>();
        deck.cardTesk = (RectTransform)deckPanel.transform;
        deck.cardPrefab = cardPrefab;
        deck.black = (RectTransform)black.transform;
        OnClick(deck.gameObject, deck.ShowCardTesk);
        Close(deckPanel, "btn_Close", deckPanel, black, c => c.myClose);
        Btn<btn_return1>(canvas, "btn_return1", "返回标题", c => c.return1);

        Label(At(Node(Node(canvas, "Event-生命之泉"), "health_tips", typeof(Image)), 0, 0, 0), "Text", "生命值已回满");

        // The shop is built without Panel, so it has no scrolling list, only its three buy buttons
        // and a close button.
        var shop = At(Node(canvas, "Event-商店", typeof(Image)), 0, 500);
        Btn<Btn_buy1>(shop, "Btn-1", "0", c => c.buy1);
        Btn<Btn_buy2>(shop, "Btn-2", "0", c => c.buy2);
        Btn<Btn_buy3>(shop, "Btn-3", "0", c => c.buy3);
        Close(shop, "btn_Close", shop, black, c => c.myCloseShanDian);

        var chest = At(Node(canvas, "Event-宝箱", typeof(Image)), 0, 500);
        Btn<btn_box1>(chest, "btn-get", "拿取", c => c.GetOne);
        Btn<btn_box2>(chest, "btn-rethink", "再想想", c => c.rethink);

        // The delete script sits on the panel itself. Selected is a direct child of this panel.
        var burn = Panel(canvas, "Event-焚场", typeof(delete));
        Node(burn, "Selected");
        var burnTip = At(Node(burn, "tipBox", typeof(Image)), 0, 0, 0);
        Btn<Delete_Yes>(burnTip, "btn-yes", "焚毁", c => c.act1);
        Btn<Delete_No>(burnTip, "btn-no", "取消", c => c.delete_no);
        var leaveTip = At(Node(burn, "tipBox_1", typeof(Image)), 0, 0, 0);
        // Both tip boxes contain a child named btn-yes carrying Delete_Yes, but under different
        // parents, so their paths differ and their clicks run act1 and act2 respectively.
        Btn<Delete_Yes>(leaveTip, "btn-yes", "离开", c => c.act2);
        Btn<Delete_No>(leaveTip, "btn-no", "取消", c => c.delete_no);
        Close(burn, "btn_Close", burn, black, c => c.closeFengchan);

        var upgrade = Panel(canvas, "Event-升星池", typeof(upCards));
        // Here Selected goes under Scroll View, not directly under the panel as in the burn event.
        Node(upgrade.transform.Find("Scroll View").gameObject, "Selected");
        var upTip = At(Node(upgrade, "tipBox", typeof(Image)), 0, 0, 0);
        Btn<Delete_Yes>(upTip, "btn-yes", "升星", c => c.act3);
        Btn<Delete_No>(upTip, "btn-no", "取消", c => c.upCards_no);
        Label(At(Node(upgrade, "tips", typeof(Image)), 0, 0, 0), "Text");
        Close(upgrade, "btn_Close", upgrade, black, c => c.myCloseStar);

        // A root holding the map's view and controller; the controller is given the shared event
        // prefab.
        var main = new GameObject("Main", typeof(MainView), typeof(MainController));
        main.GetComponent<MainController>().eventPrefab = eventPrefab;
    }

    static void Fight()
    {
        var canvas = Canvas();
        Node(canvas, "cardPool");
        Node(canvas, "Selected");
        Label(canvas, "Text_Layer", "0");
        Label(canvas, "Text-魔力", "0");
        Label(canvas, "Text-shield", "0");
        At(Label(canvas, "Text-减血"), 84, -188);
        At(Label(canvas, "Text-怪物减血"), 84, 115);
        Bar(canvas, "playerHealth", "health");
        Bar(canvas, "bossHealth", "health");
        var boss = Node(canvas, "boss");
        Node(boss, "Fairy", typeof(Image));
        Label(boss, "Text");
        // The white overlay starts fully transparent, with alpha 0.
        Node(boss, "white", typeof(Image)).GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Label(Node(canvas, "怪物机制"), "Text-怪物机制");
        At(Node(canvas, "Light", typeof(Image)), 0, 0, 0);
        Node(canvas, "Shield", typeof(Image));
        At(Node(canvas, "yourTurn", typeof(Image)), 0, 0, 0);
        Label(At(Node(canvas, "Tip", typeof(Image)), 0, 0, 0), "Text", "无法打出这张卡牌");
        Label(At(Node(canvas, "Tip-C", typeof(Image)), 0, 0, 0), "Text", "请选择一张卡牌进行丢弃");
        var win = At(Node(canvas, "Tip-Win", typeof(Image)), 0, 0, 0);
        At(Node(win, "levelUP", typeof(Image)), 0, 0, 0);
        var exp = Bar(win, "经验条", "Exp-Bar");
        // The experience fill starts empty, unlike every other bar, whose fill is left at its
        // default.
        exp.transform.Find("Exp-Bar").GetComponent<Image>().fillAmount = 0;
        At(Node(canvas, "Tip-Failed", typeof(Image)), 0, 0, 0);
        // This fight overlay is parked at y 900, whereas the map's overlay sits at 500.
        var black = At(Node(canvas, "turnBlack", typeof(Image)), 0, 900);
        Node(canvas, "复制");
        Node(canvas, "捣蛋和诅咒");

        var dealer = new GameObject("FaPai");
        // The dealer object holds CreateCard and two separate AudioSources, one for each sound
        // field.
        var fight = dealer.AddComponent<CreateCard>();
        fight.cardPrefab = cardPrefab;
        fight.musicAtk = dealer.AddComponent<AudioSource>();
        fight.bossAtkMusic = dealer.AddComponent<AudioSource>();
        // The end-turn button has no script of its own; its click calls faPai on the dealer.
        OnClick(Btn(canvas, "Btn-Round", "结束回合"), fight.faPai);

        var deckPanel = Panel(canvas, "Event-卡牌库");
        var deck = Btn(canvas, "btn_卡牌库", "卡牌库", typeof(CardTesk_Fight)).GetComponent<CardTesk_Fight>();
        deck.tesk = (RectTransform)deckPanel.transform;
        deck.cardPrefab = cardPrefab;
        deck.black = (RectTransform)black.transform;
        OnClick(deck.gameObject, deck.ShowCardTesk);
        Close(deckPanel, "btn_Close", deckPanel, black, c => c.myClose1);
        Btn<btn_closeFight>(canvas, "btn_closeFight", "离开战斗", c => c.closeFight);

        // A transparent red sprite at the root, named getHurt.
        new GameObject("getHurt", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 0);
    }

    static void Ending()
    {
        var canvas = Canvas();
        Label(canvas, "Text");
        // Both end-screen buttons start at scale 0, and each carries its own btn_endgame instance.
        At(Btn<btn_endgame>(canvas, "btn-again", "再来一局", c => c.btn_again), -100, -100, 0);
        At(Btn<btn_endgame>(canvas, "btn-quit", "退出游戏", c => c.btn_quit), 100, -100, 0);
        new GameObject("End", typeof(End));
    }

    static void Prototype()
    {
        var canvas = Canvas();
        At(Label(canvas, "boss_atk"), -300, 200);
        At(Label(canvas, "boss_hp"), -300, 170);
        At(Label(canvas, "shield"), -300, 140);
        // The prototype's logic lives on the Battle root. The play and discard buttons carry their
        // own scripts, but their clicks go to Battle's Play and Discard.
        var battle = new GameObject("Battle").AddComponent<card_event>();
        OnClick(At(Btn(canvas, "btn_play", "出牌", typeof(btn_play)), 200, -150), battle.Play);
        var discard = At(Btn(canvas, "btn_discard", "弃牌", typeof(btn_discard)), 300, -150);
        // Discard starts disabled, so Host.Click skips its listener until something sets
        // interactable.
        discard.GetComponent<Button>().interactable = false;
        OnClick(discard, battle.Discard);
        At(Btn<switch1>(canvas, "btn_return", "返回", c => c.goto1), -300, -150);
    }
}
