/*
 * Runs one card battle against a single monster. Start loads the player's draw pool from
 * playerCards.csv, the run stats from MainModel.Data and the card catalogue from AllCards, then
 * sets up the monster from monsterCount and deals and lays out the first hand. During the player's
 * turn, each card played comes in through playerAttack, and IsNuoHuo and IsFuZ apply any pending
 * 怒火 or 复制 effect. faPai ends the turn: it refills energy, pays out 绝对防御, lets the monster attack
 * after 1.2 s and deals a new hand after 2.7 s. Update clamps both health values, redraws the UI
 * and detects the end of the fight; win saves the rewards through MainModel.Data and reloads scene
 * 3, or loads scene end after the final monster. All state lives in this component's fields plus
 * the static playerCards and isNuoHuo, and UI objects are looked up by their path under Canvas
 * each time they are used.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.IO;

/// <summary>
/// Public fields are set in the Inspector: cardPrefab is the template cloned for hand cards and
/// effect previews, and the two AudioSources play on player and monster attacks. Every other scene
/// object is found by its path under Canvas, so renaming or moving one of them makes that lookup
/// return null at run time.
/// </summary>
public class CreateCard : MonoBehaviour
{

    public GameObject cardPrefab;
    /// <summary>
    /// The full card catalogue, copied from AllCards in Start. IsFuZ searches it by name and star,
    /// and trickAnim and dangerAnim take entries 53 and 54 from it, so the order of the catalogue
    /// matters.
    /// </summary>
    public List<Card> cardList = new List<Card>();
    /// <summary>
    /// Every card dealt in this scene, in the order it was dealt. Entries are only appended, and
    /// each hand card object is named with its index in this list.
    /// </summary>
    public List<Card> myCards = new List<Card>();//自己的卡组
    /// <summary>
    /// Draw pool shared as a static list. Start clears it and fills it from playerCards.csv. Cards
    /// are drawn from it at random with replacement, so drawing never removes an entry, and trick,
    /// curse and copied cards are added to it during the fight.
    /// </summary>
    public static List<Card> playerCards = new List<Card>();
    
    /// <summary>
    /// Run stats read from MainModel.Data. energy is the energy refilled each turn and handCard is
    /// the number of cards dealt each turn; win can raise both before saving.
    /// </summary>
    private int coins;
    private int energy;
    private int handCard;
    
    /// <summary>
    /// Static flag set by the 怒火 card. The next IsNuoHuo call doubles that card's effect and clears
    /// the flag. Start does not reset it.
    /// </summary>
    public static int isNuoHuo=0;

    /// <summary>
    /// Player health and experience from MainModel.Data. Update clamps healthPoint to 0..healthMax
    /// every frame, so a heal above the maximum or a hit below zero is corrected on the next frame.
    /// </summary>
    private int healthMax;
    private int healthPoint;
    private int expMax;
    private int exp;
    /// <summary>
    /// Counts down through the run: 5 is the first and weakest monster and 1 is the final boss. It
    /// selects the monster in bossInit, its extra effect in bossAttack and the rewards in win, and
    /// it is saved one lower after each win.
    /// </summary>
    private int monsterCount;
    
    /// <summary>
    /// Set to 1 when the monster dies, so win runs only once while Update keeps seeing the
    /// monster's health at 0.
    /// </summary>
    private int isWin;
    /// <summary>
    /// Monster stats set by bossInit. bossAtk grows during the fight against monster 2.
    /// </summary>
    private int bossHealthPoint;
    private int bossHealthMax;
    private int bossAtk;
    

    public AudioSource musicAtk;
    public AudioSource bossAtkMusic;

    /// <summary>
    /// Shield points that absorb monster damage before health does. They carry over between turns,
    /// and only bossAttack lowers them.
    /// </summary>
    private int myshield;
    /// <summary>
    /// Energy left this turn. The card branches in playerAttack subtract their cost from it, and
    /// faPai refills it to energy.
    /// </summary>
    private int myEnergy;
    /// <summary>
    /// 1 while a 仓促治疗 discard is pending. The next playerAttack call then discards a card instead
    /// of playing one.
    /// </summary>
    private int isC;
    /// <summary>
    /// 绝对防御 state: isFYue marks it as pending, numFY1 holds the monster's health at the moment the
    /// card was played and numFY2 holds the star multiplier. faPai uses all three once.
    /// </summary>
    private int isFYue;
    private int numFY1;
    private int numFY2;
    /// <summary>
    /// Number of cards removed by the last 死守. It is multiplied by the card's star to give shield.
    /// </summary>
    private int numsishou;
    
    /// <summary>
    /// 复制 state: isFuZ marks it as pending, and numFuZ (the star, 1 to 3) is the number of copies
    /// IsFuZ adds.
    /// </summary>
    private int isFuZ;
    private int numFuZ;

    /// <summary>
    /// The order of these calls matters. playerCards is static and keeps its contents across scene
    /// loads, so it is cleared before the CSV is read again. GetData must run before bossInit,
    /// which reads monsterCount, and before createCards, which reads handCard. myEnergy takes
    /// energy only after GetData has set it, and cardList must be filled before any effect indexes
    /// it.
    /// </summary>
    private void Start()
    {
        playerCards.Clear();
        
        GetPlayerCards();
        GetData();
        cardList.AddRange(SingletonMono<AllCards>.Instance.cardList);
        bossInit();
        myEnergy = energy;
        createCards();
        CreatePaiXu();
    }

    // Update is called once per frame
    private void Update()
    {
        // Card selection. A left click over UI takes the top raycast hit, and only a card that is
        // still in cardPool and not yet in Selected is moved to Selected, where the discard branch
        // of playerAttack can destroy it.
        if (EventSystem.current.IsPointerOverGameObject())
        {
            if (Input.GetMouseButtonDown(0))
            {
                PointerEventData eventData = new PointerEventData(EventSystem.current);
                eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                List<RaycastResult> results = new List<RaycastResult>();
                EventSystem.current.RaycastAll(eventData, results);
                // A hit on a card is a child two levels below the card root, so parent.parent is
                // the card root. Its name is the card's index in myCards, as set by createCards
                // and ChouCards. A hit with no card of that name in cardPool is not a hand card.
                string name = results[0].gameObject.transform.parent?.parent?.name;
                if (name!=null&&name!="对话"&&name!="Canvas")
                {
                    if (GameObject.Find("Canvas/Selected/" + name) == null && GameObject.Find("Canvas/cardPool/" + name) != null)
                    {
                        // Counts the cards: the pool's transforms minus the pool itself, divided
                        // by 8, which treats each card as eight transforms. Three cards with 24
                        // descendant transforms give (25 - 1) / 8 = 3.
                        int num = (GameObject.Find("Canvas/cardPool").GetComponentsInChildren<Transform>().Length - 1) / 8;
                        // Finds the clicked card's position among its siblings by name and writes
                        // it to Text_Layer before the card leaves the pool.
                        for (int i = 0; i < num; i++)
                        {
                            if (GameObject.Find("Canvas/cardPool").transform.GetChild(i).name == GameObject.Find("Canvas/cardPool/" + name).name)
                            {
                                GameObject.Find("Canvas/Text_Layer").GetComponent<Text>().text = i.ToString();
                            }
                        }
                        // Reparenting takes the card out of cardPool, so later layout passes and
                        // card counts leave it out.
                        GameObject.Find("Canvas/cardPool/" + name).transform.SetParent(GameObject.Find("Canvas/Selected").transform);
                    }
                }
            }
        }
        
        // Clamping runs before the UI update and the end checks, so neither health value is shown
        // or tested out of range.
        if (healthPoint>healthMax)
        {
            healthPoint = healthMax;
        }
        if (healthPoint<0)
        {
            healthPoint = 0;
        }
        if (bossHealthPoint > bossHealthMax)
        {
            bossHealthPoint = bossHealthMax;
        }
        if (bossHealthPoint < 0)
        {
            bossHealthPoint = 0;
        }
        GameObject.Find("Canvas/Text-魔力").GetComponent<Text>().text = myEnergy.ToString();
        GameObject.Find("Canvas/playerHealth/Text").GetComponent<Text>().text = healthPoint.ToString()+"/"+healthMax.ToString();
        // Bars fill as a fraction of the maximum; for example, 45 of 60 health gives 0.75.
        GameObject.Find("Canvas/playerHealth/health").GetComponent<Image>().fillAmount = (float)healthPoint / healthMax;
        GameObject.Find("Canvas/bossHealth/Text").GetComponent<Text>().text =bossHealthPoint+"/"+bossHealthMax;
        GameObject.Find("Canvas/bossHealth/health").GetComponent<Image>().fillAmount = (float)bossHealthPoint / bossHealthMax;
        GameObject.Find("Canvas/Text-shield").GetComponent<Text>().text = myshield.ToString();
        // The experience bar eases toward exp/expMax, closing 3 × deltaTime of the remaining gap
        // each frame. This shows the gain win adds to exp, because the level-up reset to 0 applies
        // only to the copy saved in SaveDataCsv.
        GameObject.Find("Canvas/Tip-Win/经验条/Exp-Bar").GetComponent<Image>().fillAmount = Mathf.Lerp(GameObject.Find("Canvas/Tip-Win/经验条/Exp-Bar").GetComponent<Image>().fillAmount, (float)exp / expMax, 3 * Time.deltaTime);
        GameObject.Find("Canvas/Tip-Win/经验条/Text").GetComponent<Text>().text = exp + "/" + expMax;
        
        
        // isWin makes this fire once. The first frame with the monster at 0 darkens the screen
        // through turnBlack and calls win.
        if (bossHealthPoint<=0&&isWin==0)
        {
            GameObject.Find("Canvas/turnBlack").GetComponent<RectTransform>().localPosition=new Vector3(0,0,0);
            isWin = 1;
            win();
        }
        // Defeat: darkens the screen, shows Tip-Failed and schedules a load of scene 3 after 1.4
        // s.
        if (healthPoint<=0)
        {
            GameObject.Find("Canvas/turnBlack").GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
            GameObject.Find("Canvas/Tip-Failed").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            
            Invoke("Goto3", 1.4f);
        }
    }
    /// <summary>
    /// Copies the run stats from MainModel.Data into fields. Changes made during the fight stay in
    /// these fields, and only SaveDataCsv, called from win, writes them back.
    /// </summary>
    public void GetData()
    {
        coins = MainModel.Data.Coins;
        energy = MainModel.Data.Energy;
        handCard = MainModel.Data.HandCard;
        healthPoint = MainModel.Data.HealthPoint;
        healthMax = MainModel.Data.HealthMax;
        exp = MainModel.Data.Exp;
        expMax = MainModel.Data.ExpMax;
        monsterCount = MainModel.Data.MonsterCount;
        
    }
    /// <summary>
    /// Rewards for the monster just beaten. Every path shows Tip-Win and loads the next scene 2.4 s
    /// later.
    /// </summary>
    public void win()
    {
        // Final boss: adding expMax fills the experience bar. No save is made, and scene end is
        // loaded.
        if (monsterCount==1)
        {
            exp += expMax;
            GameObject.Find("Canvas/Tip-Win").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            Invoke("GotoEnd", 2.4f);
            return;
        }
        
        // Other monsters give 20 coins plus experience: 5 gives 2, 4 gives 2, 3 gives 3 and 2
        // gives 3. Monsters 4 and 2 also give +1 energy and +1 hand size and show the levelUP
        // badge. SaveDataCsv reads that badge, so it must be set before the save.
        coins += 20;
        if (monsterCount == 5)
        {
            exp += 2;
        }
        else if (monsterCount==4)
        {
            exp += 2;
            energy += 1;
            handCard += 1;
            GameObject.Find("Canvas/Tip-Win/levelUP").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
        else if (monsterCount==3)
        {
            exp += 3;
        }
        else if (monsterCount == 2)
        {
            exp += 3;
            energy += 1;
            handCard += 1;
            GameObject.Find("Canvas/Tip-Win/levelUP").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
        string CSVPath = Application.dataPath + "/data.csv";
        SaveDataCsv(CSVPath);
        GameObject.Find("Canvas/Tip-Win").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        Invoke("Goto3", 2.4f);
    }
    /// <summary>
    /// A visible levelUP badge counts as a level up: +30 maximum health, a full heal, saved exp
    /// reset to 0 and saved expMax raised by 2. For example, at monsterCount 4 with healthMax 60
    /// and expMax 5, the saved values are healthMax 90, healthPoint 90, exp 0, expMax 7 and
    /// monsterCount 3.
    /// </summary>
    public void SaveDataCsv(string CSVPath)
    {
        int Copyexp = exp;
        int CopyexpMax = expMax;
        if (GameObject.Find("Canvas/Tip-Win/levelUP").GetComponent<RectTransform>().localScale == new Vector3(1, 1, 1))
        {
            healthMax += 30;
            healthPoint = healthMax;
            Copyexp = 0;
            CopyexpMax += 2;
        }
        // Saving one lower moves the run on to the next monster.
        int CopymonsterCount = monsterCount - 1;

        // The values are passed as a positional array: coins, energy, handCard, healthPoint,
        // healthMax, exp, expMax, monsterCount.
        MainModel.Data.SaveFightedData(new int[] { coins, energy, handCard, healthPoint, healthMax, Copyexp, CopyexpMax, CopymonsterCount});
    }

    /// <summary>
    /// Like GotoEnd, usingTipc, showText and the other methods passed to Invoke as strings, this
    /// method is found by its name. Renaming it stops the delayed call.
    /// </summary>
    public void Goto3()
    {
        SceneManager.LoadScene("3");
    }
    public void GotoEnd()
    {
        SceneManager.LoadScene("end");
    }
    /// <summary>
    /// Restores the Tip-C prompt text. playerAttack invokes it 1 s after a discard, once the prompt
    /// has shrunk.
    /// </summary>
    public void usingTipc()
    {
        GameObject.Find("Canvas/Tip-C/Text").GetComponent<Text>().text = "请选择一张卡牌进行丢弃";
    }
    
    /// <summary>
    /// Sets the monster from monsterCount: 5 gives 10 health and attack 2, 4 gives 20 and 4, 3
    /// gives 30 and 6, 2 gives 50 and 6, and 1 gives 70 and 6, together with its sprite, name and
    /// mechanic text. A count outside 1 to 5 sets none of the boss fields, so they stay at zero.
    /// </summary>
    public void bossInit()
    {
        if (monsterCount == 5)
        {
            bossHealthPoint = 10;
            bossHealthMax = 10;
            bossAtk = 2;
            GameObject.Find("Canvas/boss/Fairy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/小精灵1");
            GameObject.Find("Canvas/boss/Text").GetComponent<Text>().text = "木精灵  Lv.1";
            GameObject.Find("Canvas/怪物机制/Text-怪物机制").GetComponent<Text>().text = "普通攻击";
            return;
        }
        else if (monsterCount == 4)
        { 
            bossHealthPoint = 20;
            bossHealthMax = 20;
            bossAtk = 4;
            GameObject.Find("Canvas/boss/Fairy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/小精灵2");
            GameObject.Find("Canvas/boss/Text").GetComponent<Text>().text = "火精灵  Lv.2";
            GameObject.Find("Canvas/怪物机制/Text-怪物机制").GetComponent<Text>().text = "攻击后将一张捣蛋牌洗入你的牌组";
            return;
        }
        else if (monsterCount == 3)
        {
            bossHealthPoint = 30;
            bossHealthMax = 30;
            bossAtk = 6;
            GameObject.Find("Canvas/boss/Fairy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/小精灵3");
            GameObject.Find("Canvas/boss/Text").GetComponent<Text>().text = "土精灵  Lv.3";
            GameObject.Find("Canvas/怪物机制/Text-怪物机制").GetComponent<Text>().text = "攻击后回复4点生命值";
            return;
        }
        else if (monsterCount == 2)
        {
            bossHealthPoint = 50;
            bossHealthMax = 50;
            bossAtk = 6;
            GameObject.Find("Canvas/boss/Fairy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/小精灵4");
            GameObject.Find("Canvas/boss/Text").GetComponent<Text>().text = "水精灵  Lv.4";
            GameObject.Find("Canvas/怪物机制/Text-怪物机制").GetComponent<Text>().text = "攻击值每回合加2";
            return;
        }else if (monsterCount == 1)
        {
            bossHealthPoint = 70;
            bossHealthMax = 70;
            bossAtk = 6;
            GameObject.Find("Canvas/boss/Fairy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/小精灵5");
            GameObject.Find("Canvas/boss/Text").GetComponent<Text>().text = "BOSS.精灵众  Lv.5";
            GameObject.Find("Canvas/怪物机制/Text-怪物机制").GetComponent<Text>().text = "攻击后将一张诅咒牌洗入你的牌组";
        }
        
    }
    /// <summary>
    /// The monster's turn, invoked 1.2 s after faPai. Shield absorbs damage first. With shield 3
    /// and attack 6, health drops by 3 and shield becomes 0; with shield 8, shield drops to 2 and
    /// health is untouched.
    /// </summary>
    public void bossAttack()
    {
        bossAnim();
        bossAtkMusic.Play();
        if (myshield == 0)
        {
            healthPoint -= bossAtk;
            GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "-" + bossAtk;
            // The damage popup and the hurt flash start 0.2 s later, after the light burst has
            // begun.
            Invoke("showText", 0.2f);
            Invoke("getHurtAnim", 0.2f);

        }
        else
        {
            if (myshield >= bossAtk)
            {
                myshield -= bossAtk;
                shieldAnim();
            }
            else if (myshield < bossAtk)
            {
                healthPoint -= bossAtk - myshield;
                GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "-" + (bossAtk - myshield).ToString();
                Invoke("showText", 0.2f);
                Invoke("getHurtAnim", 0.2f);
                myshield = 0;
                shieldAnim();
            }

        }
        // Mechanics for each monster: 4 adds a trick card to the draw pool, 3 heals 4 (capped by
        // Update), 2 raises its attack by 2 after each hit (6, 8, 10 and so on) and 1 adds a curse
        // card.
        if (monsterCount == 4)
        {
            trickAnim();
            return;
        }
         if (monsterCount==3)
        {
            bossHealthPoint += 4;
            GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "+4";
            showText1();
            return;
        }
         if (monsterCount == 2)
        {
            bossAtk += 2;
            return;
        }
         if (monsterCount==1)
        {
            dangerAnim();
        }
    }
    /// <summary>
    /// Light burst: scales Canvas/Light up to 2 over 0.2 s, then a zero-length tween snaps it back
    /// to 0.
    /// </summary>
    public void bossAnim()
    {
        Sequence seq = DOTween.Sequence();
        Tweener t1 = GameObject.Find("Canvas/Light").transform.DOScale(new Vector3(2,2,1), 0.2f);
        Tweener t2 = GameObject.Find("Canvas/Light").transform.DOScale(new Vector3(0, 0, 1), 0f);
        seq.Append(t1);
        seq.Append(t2);
    }
    /// <summary>
    /// Fades the getHurt sprite to 0.7 alpha and back to 0, taking 0.4 s for each step. It is found
    /// by name alone, not by a Canvas path, because it is a SpriteRenderer rather than a UI
    /// element.
    /// </summary>
    public void getHurtAnim()
    {
        Sequence seq = DOTween.Sequence();
        Tweener t1 = GameObject.Find("getHurt").GetComponent<SpriteRenderer>().DOFade(0.7f, 0.4f);
        Tweener t2 = GameObject.Find("getHurt").GetComponent<SpriteRenderer>().DOFade(0f, 0.4f);
       
        seq.Append(t1);
        seq.Append(t2);
    }
    /// <summary>
    /// Player popup: floats Text-减血 from its resting y of -188 up to -170 over 0.6 s. unseeText
    /// then clears it and puts it back, so the next popup starts from the same spot.
    /// </summary>
    public void showText()
    {
        GameObject.Find("Canvas/Text-减血").transform.DOLocalMove(new Vector3(84, -170, 0), 0.6f);
        Invoke("unseeText", 0.6f);
    }
    public void unseeText()
    {
        GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "";
        GameObject.Find("Canvas/Text-减血").transform.localPosition = new Vector3(84, -188, 0);
    }
    /// <summary>
    /// Shield pulse: scales up to 1.2 and back to 1, taking 0.1 s for each step.
    /// </summary>
    public void shieldAnim()
    {
        Sequence seq = DOTween.Sequence();
        Tweener t1 = GameObject.Find("Canvas/Shield").transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.1f);
        Tweener t2 = GameObject.Find("Canvas/Shield").transform.DOScale(new Vector3(1, 1, 1), 0.1f);
        seq.Append(t1);
        seq.Append(t2);
    }
    /// <summary>
    /// Monster popup: works like showText but for Text-怪物减血, moving from y 115 up to 133.
    /// </summary>
    public void showText1()
    {
        GameObject.Find("Canvas/Text-怪物减血").transform.DOLocalMove(new Vector3(84, 133, 0), 0.6f);
        Invoke("unseeText1", 0.6f);
    }
    public void unseeText1()
    {
        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "";
        GameObject.Find("Canvas/Text-怪物减血").transform.localPosition = new Vector3(84, 115,0);
    }
    
    /// <summary>
    /// Ends the player's turn. The end-turn button stays disabled until CreatePaiXu runs 2.7 s
    /// later, so it cannot be pressed again while the monster attacks.
    /// </summary>
    public void faPai()
    {
        myEnergy = energy;
        GameObject.Find("Canvas/Btn-Round").GetComponent<Button>().interactable = false;
        
        // 绝对防御 pays out here, before the monster attacks: one shield for every 5 health the
        // monster has lost since the card was played, times its star. If it was played at 40 and
        // the monster is now at 27, star 2 gives (40 - 27) / 5 * 2 = 2 * 2 = 4 shield.
        if(isFYue == 1)
        {
            shieldAnim();
            myshield += (numFY1 - bossHealthPoint) / 5 * numFY2;
            isFYue = 0;
        }
        // The monster attacks at 1.2 s. At 2.7 s a new hand is dealt and laid out alongside any
        // cards still in cardPool.
        Invoke("bossAttack", 1.2f);
        Invoke("createCards", 2.7f);
        Invoke("CreatePaiXu", 2.7f);
    }
    /// <summary>
    /// Applies one played card, chosen by its name and star (1 to 3). Damage goes straight to
    /// bossHealthPoint, and Update clamps it and detects the win. The damage cards 普通攻击, 殉道之剑, 处决,
    /// 回光, 吸血 and 穿刺攻击 cost no energy; 格挡, 死守, 绝对防御, 祝福, 奇迹 and 仓促治疗 cost 1; all the others cost 2.
    /// </summary>
    public void playerAttack(string strName, int star)
    {
        if (isC == 0)
        {
            musicAtk.Play();
            if (strName == "普通攻击")
            {

                if (star == 1)
                    {
                        bossHealthPoint -= 1;
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-1";
                    }
                else if (star == 2)
                {
                        bossHealthPoint -= 3;
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-3";
                    }
                else if (star == 3)
                {
                        bossHealthPoint -= 5;
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-5";
                    }
                playerAtkAnim();
                showText1();
            }
            else if (strName == "殉道之剑")
            {
                if (star == 1)
                    {
                        // 殉道之剑 also hurts the player, and both popups are shown.
                        healthPoint -= 1;
                        bossHealthPoint -= 3;
                        GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "-1";
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-3";
                    }

                else if (star == 2)
                    {
                        healthPoint -= 2;
                        bossHealthPoint -= 5;
                        GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "-2";
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-5";
                    }
                else if (star == 3)
                    {
                        healthPoint -= 3;
                        bossHealthPoint -= 7;
                        GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "-3";
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-7";
                    }
                playerAtkAnim();
                showText1();
                showText();
            }
            else if (strName == "处决")
            {
                if (star == 1)
                {
                    // 处决 deals its large damage only when the monster is at or below 10%, 20% or
                    // 30% of its maximum for stars 1 to 3. With 5 of 50 health, 5/50 = 0.1 passes
                    // star 1's test and deals 5; at 6 of 50 it deals 1.
                    if (((float)bossHealthPoint / bossHealthMax) <= 0.1)
                    {
                        bossHealthPoint -= 5;
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-5";
                    }
                    else
                    {
                        bossHealthPoint -= 1;
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-1";
                    }

                }
                else if (star == 2)
                {
                    if (((float)bossHealthPoint / bossHealthMax) <= 0.2)
                    {
                        bossHealthPoint -= 10;
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-10";
                    }
                    else
                    {
                        bossHealthPoint -= 2;
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-2";
                    }

                }
                else if (star == 3)
                {
                    if (((float)bossHealthPoint / bossHealthMax) <= 0.3)
                    {
                        bossHealthPoint -= 15;
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-15";
                    }
                    else
                    {
                        bossHealthPoint -= 3;
                        GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-3";
                    }

                }
                playerAtkAnim();
                showText1();
            }
            else if (strName == "回光")
            {
                // 回光 damage grows with missing health, using integer division. With healthMax 60
                // and health 25, 35 is missing, so star 1 deals 1 + 3 = 4, star 2 deals 1 + 7 = 8
                // and star 3 deals 1 + 11 = 12.
                int lostHealth = healthMax - healthPoint; 
                if (star == 1)
                {
                    bossHealthPoint -= 1 + lostHealth / 10;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (1 + lostHealth / 10).ToString();
                }
                else if (star == 2)
                {
                    bossHealthPoint -= 1 + lostHealth / 5;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (1 + lostHealth / 5).ToString();
                }
                else if (star == 3)
                {
                    bossHealthPoint -= 1 + lostHealth / 3;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (1 + lostHealth / 3).ToString();
                }
                playerAtkAnim();
                showText1();
            }
            else if (strName == "吸血")
            {
                if (star == 1)
                {
                    // 吸血 heals the player by the star value. The heal can go over the maximum
                    // until Update caps it.
                    bossHealthPoint -= 3;
                    healthPoint += 1;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+1";
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-3";
                }
                else if (star == 2)
                {
                    bossHealthPoint -= 5;
                    healthPoint += 2;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+2";
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-5";
                }
                else if (star == 3)
                {
                    bossHealthPoint -= 7;
                    healthPoint += 3;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+3";
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-7";
                }
                playerAtkAnim();
                showText1();
                showText();
            }
            else if (strName == "穿刺攻击")
            {
                // 穿刺攻击 adds part of the current shield (a third, a half or all of it) without
                // spending any. With shield 7, star 1 deals 2 + 2 = 4, star 2 deals 2 + 3 = 5 and
                // star 3 deals 2 + 7 = 9.
                if (star == 1)
                {
                    bossHealthPoint -= 2 + myshield / 3;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (2 + myshield / 3);
                }
                else if (star == 2)
                {
                    bossHealthPoint -= 2 + myshield / 2;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (2 + myshield / 2);
                }
                else if (star == 3)
                {
                    bossHealthPoint -= 2 + myshield / 1;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (2 + myshield / 1);
                }
                playerAtkAnim();
                showText1();
            }
            else if (strName == "格挡")
            {
                shieldAnim();
                if (star == 1)
                {
                    myshield += 1;
                }
                else if (star == 2)
                {
                    myshield += 2;
                }
                else if (star == 3)
                {
                    myshield += 3;
                }
                myEnergy -= 1;
            }
            else if (strName == "死守")
            {

                // SiShou first removes every card in cardPool and records how many there were, so
                // the shield gained is that count times the star; three cards at star 2 give 6.
                SiShou();
                if (star == 1)
                {
                    myshield += numsishou;
                }
                else if (star == 2)
                {
                    myshield += numsishou * 2;
                }
                else if (star == 3)
                {
                    myshield += numsishou * 3;
                }
                shieldAnim();
                myEnergy -= 1;
            }
            else if (strName == "绝对防御")
            {
                // Only records the monster's health and the multiplier; faPai grants the shield.
                // Playing a second 绝对防御 in the same turn overwrites both values.
                numFY1 = bossHealthPoint;
                isFYue = 1;
                if (star == 1)
                {
                    numFY2 = 1;
                }
                else if (star == 2)
                {
                    numFY2 = 2;
                }
                else if (star == 3)
                {
                    numFY2 = 3;
                }
                myEnergy -= 1;

            }
            else if (strName == "祝福")
            {
                if (star == 1)
                {
                    healthPoint += 3;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+3";
                }
                else if (star == 2)
                {

                    healthPoint += 5;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+5";
                }
                else if (star == 3)
                {

                    healthPoint += 7;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+7";
                }
                showText();
                myEnergy -= 1;
            }
            else if (strName == "奇迹")
            {
                if (star == 1)
                {
                    healthPoint += 9;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+9";

                }

                else if (star == 2)
                {
                    healthPoint += 12;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+12";

                }
                else if (star == 3)
                {
                    healthPoint += 15;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+15";

                }
                showText();
                myEnergy -= 1;
            }
            else if (strName == "仓促治疗")
            {
                if (star == 1)
                {
                    healthPoint += 5;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+5";

                }

                else if (star == 2)
                {
                    healthPoint += 9;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+9";

                }
                else if (star == 3)
                {
                    healthPoint += 12;
                    GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+12";

                }
                showText();
                // 仓促治疗 opens discard mode: Tip-C is shown, and isC makes the next playerAttack
                // call destroy the card the player clicked into Selected.
                GameObject.Find("Canvas/Tip-C").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                isC = 1;
                myEnergy -= 1;
            }
            else if (strName == "复制")
            {
                // 复制 only arms IsFuZ with a copy count equal to the star; the copies are made the
                // next time IsFuZ runs.
                if (star == 1)
                {
                    numFuZ = 1;
                }
                else if (star == 2)
                {
                    numFuZ = 2;
                }
                else if (star == 3)
                {
                    numFuZ = 3;
                }
               
                isFuZ = 1;
                myEnergy -= 2;
            }
            else if (strName == "怒火")
            {
                // 怒火 only sets the static flag; the doubling happens in nuoHuoAttack.
                isNuoHuo = 1;
                myEnergy -= 2;
            }
            else if (strName == "抽卡")
            {
                // 抽卡 deals as many extra cards as its star and tweens the whole pool into its new
                // layout over 2 s.
                if (star == 1)
                {
                    ChouCards(1);
                    choukaPaiXu();
                }
                else if (star == 2)
                {
                    ChouCards(2);
                    choukaPaiXu();
                }
                else if (star == 3)
                {
                    ChouCards(3);
                    choukaPaiXu();
                }
                myEnergy -= 2;
            }
            else if (strName == "法杖")
            {

                // 法杖 scales with current health and truncates toward zero: health 47 gives 4, 9
                // and 14 for stars 1 to 3, since 0.3 × 47 = 14.1.
                if (star == 1)
                {
                    bossHealthPoint -= (int)(0.1 * healthPoint);
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (int)(0.1 * healthPoint);
                }
                else if (star == 2)
                {
                    bossHealthPoint -= (int)(0.2 * healthPoint);
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (int)(0.2 * healthPoint);
                }
                else if (star == 3)
                {
                    bossHealthPoint -= (int)(0.3 * healthPoint);
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (int)(0.3 * healthPoint);
                }
                playerAtkAnim();
                showText1();
                myEnergy -= 2;
            }
            else if (strName == "恶作剧")
            {

                if (star == 1)
                {
                    bossHealthPoint -= 7;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-7";
                }
                else if (star == 2)
                {
                    bossHealthPoint -= 10;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-10";
                }
                else if (star == 3)
                {
                    bossHealthPoint -= 12;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-12";
                }
                playerAtkAnim();
                showText1();
                // trickAnim also adds a trick card to the player's own draw pool.
                trickAnim();
                myEnergy -= 2;
            }
            else if (strName == "致命武器")
            {
                if (star == 1)
                {
                    bossHealthPoint -= 9;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-9";
                }
                else if (star == 2)
                {
                    bossHealthPoint -= 12;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-12";
                }
                else if (star == 3)
                {
                    bossHealthPoint -= 15;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-15";
                }
                playerAtkAnim();
                showText1();
                // dangerAnim also adds a curse card to the player's own draw pool.
                dangerAnim();
                myEnergy -= 2;
            }
            else if (strName == "运气")
            {
                // Random.Range with int arguments excludes the upper bound, so the damage is 1 to
                // 29.
                int num = UnityEngine.Random.Range(1, 30);
                bossHealthPoint -= num;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + num;
                playerAtkAnim();
                showText1();
                myEnergy -= 2;
            }
            else if(strName == "捣蛋牌")
            {
                // 捣蛋牌 does nothing beyond its energy cost.
                myEnergy -= 2;
            }
            else if (strName == "诅咒牌")
            {
                // 诅咒牌 costs 2 energy and deals 2 damage to the player.
                healthPoint -= 2;
                GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "-2";
                getHurtAnim();
                showText();
                myEnergy -= 2;
            }
        }
        else if (isC == 1)
        {
            // Discard mode destroys the first card under Selected and leaves the mode. It then
            // hides Tip-C by shrinking its width to 0 over 1 s, and usingTipc resets its text 1 s
            // later. No card effect or sound runs on this call.
            Destroy(GameObject.Find("Canvas/Selected").transform.GetChild(0).gameObject);
            isC = 0;
            GameObject.Find("Canvas/Tip-C/Text").GetComponent<Text>().text = "完成丢弃";
            GameObject.Find("Canvas/Tip-C").transform.DOScale(new Vector3(0, 1, 1), 1f);
            Invoke("usingTipc", 1f);
        }    
    }
    /// <summary>
    /// Counts the cards in cardPool with the same eight-transforms-per-card rule as Update,
    /// destroys them all and stores the count in numsishou. The destroyed cards leave the hand but
    /// stay in playerCards, so they can be drawn again.
    /// </summary>
    public void SiShou()
    {  
        int num = (GameObject.Find("Canvas/cardPool").GetComponentsInChildren<Transform>().Length - 1) / 8;
        for(int i = num - 1; i >= 0; i--)
        {
            Destroy(GameObject.Find("Canvas/cardPool").transform.GetChild(i).gameObject);
        }
        numsishou = num;
    }
    /// <summary>
    /// Runs the doubled effect for this card only while 怒火 is armed, then disarms it, so the next
    /// card passed in after 怒火 is the only one doubled.
    /// </summary>
    public void IsNuoHuo(string strName, int star)
    {
        if (isNuoHuo == 1)
        {
            nuoHuoAttack(strName, star);
            isNuoHuo=0;
        }
    }
    /// <summary>
    /// Doubled versions of the damage cards: each damage value is twice the one in playerAttack,
    /// but the self-damage of 殉道之剑 and the heal of 吸血 are not doubled. A name with no branch here,
    /// such as a shield or heal card, only plays the sound. 法杖, 恶作剧, 致命武器 and 运气 charge 2 energy
    /// here as well.
    /// </summary>
    public void nuoHuoAttack(string strName, int star)
    {
        musicAtk.Play();
        if (strName == "普通攻击")
        {

            if (star == 1)
            {
                bossHealthPoint -= 2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-2";
            }
            else if (star == 2)
            {
                bossHealthPoint -= 6;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-6";
            }
            else if (star == 3)
            {
                bossHealthPoint -= 10;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-10";
            }
            playerAtkAnim();
            showText1();
        }
        else if (strName == "殉道之剑")
        {
            if (star == 1)
            {
                healthPoint -= 1;
                bossHealthPoint -= 6;
                GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "-1";
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-6";
            }

            else if (star == 2)
            {
                healthPoint -= 2;
                bossHealthPoint -= 10;
                GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "-2";
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-10";
            }
            else if (star == 3)
            {
                healthPoint -= 3;
                bossHealthPoint -= 14;
                GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "-3";
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-14";
            }
            playerAtkAnim();
            showText();
            showText1();
        }
        else if (strName == "处决")
        {
            if (star == 1)
            {
                // Same thresholds as 处决 in playerAttack, with both damage values doubled: 10 or 2,
                // 20 or 4, 30 or 6.
                if (((float)bossHealthPoint / bossHealthMax) <= 0.1)
                {
                    bossHealthPoint -= 10;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-10";
                }
                else
                {
                    bossHealthPoint -= 2;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-2";
                }

            }
            else if (star == 2)
            {
                if (((float)bossHealthPoint / bossHealthMax) <= 0.2)
                {
                    bossHealthPoint -= 20;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-20";
                }
                else
                {
                    bossHealthPoint -= 4;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-4";
                }

            }
            else if (star == 3)
            {
                if (((float)bossHealthPoint / bossHealthMax) <= 0.3)
                {
                    bossHealthPoint -= 30;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-30";
                }
                else
                {
                    bossHealthPoint -= 6;
                    GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-6";
                }

            }
            playerAtkAnim();
            showText1();
        }
        else if (strName == "回光")
        {
            // Same formula as 回光 in playerAttack, then doubled: 35 missing health at star 2 gives
            // (1 + 7) × 2 = 16.
            int lostHealth = healthMax - healthPoint;
            if (star == 1)
            {
                bossHealthPoint -= ( 1 + lostHealth / 10)*2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + ((1 + lostHealth / 10) * 2);
            }
            else if (star == 2)
            {
                bossHealthPoint -= (1 + lostHealth / 5)*2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + ((1 + lostHealth / 5) * 2);
            }
            else if (star == 3)
            {
                bossHealthPoint -= (1 + lostHealth / 3)*2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + ((1 + lostHealth / 3) * 2);
            }
            playerAtkAnim();
            showText1();
        }
        else if (strName == "吸血")
        {
            if (star == 1)
            {
                bossHealthPoint -= 6;
                healthPoint += 1;
                GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+1";
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-6";
            }
            else if (star == 2)
            {
                bossHealthPoint -= 10;
                healthPoint += 2;
                GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+2";
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-10";
            }
            else if (star == 3)
            {
                bossHealthPoint -= 14;
                healthPoint += 3;
                GameObject.Find("Canvas/Text-减血").GetComponent<Text>().text = "+3";
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-14";
            }
            playerAtkAnim();
            showText();
            showText1();
        }
        else if (strName == "穿刺攻击")
        {
            if (star == 1)
            {
                bossHealthPoint -= (2 + myshield / 3) * 2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + ((2 + myshield / 3) * 2);
            }
            else if (star == 2)
            {
                bossHealthPoint -= (2 + myshield / 2) * 2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + ((2 + myshield / 2) * 2);
            }
            else if (star == 3)
            {
                bossHealthPoint -= (2 + myshield / 1) * 2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + ((2 + myshield / 1) * 2);
            }
            playerAtkAnim();
            showText1();
        }
        
        else if (strName == "法杖")
        {

            if (star == 1)
            {
                // Truncation happens before doubling: health 47 at star 1 gives (int)4.7 = 4, then
                // 8.
                bossHealthPoint -= (int)(0.1 * healthPoint) * 2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (int)(0.1 * healthPoint) * 2;
            }
            else if (star == 2)
            {
                bossHealthPoint -= (int)(0.2 * healthPoint) * 2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (int)(0.2 * healthPoint) * 2;
            }
            else if (star == 3)
            {
                bossHealthPoint -= (int)(0.3 * healthPoint) * 2;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + (int)(0.3 * healthPoint) * 2;
            }
            playerAtkAnim();
            showText1();
            myEnergy -= 2;
        }
        else if (strName == "恶作剧")
        {

            if (star == 1)
            {
                bossHealthPoint -= 14;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-14";
            }
            else if (star == 2)
            {
                bossHealthPoint -= 20;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-20";
            }
            else if (star == 3)
            {
                bossHealthPoint -= 24;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-24";
            }
            playerAtkAnim();
            showText1();
            trickAnim();
            myEnergy -= 2;
        }
        else if (strName == "致命武器")
        {
            if (star == 1)
            {
                bossHealthPoint -= 18;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-18";
            }
            else if (star == 2)
            {
                bossHealthPoint -= 24;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-24";
            }
            else if (star == 3)
            {
                bossHealthPoint -= 30;
                GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-30";
            }
            playerAtkAnim();
            showText1();
            dangerAnim();
            myEnergy -= 2;
        }
        else if (strName == "运气")
        {
            // One roll of 1 to 29 is doubled, so the damage is always even, from 2 to 58.
            int num = UnityEngine.Random.Range(1, 30);
            bossHealthPoint -= num * 2;
            GameObject.Find("Canvas/Text-怪物减血").GetComponent<Text>().text = "-" + num * 2;
            playerAtkAnim();
            showText1();
            myEnergy -= 2;
        }
    }
    public void dangerAnim()
    {
        // Adds catalogue entry 54 to the draw pool. The preview card is filled from fixed text,
        // not from that entry, then flies from the centre of 捣蛋和诅咒 to (200, -177), where new hand
        // cards start, shrinking to nothing over 1.4 s. It is named 致命武器 so desDanger can find it
        // by path.
        playerCards.Add(cardList[54]);
        Vector3 position = new Vector3(0, 0, 0);
        GameObject card = Instantiate(cardPrefab, position, Quaternion.identity);
        card.transform.localScale = new Vector3(0.15f, 0.15f, 1);
        card.transform.SetParent(GameObject.Find("Canvas/捣蛋和诅咒").transform, false);
        card.name = "致命武器";
        card.transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/Special_9");
        card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
        card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
        card.transform.Find("Front/Text-Name").GetComponent<Text>().text = "诅咒牌";
        card.transform.Find("Front/Text-Effect").GetComponent<Text>().text = "对自己造成2点伤害";
        card.transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/Star_" + 0);
        card.transform.DOLocalMove(new Vector3(200, -177, 0), 1.4f);
        card.transform.DOScale(Vector3.zero, 1.4f);
        Invoke("desDanger", 1.4f);
    }
    /// <summary>
    /// Invoked 1.4 s after dangerAnim, when the preview's move and shrink tweens have finished.
    /// </summary>
    public void desDanger()
    {
        Destroy(GameObject.Find("Canvas/捣蛋和诅咒/致命武器"));
    }
    /// <summary>
    /// Works like dangerAnim, with catalogue entry 53 shown as a trick card with no effect. It is
    /// named 恶作剧 for desTrick.
    /// </summary>
    public void trickAnim()
    {
        playerCards.Add(cardList[53]);
        Vector3 position = new Vector3(0, 0, 0);
        GameObject card = Instantiate(cardPrefab, position, Quaternion.identity);
        card.transform.localScale = new Vector3(0.15f, 0.15f, 1);
        card.transform.SetParent(GameObject.Find("Canvas/捣蛋和诅咒").transform, false);
        card.name = "恶作剧";
        card.transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/Special_8");
        card.transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
        card.transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
        card.transform.Find("Front/Text-Name").GetComponent<Text>().text = "捣蛋牌";
        card.transform.Find("Front/Text-Effect").GetComponent<Text>().text = "无任何效果";
        card.transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/Star_" + 0);
        card.transform.DOLocalMove(new Vector3(200, -177, 0), 1.4f);
        card.transform.DOScale(Vector3.zero, 1.4f);
        Invoke("desTrick", 1.4f);
    }
    public void desTrick()
    {
        Destroy(GameObject.Find("Canvas/捣蛋和诅咒/恶作剧"));
        
    }
    /// <summary>
    /// Deals count extra cards the same way createCards deals a hand. Each card is drawn uniformly
    /// from playerCards with replacement, appended to myCards and cloned from cardPrefab with a
    /// DragCard added, and the clone is named with its index in myCards. The go array has handCard
    /// slots, so count must not be larger than handCard.
    /// </summary>
    public void ChouCards(int count)
    {
        List<Card> thisTurnCards = new List<Card>();
        GameObject[] go = new GameObject[handCard];
        GameObject parentObject = GameObject.Find("Canvas/cardPool");

        for (int i = 0; i < count; i++)
        {
            // With an empty playerCards, Random.Range(0, 0) returns 0 and the index that follows
            // throws.
            int num = UnityEngine.Random.Range(0,playerCards.Count);
            myCards.Add(playerCards[num]);
            thisTurnCards.Add(playerCards[num]);
            Vector3 position = new Vector3(200, -177, 0);
            go[i] = Instantiate(cardPrefab, position, Quaternion.identity);
            go[i].AddComponent<DragCard>();
            go[i].transform.localScale = new Vector3(0.12f, 0.12f, 1);
            // SetParent with worldPositionStays false keeps (200, -177) as the local position, so
            // each new card starts at the draw spot and the layout tween then moves it into the
            // hand.
            go[i].transform.SetParent(parentObject.transform, false);
            go[i].name = (myCards.Count - 1).ToString();
            // Face art is loaded from Resources as Card_image/<cardType>_<id>; for example, an
            // Attack card with id 3 loads Card_image/Attack_3.
            go[i].transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + thisTurnCards[i].cardType + "_" + thisTurnCards[i].id);
            // The type sets the label and the cost icon: Attack uses Energy_0, Shield and Health
            // use Energy_1, and Special uses Energy_2. Any other type keeps the prefab's label and
            // icon.
            if (thisTurnCards[i].cardType == "Attack")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_0");
            }
            else if (thisTurnCards[i].cardType == "Shield")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (thisTurnCards[i].cardType == "Health")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (thisTurnCards[i].cardType == "Special")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
            }
            go[i].transform.Find("Front/Text-Name").GetComponent<Text>().text = thisTurnCards[i].cardName;
            go[i].transform.Find("Front/Text-Effect").GetComponent<Text>().text = thisTurnCards[i].cardEffect;
            go[i].transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/Star_" + thisTurnCards[i].star);
        }

    }
    /// <summary>
    /// Lays out cardPool over 2 s after a draw. Up to nine cards sit 84 apart, centred on 0: five
    /// cards get x = -168, -84, 0, 84, 168, and four get -126, -42, 42, 126. Ten or more are spread
    /// from -336 to 336 with integer division; with ten cards the step is 672 / 9, so card 1 sits
    /// at -336 + 74 = -262 and card 9 at 336. Every row sits at y = -80.
    /// </summary>
    public void choukaPaiXu()
    {
        int num = (GameObject.Find("Canvas/cardPool").GetComponentsInChildren<Transform>().Length - 1) / 8;
        if (num <= 9)
        {
            // Integer division gives an exact start only for odd counts, so even counts use
            // firstPos2, which is offset by half a gap (42).
            float firstPos = -((num - 1) / 2) * 84;
            float firstPos2 = -(num / 2) * 84 + 42;
            if (num % 2 == 0)
            {
                for (int i = 0; i < num; i++)
                {

                    GameObject.Find("Canvas/cardPool").transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(firstPos2 + 84 * i, -80, 0), 2);
                }
            }
            else
            {
                for (int i = 0; i < num; i++)
                {

                    GameObject.Find("Canvas/cardPool").transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(firstPos + 84 * i, -80, 0), 2);
                }

            }
        }
        else { 

            for (int i = 0; i < num; i++)
            {

                GameObject.Find("Canvas/cardPool").transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(-336 + i * 672 / (num - 1), -80, 0), 2);
            }

        }
    }
    /// <summary>
    /// Makes the 复制 copies of the card passed in, if armed. Each of numFuZ rounds adds every
    /// catalogue entry with that name and star to playerCards; then numFuZ previews fly to the draw
    /// spot and the flag is cleared. Two or three previews fly one after another, 0.7 s each, and
    /// desFuz3 runs when the last one finishes, at 1.4 s or 2.1 s.
    /// </summary>
    public void IsFuZ(string strName, int star)
    {
        
        if (isFuZ == 1)
        {
            for (int i = 0; i < numFuZ; i++)
            {
                // Matching is by both name and star, so each copy has the played card's level. A
                // catalogue with duplicate name and star pairs adds several cards per round.
                foreach (Card card in cardList)
                {
                    if (card.star == star && card.cardName == strName)
                    {
                        playerCards.Add(card);
                    }
                }
            }
            if (numFuZ == 1)
            {
                FuZAnim3(1);
                GameObject.Find("Canvas/复制/复制0").GetComponent<RectTransform>().DOLocalMove(new Vector3(200, -177, 0), 1.4f);
                GameObject.Find("Canvas/复制/复制0").transform.DOScale(Vector3.zero, 1.4f);
                Invoke("desFuz3", 1.4f);
            }
            else if (numFuZ == 2)
            {
                FuZAnim3(2);
                Sequence seq = DOTween.Sequence();
                Tweener tw1 = GameObject.Find("Canvas/复制/复制0").GetComponent<RectTransform>().DOLocalMove(new Vector3(200, -177, 0),0.7f);
                Tweener tw2 = GameObject.Find("Canvas/复制/复制0").transform.DOScale(Vector3.zero, 0.7f);
                Tweener tw3 = GameObject.Find("Canvas/复制/复制1").GetComponent<RectTransform>().DOLocalMove(new Vector3(200, -177, 0),0.7f);
                Tweener tw4 = GameObject.Find("Canvas/复制/复制1").transform.DOScale(Vector3.zero,0.7f);
                seq.Append(tw1);
                seq.Join(tw2);
                seq.Append(tw3);
                seq.Join(tw4);
                Invoke("desFuz3", 1.4f);
            }
            else if (numFuZ == 3)
            {
                FuZAnim3(3);
                Sequence seq = DOTween.Sequence();
                Tweener tw1 = GameObject.Find("Canvas/复制/复制0").GetComponent<RectTransform>().DOLocalMove(new Vector3(200, -177, 0), 0.7f);
                Tweener tw2 = GameObject.Find("Canvas/复制/复制0").transform.DOScale(Vector3.zero, 0.7f);
                Tweener tw3 = GameObject.Find("Canvas/复制/复制1").GetComponent<RectTransform>().DOLocalMove(new Vector3(200, -177, 0), 0.7f);
                Tweener tw4 = GameObject.Find("Canvas/复制/复制1").transform.DOScale(Vector3.zero, 0.7f);
                Tweener tw5 = GameObject.Find("Canvas/复制/复制2").GetComponent<RectTransform>().DOLocalMove(new Vector3(200, -177, 0), 0.7f);
                Tweener tw6 = GameObject.Find("Canvas/复制/复制2").transform.DOScale(Vector3.zero, 0.7f);
                seq.Append(tw1);
                seq.Join(tw2);
                seq.Append(tw3);
                seq.Join(tw4);
                seq.Append(tw5);
                seq.Join(tw6);
                Invoke("desFuz3", 2.1f);
            }
            isFuZ = 0;
        }
    }
    /// <summary>
    /// Builds numCard previews under Canvas/复制, at most three because the array has three slots,
    /// named 复制0 to 复制2 for IsFuZ and desFuz3. Each preview shows the last entry of playerCards,
    /// which after IsFuZ's loop is one of the copies just added.
    /// </summary>
    public void FuZAnim3(int numCard)
    {
        GameObject[] go = new GameObject[3];
        Vector3 position = new Vector3(0, 0, 0);
        for (int i = 0; i < numCard; i++)
        {
            go[i] = Instantiate(cardPrefab, position, Quaternion.identity);
            go[i].transform.localScale = new Vector3(0.15f, 0.15f, 1);
            go[i].transform.SetParent(GameObject.Find("Canvas/复制").transform, false);
            go[i].name = "复制" + i;
            int num = playerCards.Count;
            go[i].transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + playerCards[num - 1].cardType + "_" + playerCards[num - 1].id);
            if (playerCards[num - 1].cardType == "Attack")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_0");
            }
            else if (playerCards[num - 1].cardType == "Shield")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (playerCards[num - 1].cardType == "Health")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (playerCards[num - 1].cardType == "Special")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
            }
            go[i].transform.Find("Front/Text-Name").GetComponent<Text>().text = playerCards[num - 1].cardName;
            go[i].transform.Find("Front/Text-Effect").GetComponent<Text>().text = playerCards[num - 1].cardEffect;
            go[i].transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/Star_" + playerCards[num - 1].star);
        }
    }
    /// <summary>
    /// Destroys whichever previews exist, since one, two or three may have been made.
    /// </summary>
    public void desFuz3()
    {
        if (GameObject.Find("Canvas/复制/复制0"))
        {
            Destroy(GameObject.Find("Canvas/复制/复制0"));
        }
        if (GameObject.Find("Canvas/复制/复制1"))
        {
            Destroy(GameObject.Find("Canvas/复制/复制1"));
        }
        if (GameObject.Find("Canvas/复制/复制2"))
        {
            Destroy(GameObject.Find("Canvas/复制/复制2"));
        }
    }  
    /// <summary>
    /// Flashes the white overlay on the monster to 0.7 alpha and back, taking 0.1 s for each step.
    /// </summary>
    public void playerAtkAnim()
    {
        Sequence seq = DOTween.Sequence();
        Tweener t1 = GameObject.Find("Canvas/boss/white").GetComponent<Image>().DOFade(0.7f,0.1f);
        Tweener t2 = GameObject.Find("Canvas/boss/white").GetComponent<Image>().DOFade(0f, 0.1f);
        seq.Append(t1);
        seq.Append(t2);
    }

    /// <summary>
    /// Same layout as choukaPaiXu but with zero duration, so the cards jump straight into place.
    /// </summary>
    public void PaiXu() {

        int num = (GameObject.Find("Canvas/cardPool").GetComponentsInChildren<Transform>().Length - 1) / 8;
        if (num <= 9)
        {
            float firstPos = -((num - 1) / 2) * 84;
            float firstPos2 = -(num / 2) * 84 + 42;
            if (num % 2 == 0)
            {
                for (int i = 0; i < num; i++)
                {

                    GameObject.Find("Canvas/cardPool").transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(firstPos2+ 84 * i, -80, 0), 0);
                }
            }
            else
            {
                for (int i = 0; i < num; i++)
                {

                    GameObject.Find("Canvas/cardPool").transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(firstPos + 84 * i, -80, 0), 0);
                }

            }
        }
        else
        {

            for (int i = 0; i < num; i++)
            {

                GameObject.Find("Canvas/cardPool").transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(-336 + i * 672 / (num - 1), -80, 0), 0);
            }

        }
    }
    /// <summary>
    /// Same layout, applied after a new hand and tweened over 2 s. It then schedules the yourTurn
    /// banner for the end of the tween and re-enables the end-turn button that faPai disabled.
    /// </summary>
    public void CreatePaiXu()
    {
        int num = (GameObject.Find("Canvas/cardPool").GetComponentsInChildren<Transform>().Length - 1) / 8;
        if (num <= 9)
        {
            float firstPos = -((num - 1) / 2) * 84;
            float firstPos2 = -(num / 2) * 84 + 42;
            if (num % 2 == 0)
            {
                for (int i = 0; i < num; i++)
                {

                    GameObject.Find("Canvas/cardPool").transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(firstPos2 + 84 * i, -80, 0), 2);
                }
            }
            else
            {
                for (int i = 0; i < num; i++)
                {

                    GameObject.Find("Canvas/cardPool").transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(firstPos + 84 * i, -80, 0), 2);
                }

            }
        }
        else
        {

            for (int i = 0; i < num; i++)
            {

                GameObject.Find("Canvas/cardPool").transform.GetChild(i).GetComponent<RectTransform>().DOLocalMove(new Vector3(-336 + i * 672 / (num - 1), -80, 0), 2);
            }

        }
        Invoke("usingTurn", 2f);
        GameObject.Find("Canvas/Btn-Round").GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// Pops the yourTurn banner to 0.7, settles it at 0.6 (0.3 s for each step), then hides it at
    /// scale 0.
    /// </summary>
    public void usingTurn()
    {
        Sequence seq = DOTween.Sequence();
        Tweener t1 = GameObject.Find("Canvas/yourTurn").transform.DOScale(new Vector3(0.7f, 0.7f,1), 0.3f);
        Tweener t2 = GameObject.Find("Canvas/yourTurn").transform.DOScale(new Vector3(0.6f, 0.6f, 1), 0.3f);
        Tweener t3 = GameObject.Find("Canvas/yourTurn").transform.DOScale(new Vector3(0, 0, 1), 0f);
        seq.Append(t1);
        seq.Append(t2);
        seq.Append(t3);
    }
    /// <summary>
    /// Deals a hand of handCard cards, both at the start of the fight and after each faPai;
    /// ChouCards describes how each card is drawn and built. Cards already in cardPool stay there,
    /// so the hand grows by handCard each turn unless cards leave it.
    /// </summary>
    public void createCards()
    {
       
        List<Card> thisTurnCards = new List<Card>();
        GameObject[] go = new GameObject[handCard];
        GameObject parentObject = GameObject.Find("Canvas/cardPool");
        
        for (int i= 0; i < handCard; i++)
        {
            int num = UnityEngine.Random.Range(0, playerCards.Count);
            myCards.Add(playerCards[num]);
            thisTurnCards.Add(playerCards[num]);
            Vector3 position = new Vector3(200, -177, 0);
            go[i] = Instantiate(cardPrefab, position, Quaternion.identity);
            go[i].AddComponent<DragCard>();
            go[i].transform.localScale = new Vector3(0.12f, 0.12f, 1);
            go[i].transform.SetParent(parentObject.transform,false);
            go[i].name = (myCards.Count - 1).ToString();
            go[i].transform.Find("Front").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/" + thisTurnCards[i].cardType + "_" + thisTurnCards[i].id);
            if (thisTurnCards[i].cardType == "Attack")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "攻击牌";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_0");
            }
            else if (thisTurnCards[i].cardType == "Shield")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "护盾牌";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (thisTurnCards[i].cardType == "Health")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "治疗牌";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_1");
            }
            else if (thisTurnCards[i].cardType == "Special")
            {
                go[i].transform.Find("Front/Text-Type").GetComponent<Text>().text = "特殊效果";
                go[i].transform.Find("Front/Energy").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/Energy_2");
            }
            go[i].transform.Find("Front/Text-Name").GetComponent<Text>().text = thisTurnCards[i].cardName;
            go[i].transform.Find("Front/Text-Effect").GetComponent<Text>().text = thisTurnCards[i].cardEffect;
            go[i].transform.Find("Front/Star").GetComponent<Image>().sprite = Resources.Load<Sprite>("Card_image/Star_" + thisTurnCards[i].star);
        }

    }
    /// <summary>
    /// Reads playerCards.csv from Application.dataPath in the system default encoding and appends
    /// one Card per row to the static playerCards. A row with fewer than six fields, or with an id,
    /// star or weight that is not a number, throws and stops the load.
    /// </summary>
    public void GetPlayerCards()
    {
        
        // Each row is type,id,name,star,weight,effect. Rows with an empty first field, such as the
        // one after a trailing newline, are skipped.
        string[] data = File.ReadAllText(Application.dataPath + "/playerCards.csv",System.Text.Encoding.Default).Split('\n');
        for (int i = 0; i < data.Length; i++)
        {
            // TrimEnd removes the carriage return left by Windows line endings, which would
            // otherwise stay at the end of the effect text.
            string[] str = data[i].TrimEnd('\r').Split(',');
            if (str[0] != "")
            {
                string cardType = str[0];
                int id = int.Parse(str[1]);
                string cardName = str[2];
                int star = int.Parse(str[3]);
                int weight = int.Parse(str[4]);
                string cardEffect = str[5];
                Card thisCard = new Card(cardType, id, cardName, star, weight, cardEffect);
                playerCards.Add(thisCard);
                
            }

        }
    }
}
