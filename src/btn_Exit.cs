using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class btn_Exit : MonoBehaviour,IPointerExitHandler,IPointerEnterHandler
{
    /// <summary>
    /// Saves before quitting. Positions are saved only as far as Pos recorded them; with none, the
    /// next Continue lays the events out as on a fresh map.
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
