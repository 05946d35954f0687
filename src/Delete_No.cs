using UnityEngine;
using UnityEngine.UI;

public class Delete_No : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void delete_no()
    {
        // Both confirmation boxes are hidden by zero scale rather than deactivated, so the objects
        // stay findable by path for the next use.
        GameObject.Find("Canvas/Event-焚场/tipBox").GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);//tip框关闭（缩小）
        GameObject.Find("Canvas/Event-焚场/tipBox_1").GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);//tip框关闭（缩小）
        // Removes the highlight marker for the chosen card; the burn is cancelled, so no card is
        // touched.
        Destroy(GameObject.Find("Canvas/Event-焚场/Selected/selected"));
    }

    public void upCards_no()//取消升星
    {
        string eventName = GameObject.Find("Canvas/记录/theEvent").GetComponent<Text>().text;

        // The open event is looked up by the name stored in the shared record text, so that text
        // must be set before this button can work.
        GameObject.Find("Canvas/eventPool/" + eventName + "/btn_Event").GetComponent<Btn_Event>().nonSelect();//关闭升星池，回到事件那里
        GameObject.Find("Canvas/Event-升星池/tipBox").GetComponent<RectTransform>().localScale = new Vector3(0, 1, 1);//退出界面
    }
}
