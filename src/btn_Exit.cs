using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class btn_Exit : MonoBehaviour,IPointerExitHandler,IPointerEnterHandler
{
    /// <summary>
    /// Saves before quitting. Pos must already have filled posList, or SaveData throws when it
    /// indexes positions.
    /// </summary>
    public void exit()
    {
        MainModel.Data.SaveData();
        Application.Quit();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        this.transform.localScale = new Vector3(0.4f, 0.4f, 1);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        this.transform.localScale = new Vector3(0.35f, 0.35f, 1);
    }
}
