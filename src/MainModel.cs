/*
 * Holds the run's player stats and event pool in one lazily created model that survives scene
 * loads, and persists them to three CSV files under Application.dataPath. On creation it either
 * rolls a fresh 15-event pool with Init or, when data.csv exists, reloads the stats, saved
 * positions and pool from those files. Changes to coins, health, the pool or the monster count
 * notify updateEvent listeners, passing them the model itself; SaveFightedData sets fields without
 * notifying. SaveData writes the files that initData reads back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Text;
using System;

public class MainModel : MonoBehaviour
{
    static MainModel data;
    /// <summary>
    /// Lazy singleton: the first access builds a GameObject named MainModel, keeps it across scene
    /// loads and loads its data. Unity's null check is true for a destroyed object, so destroying
    /// that GameObject makes the next access build and load a new model.
    /// </summary>
    public static MainModel Data
    {
        get
        {
            if(data == null)
            {
                GameObject go = new GameObject("MainModel");
                data = go.AddComponent<MainModel>();
                DontDestroyOnLoad(data);
                data.initData();
            }
            return data;
        }
    }
    private int coins;
    /// <summary>
    /// monsterCount is the live remaining count, lowered by deMonster and shown by MainView.
    /// numMonster is the count set by Init, SaveFightedData or loading, and initData copies it into
    /// monsterCount.
    /// </summary>
    private int monsterCount;
    private int numMonster;//记录怪物数量
    private int energy;
    private int handCard;
    private int healthMax;
    private int healthPoint;
    private int expMax;
    private int exp;
    /// <summary>
    /// One pool entry. key is the slot number, which also names the event's object under
    /// Canvas/eventPool. value is the kind, and 6 is counted as a monster.
    /// </summary>
    public class myEvent
    {
        public int key;
        public int value;

    }//写一个数据类，用来存放数据
    public List<myEvent> eventList = new List<myEvent>();//用来存放事件
    public List<float> posList = new List<float>();//用来存放事件位置，与事件一同顺序保存
    public int Coins
    {
        get { return coins; }
    }
    public int Energy
    {
        get { return energy; }
    }
    public int HandCard
    {
        get { return handCard; }
    }
    public int HealthMax
    {
        get { return healthMax; }
    }
    public int HealthPoint
    {
        get { return healthPoint; }
    }
    public int ExpMax
    {
        get { return expMax; }
    }
    public int Exp
    {
        get { return exp; }
    }
    public int MonsterCount//用来计数场上剩余怪物数量
    {
        get { return monsterCount; }
    }
    public int NumMonster//用来计数场上剩余怪物数量
    {
        get { return numMonster; }
    }
    public void initData()
    {
        // Only data.csv is checked, but the other branch also reads cPosition.csv and event.csv,
        // so all three must exist together, as SaveData writes them.
        if (!File.Exists(Application.dataPath + "/data.csv"))//判断文件是否存在
        {           
            Init();
        }
        else
        {
            GetData();//初始化数据
            GetCPosition();//初始化事件位置
            GetEventCsv();//初始化事件池
            monsterCount = numMonster;

        }
    }
    public void Init()
    {
        coins = 100;
        energy = 4;
        handCard = 3;
        healthPoint = 20;
        healthMax = 20;
        exp = 0;
        expMax = 4;

        //初始化事件池
        for (int i = 0; i < 14; i++)
        {
            if (i <= 4 )//前5为1-5
            {
                myEvent tempEvent = new myEvent();
                tempEvent.key = i;
                tempEvent.value = i + 1;
                eventList.Add(tempEvent);
            }
            else if (i > 4 && i <= 8)
            {
                myEvent tempEvent = new myEvent();
                tempEvent.key = i;
                tempEvent.value = 6;
                eventList.Add(tempEvent);
            }
            else
            {
                myEvent tempEvent = new myEvent();
                tempEvent.key = i;
                tempEvent.value = UnityEngine.Random.Range(1, 6);
                eventList.Add(tempEvent);
            }
        }//初始化事件池值
        List<int> shuffleList = new List<int>();//定义一个List用来存放乱序后的数据
        foreach (myEvent data in eventList)
        {
            // Inserting each value at a random index from 0 to the current count shuffles the 14
            // values.
            int index = UnityEngine.Random.Range(0, shuffleList.Count + 1);
            shuffleList.Insert(index, data.value);
        }//打乱
        // Appending a 6 makes the last of the 15 events always a monster. A fresh pool therefore
        // holds exactly five monsters: the four fixed 6s plus this one, since the random fill
        // never yields 6.
        shuffleList.Add(6);//补充末尾
        //重新存放eventList
        eventList.Clear();
        // Rebuilds the pool so that keys 0-14 follow the shuffled order, counting each 6 into both
        // monster counters.
        for (int i = 0; i < 15; i++)
        {
            if (shuffleList[i] == 6)//计数怪物
            {
                monsterCount++;
                numMonster++;
            }
            myEvent tempEvent = new myEvent();
            tempEvent.key = i;
            tempEvent.value = shuffleList[i];
            eventList.Add(tempEvent);
        }
    }


    private event Action<MainModel> updateEvent;//涉及到钱的变动全部负责处理，其他全部捕管

    public void AddEventListener(Action<MainModel> function)
    {
        this.updateEvent += function;
    }
    public void RemoveEventListener(Action<MainModel> function)
    {
        this.updateEvent -= function;
    }

    private void UpdateInfo()
    {
        updateEvent?.Invoke(this);
    }

    //钱的数据更新
    public void useCoins(int num)
    {
        coins -= num;
        this.UpdateInfo();
    }

    //血量恢复
    public void healthToMax()
    {
        healthPoint = healthMax;
        this.UpdateInfo();
    }


    /// <summary>
    /// Finds the position of the entry whose key equals num and removes it there. Keys are slot
    /// numbers, not list indices, once earlier entries are gone.
    /// </summary>
    public void removeEvent(int num)//传入需要删除的事件
    {
        int index = -1;

        foreach (var item in eventList)
        {
            index++;
            if (item.key == num)
            {
                break;
            }

        }
        eventList.RemoveAt(index);
        this.UpdateInfo();
    }

    public string strFight;
    public void Pos(string str)//用于储存事件位置
    {

        // Records the local x of at most the first three pool entries, appending to posList
        // without clearing it, and keeps str in strFight.
        if (eventList.Count >= 3)
        {
            for (int i = 0; i < 3; i++)//按列表顺序校准位置
            {
                float pos = GameObject.Find("Canvas/eventPool/" + eventList[i].key).GetComponent<RectTransform>().localPosition.x;
                posList.Add(pos);                
            }
        }
        else
        {
            for (int i = 0; i < eventList.Count; i++)//按列表顺序校准位置
            {
                float pos = GameObject.Find("Canvas/eventPool/" + eventList[i].key).GetComponent<RectTransform>().localPosition.x;
                posList.Add(pos);
            }
        }

        strFight = str;
    }

    public void deMonster()//怪物数量的降低
    {
        monsterCount--;
        this.UpdateInfo();
    }

    public void SaveFightedData(params int[] arr)//存战斗后数据
    {
        // Expects at least eight values in this order: coins, energy, handCard, healthPoint,
        // healthMax, exp, expMax, monster count. No listener is notified.
        coins = arr[0];
        energy = arr[1];
        handCard = arr[2];
        healthPoint = arr[3];
        healthMax = arr[4];
        exp= arr[5];
        expMax = arr[6];
        numMonster = arr[7];
    }

    public void SaveData()//退出游戏保存数据
    {
        //先存综合数据
        StringBuilder sb = new StringBuilder();
        // One line in the order GetData reads back; the last value is the live monsterCount.
        sb.Append(coins + "," + energy + "," + handCard + "," + healthPoint + "," + healthMax + "," + exp + "," + expMax + "," + monsterCount);
        using (FileStream fs = new FileStream(Application.dataPath + "/data.csv", FileMode.Create, FileAccess.Write))
        {
            using (TextWriter tw = new StreamWriter(fs, Encoding.UTF8))
            {
                tw.Write(sb);
            }
        }
        //存事件池
        StringBuilder sb1 = new StringBuilder();
        for (int i = 0; i < eventList.Count; i++)
        {
            sb1.Append(eventList[i].key + "," + eventList[i].value);
            sb1.Append("\n");        
        }
        using (FileStream fs = new FileStream(Application.dataPath + "/event.csv", FileMode.Create, FileAccess.Write))
        {
            using (TextWriter tw = new StreamWriter(fs, Encoding.UTF8))
            {
                tw.Write(sb1);
            }
        }
        //存事件位置
        StringBuilder sb2 = new StringBuilder();//注意区分数量
        // Writes as many positions as Pos recorded, capped at 3: one per event on screen, none on a
        // run that Pos never saw. Then the file is empty, and GetCPosition treats that as no
        // positions.
        if (posList.Count == 1)
        {
            sb2.Append(posList[0]);
        }
        else if (posList.Count == 2)
        {
            sb2.Append(posList[0] + "," + posList[1]);
        }
        else if (posList.Count >= 3)
        {
            sb2.Append(posList[0] + "," + posList[1] + "," + posList[2]);
        }
        using (FileStream fs = new FileStream(Application.dataPath + "/cPosition.csv", FileMode.Create, FileAccess.Write))
        {
            using (TextWriter tw = new StreamWriter(fs, Encoding.UTF8))
            {
                tw.Write(sb2);
            }
        }
    }

    public void GetData()//读取存放数据
    {
        // An empty data.csv splits into a single empty string, which the check below skips,
        // leaving every stat at its default.
        string[] allStr = File.ReadAllText(Application.dataPath + "/data.csv", Encoding.Default).Split(',');
        if (allStr[0] != "")
        {
            coins = int.Parse(allStr[0]);
            energy = int.Parse(allStr[1]);
            handCard = int.Parse(allStr[2]);
            healthPoint = int.Parse(allStr[3]);
            healthMax = int.Parse(allStr[4]);
            exp = int.Parse(allStr[5]);
            expMax = int.Parse(allStr[6]);
            numMonster = int.Parse(allStr[7]);
        }
    }

    public void GetCPosition()//读取事件储存位置
    {
        posList.Clear();
        // An empty file, which SaveData writes when posList is empty, leaves posList empty;
        // otherwise each comma-separated value becomes one float.
        string[] allStr = File.ReadAllText(Application.dataPath + "/cPosition.csv", Encoding.Default).Split(',');
        if (allStr[0] != "")
        {
            for (int i = 0; i < allStr.Length; i++)
            {
                posList.Add(float.Parse(allStr[i]));
            }
        }
    }

    public void GetEventCsv()//读取存放的事件池
    {
        eventList.Clear();
        // Splitting on newlines leaves an empty last item after the trailing newline SaveData
        // writes; empty lines and "#" lines are skipped.
        string[] allStr = File.ReadAllText(Application.dataPath + "/event.csv", Encoding.Default).Split('\n');
        foreach (string str in allStr)
        {
            bool isEmpty;//用来判断是否为空的
            string[] arr = str.Split(',');
            if (arr[0] == "#" || arr[0] == "")
            {
                isEmpty = true;
            }
            else
            {
                isEmpty = false;
            }

            if (isEmpty == false)
            {
                myEvent tempEvent = new myEvent();
                tempEvent.key = int.Parse(arr[0]);
                tempEvent.value = int.Parse(arr[1]);
                eventList.Add(tempEvent);
            }

        }
    }
}
