/*
 * Tracks whether the pointer is over this object: OnPointerEnter sets onBtn to 1 and OnPointerExit
 * sets it to 0, and card_event reads the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class btn_discard : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public int onBtn;//表示鼠标是否悬停在按钮上
    //鼠标进入按钮范围
    public void OnPointerEnter(PointerEventData eventData)
    {
        onBtn = 1;
    }

    //鼠标退出按钮范围
    public void OnPointerExit(PointerEventData eventData)
    {
        onBtn = 0;
    }
}
