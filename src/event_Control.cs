/*
 * Removes a chosen map event and reads or writes the event list as CSV. mydestroyEvent removes the
 * event's entry through MainModel.Data.removeEvent and destroys its pool object along with any
 * shop or chest objects. It then tweens the entry now at index 2 of eventList into the freed slot.
 * GetCsv reads event.csv into myList, and SaveCSV writes myList back as one key,value line per
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.IO;
using System.Text;

//处理事件的选择界面表现：基础表现事件都是设计为可重复选择，只是选择几次就会消失的事件（被完成或者无法执行了就会被删除）
//选择界面表现：对应AllCards预制体上（不会被删除），将自身事件从事件池删除，将场景中的对应物体删除，将与焚场事件连接的引导界面删除
//重置界面表现（存储位置信息）：将空出的位置补充上，将引导界面重新定位和缩放，使用动画效果（重置每次选择后的生成位置）
//将地图的事件移除


public class event_Control : MonoBehaviour
{
    public List<KeyValuePair <int,int>> myList = new List<KeyValuePair<int, int>>();

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    //销毁对应的“事件池”的对象（不包括焚场），逻辑处理Event表中数据，场景表现上将旧场景下的物体进行销毁（需要分情况处理商店场景和宝箱场景删除事件没有的弃牌物体和宝箱物体）
    //如果此时事件表（地图事件）数量不少于3
    //将“事件池”第三个位置的对象重定位到被销毁事件的位置，并以动画缩放显示
    public void mydestroyEvent()
    {
        // Both the pool object and the id come from the name of this object's parent, which must
        // parse as an int.
        GameObject eventObject = GameObject.Find("Canvas/eventPool/" + transform.parent.name);

        // The position is captured before the object is destroyed so that the replacement event
        // can take its place.
        Vector3 newPos = eventObject.transform.position;
        int id = int.Parse(transform.parent.name);

        //逻辑层：将Event表的数据进行移除
        MainModel.Data.removeEvent(id);
        // The shop owns three item objects and the chest one; they are destroyed together with the
        // event so that none remain in its panel.
        if (GameObject.Find("Canvas/eventPool/" + transform.parent.name + "/Text-Event").GetComponent<Text>().text == "商店")
        {
            Destroy(GameObject.Find("Canvas/Event-商店/0"));
            Destroy(GameObject.Find("Canvas/Event-商店/1"));
            Destroy(GameObject.Find("Canvas/Event-商店/2"));
        }
        else if(GameObject.Find("Canvas/eventPool/" + transform.parent.name + "/Text-Event").GetComponent<Text>().text == "宝箱")
        {
            Destroy(GameObject.Find("Canvas/Event-宝箱/0"));
        }
        Destroy(eventObject);
        //选取完且销毁后当前“事件池”中剩余第三个事件转移到被销毁事件的位置
        if (MainModel.Data.eventList.Count >= 3)//数量够用，重定位
        {
            // Only the entry at index 2 of the already shortened eventList is moved: it is hidden
            // at scale zero, placed at the freed spot, then grown to half size over three seconds
            // with DOTween.
            GameObject.Find(MainModel.Data.eventList[2].key.ToString()).transform.localScale = Vector3.zero;
            GameObject.Find(MainModel.Data.eventList[2].key.ToString()).transform.position = newPos;
            GameObject.Find(MainModel.Data.eventList[2].key.ToString()).transform.DOScale(new Vector3(0.5f, 0.5f, 1), 3f);
        }
    }

    //重读csv文件
    public void GetCsv()
    {
        //进行文件读取
        string[] lines = File.ReadAllText(Application.dataPath + "/" + "event.csv", System.Text.Encoding.Default).Split('\n');
        foreach (string item in lines)
        {
            string[] items = item.Split(',');
            // Lines starting with # are skipped, and so are blank lines, including the empty piece
            // after the final line break.
            if (items[0] == "#" || items[0] == "")
                continue;
            // Lines written by SaveCSV end in \r\n, so the second field keeps a trailing \r, which
            // int.Parse accepts as whitespace. Entries are appended to whatever myList already
            // holds.
            myList.Add(new KeyValuePair<int, int>(int.Parse(items[0]), int.Parse(items[1])));
        }
    }

    //保存csv记录
    public void SaveCSV(string CSVPath)
    {
        StringBuilder strBuilder = new StringBuilder();
        for (int i = 0; i < myList.Count; i++)
        {
            strBuilder.Append(myList[i].Key.ToString() + "," + myList[i].Value.ToString());
            //换行，添加\n会有一些问题，故使用系统自己的换行功能，
            strBuilder.Append("\r\n");
        }

        // FileMode.Create overwrites any existing file, so the file reflects only the current
        // myList.
        using (FileStream fs = new FileStream(CSVPath, FileMode.Create, FileAccess.Write))
        {
            TextWriter tw = new StreamWriter(fs, System.Text.Encoding.UTF8);
            tw.Write(strBuilder.ToString());
            tw.Close();
        }
    }
}
