/*
 * Generates, saves and reloads the run's event map and player stats as small comma-separated files
 * under Application.dataPath. Init shuffles fifteen event codes and writes them to event.csv, and
 * getEventCsv reads that file back into eventNameList and eventList and counts the monsters.
 * CreateAllEvent turns these two parallel lists into cards under Canvas/eventPool. GoToFight saves
 * the x positions of up to three cards to cPosition.csv for GetCPosition to restore, and
 * SaveDataCsv and GetData round-trip the stats through data.csv.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Text;
using UnityEngine.SceneManagement;

public class Event_Script : MonoBehaviour
{
    /// <summary>
    /// Event type codes 1 to 6, where 6 is a monster; the entry at index i pairs with
    /// eventNameList[i].
    /// </summary>
    public List<int> eventList = new List<int>();
    /// <summary>
    /// Card ids; each one becomes the GameObject name of the matching event card.
    /// </summary>
    public List<int> eventNameList = new List<int>();
    /// <summary>
    /// X positions of up to three event cards, in eventNameList order.
    /// </summary>
    public List<float> posList = new List<float>();
    public GameObject eventPrefab;
    public Image health_Bar;
    public Image exp_Bar;

    private int coins;//金币
    /// <summary>
    /// Count of code 6 found by getEventCsv; it is saved as the last field of data.csv.
    /// </summary>
    private int monsterCount;
    private int energy;//能力点
    private int handCard;//卡牌手数
    private int healthMax;//生命值上限
    private int healthPoint;//当前生命值
    private int expMax;//经验值上限
    private int exp;//经验值
    /// <summary>
    /// Set only by GetData, from the last field of data.csv.
    /// </summary>
    private int numMonster;//怪物数量

    // Start is called before the first frame update
    void Start()
    {
    }

    public void Init()
    {
        // The fixed part of the pool is codes 1 to 5 once each plus four monsters. Then five
        // random codes from 1 to 5 are added, since Random.Range with int bounds excludes its
        // upper bound 6.
        for (int i = 0; i < 5; i++)//5个生命之泉
        {
            eventList.Add(i + 1);
        }
        for (int i = 0; i < 4; i++)//4个怪物
        {
            eventList.Add(6);
        }

        for (int i = 0; i < 5; i++)
        {
            int num = Random.Range(1, 6);
            eventList.Add(num);
        }

        List<int> newList = new List<int>();
        foreach (int i in eventList)
        {
            // Inserting each item at a random index from 0 to the current count shuffles the list.
            // For example, when newList holds 3 items, the fourth item can land at index 0, 1, 2
            // or 3.
            int index = Random.Range(0, newList.Count + 1);
            newList.Insert(index, i);
        }

        eventList.Clear();

        foreach (int i in newList)
        {
            eventList.Add(i);
        }

        newList.Clear();

        // Appended after the shuffle, so the fifteenth and last event is always a monster.
        eventList.Add(6);

        for (int i = 0; i < 15; i++)//15个事件名字
        {
            eventNameList.Add(i + 1);
        }

        string CSVPath = Application.dataPath + "/event.csv";
        SaveCSV(CSVPath);//生成event.csv
    }

    public void getEventCsv()
    {
        eventList.Clear();
        eventNameList.Clear();

        // Rows written with \r\n keep a trailing \r on the code, which int.Parse accepts as
        // trailing white space. The empty text after the last line break is skipped by the check
        // below.
        string[] csvData = File.ReadAllText(Application.dataPath + "/event.csv", Encoding.Default).Split(new char[] { '\n' });//换行符分割字符串

        for (int index = 0; index < csvData.Length; ++index)//遍历整个字符串
        {
            string[] lineData = csvData[index].Split(new char[] { ',' });//以逗号分割每行数据

            // Empty rows and rows starting with # are skipped. A row without a comma throws when
            // lineData[1] is read.
            if ((lineData[0] != "#" && lineData[0] != ""))//以不为#的值开始，或者末尾置空
            {
                eventNameList.Add(int.Parse(lineData[0]));
                eventList.Add(int.Parse(lineData[1]));
            }
        }

        int count = 0;
        foreach(int i in eventList)
        {
            if(i == 6)
            {
                count++;
            }
        }
        monsterCount = count;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GoToFight()
    {
        posList.Clear();
        // Only the first three cards are recorded. The loop bound comes from eventList but
        // eventNameList is indexed, so both lists must have the same length.
        if (eventList.Count >= 3)
        {
            for(int i = 0; i < 3 ; i++)
            {
                // GameObject.Find returns null when no card has this name under eventPool, and
                // reading localPosition then throws.
                float posX = GameObject.Find("Canvas/eventPool/" + eventNameList[i].ToString()).GetComponent<RectTransform>().localPosition.x;
                posList.Add(posX);
            }
        }
        else
        {
            for(int i = 0; i < eventList.Count; i++)
            {
                float posX = GameObject.Find("Canvas/eventPool/" + eventNameList[i].ToString()).GetComponent<RectTransform>().localPosition.x;
                posList.Add(posX);
            }
        }

        string CSVPath = Application.dataPath + "/cPosition.csv";
        SavePositionCsv(CSVPath);//生成cPosition.csv
    }

    public void GetCPosition()
    {
        posList.Clear();
        string[] csvData = File.ReadAllText(Application.dataPath + "/cPosition.csv", Encoding.Default).Split(new char[] { ',' });//英文输入的逗号分割字符串
        // An empty file splits into a single empty string, which leaves posList empty.
        if (csvData[0] != "")
        {
            for (int index = 0; index < csvData.Length; ++index)//遍历整个字符串
            {
                posList.Add(float.Parse(csvData[index]));
            }
        }

    }

    public void SavePositionCsv(string CSVPath)
    {
        StringBuilder sb = new StringBuilder();

        // With no positions nothing is appended, so the file is empty and GetCPosition restores
        // none.
        if (posList.Count == 1)
        {
            sb.Append(posList[0]);
        }
        else if(posList.Count == 2)
        {
            sb.Append(posList[0].ToString() + "," + posList[1].ToString());
        }
        else if(posList.Count == 3)
        {
            sb.Append(posList[0].ToString() + "," + posList[1].ToString() + "," + posList[2].ToString());
        }

        // FileMode.Create replaces any existing file.
        using (FileStream fs = new FileStream(CSVPath, FileMode.Create, FileAccess.Write))
        {
            using (TextWriter tw = new StreamWriter(fs, Encoding.UTF8))
            {
                tw.Write(sb);
            }
        }
    }

    /// <summary>
    /// Sets the starting stats in memory only. monsterCount and numMonster keep their values, and
    /// nothing is written until SaveDataCsv runs.
    /// </summary>
    public void initData()//从事件进入怪物时，初始为0  20 0 4 
    {
        coins = 100;
        energy = 4;
        handCard = 3;
        healthPoint = 20;
        healthMax = 20;
        exp = 0;
        expMax = 4;
    }

    public void useCoins(int num)
    {
        // The amount is subtracted as given, and every stat is written to data.csv at once.
        coins -= num;
        string CSVPath = Application.dataPath + "/data.csv";
        SaveDataCsv(CSVPath);//生成data.csv
    }

    public void SaveDataCsv(string CSVPath)
    {
        StringBuilder sb = new StringBuilder();

        // Fields are written as coins, energy, handCard, healthPoint, healthMax, exp, expMax,
        // monsterCount; GetData reads them back in this order.
        sb.Append(coins.ToString() + "," + energy.ToString() + "," + handCard.ToString() + "," + healthPoint.ToString() + "," + healthMax.ToString() 
            + "," + exp.ToString() + "," + expMax.ToString() + "," + monsterCount.ToString());
        
        using (FileStream fs = new FileStream(CSVPath, FileMode.Create, FileAccess.Write))
        {
            using (TextWriter tw = new StreamWriter(fs, Encoding.UTF8))
            {
                tw.Write(sb);
            }
        }
    }

    public void GetData()//初始化游戏数据
    {
        string[] csvData = File.ReadAllText(Application.dataPath + "/data.csv", Encoding.Default).Split(new char[] { ',' });//英文输入的逗号分割字符串
        // An empty file leaves every stat unchanged. A file with fewer than eight fields makes the
        // indexing below throw.
        if (csvData[0] != "")
        {
            coins = int.Parse(csvData[0]);
            energy = int.Parse(csvData[1]);
            handCard = int.Parse(csvData[2]);
            healthPoint = int.Parse(csvData[3]);
            healthMax = int.Parse(csvData[4]);
            exp = int.Parse(csvData[5]);
            expMax = int.Parse(csvData[6]);
            // The eighth field, written from monsterCount, is read back into numMonster.
            numMonster = int.Parse(csvData[7]);
        }
    }

    public void SaveCSV(string CSVPath)
    {
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < eventList.Count; i++)//遍历每行
        {
            sb.Append(i + 1 + "," + eventList[i]);//添加文本
            sb.Append("\r\n");
        }

        using (FileStream fs = new FileStream(CSVPath, FileMode.Create, FileAccess.Write))
        {
            using (TextWriter tw = new StreamWriter(fs, Encoding.UTF8))
            {
                tw.Write(sb);
            }
        }
    }

    public void CreateAllEvent()
    {
        GameObject[] allEvent = new GameObject[eventList.Count];

        GameObject eventPool = GameObject.Find("Canvas/eventPool");

        for (int i = 0; i < eventList.Count; i++)
        {
            // Cards start below the view at y -500 and 151 apart from x -151: i = 0, 1 and 3 give
            // x -151, 0 and 302. Because SetParent is called with worldPositionStays false, this
            // becomes the local position under eventPool.
            Vector3 pos = new Vector3(-151 + 151 * i, -500, 0);
            allEvent[i] = Instantiate(eventPrefab, pos, Quaternion.identity);

            //把事件设置为eventPool的子物体
            allEvent[i].transform.SetParent(eventPool.transform, false);

            allEvent[i].name = eventNameList[i].ToString();//定名字

            // A code outside 1 to 6 keeps the prefab's image and texts.
            if (eventList[i] == 1)//页面设计
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件1-生命之泉");//传照片
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "使用";//下方文字
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "生命之泉";//标题文字
            }
            else if (eventList[i] == 2)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件2-焚场");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "进入";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "焚场";
            }
            else if (eventList[i] == 3)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件3-商店");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "进入";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "商店";
            }
            else if (eventList[i] == 4)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件4-升星池");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "进入";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "升星池";
            }
            else if (eventList[i] == 5)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件5-宝箱");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "打开";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "宝箱";
            }
            else if (eventList[i] == 6)
            {
                allEvent[i].transform.Find("event_image").GetComponent<Image>().sprite = Resources.Load<Sprite>("pic/事件6-怪物");
                allEvent[i].transform.Find("btn_Event/Text").GetComponent<Text>().text = "战斗";
                allEvent[i].transform.Find("Text-Event").GetComponent<Text>().text = "怪物";
                // Monster cards get a close button that cannot be clicked.
                allEvent[i].transform.Find("btn_Close").GetComponent<Button>().interactable = false;
            }

        }
    }


}
