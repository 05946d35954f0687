/*
 * Runs the start menu. Start prepares the AllCards singleton and shows the Continue button only
 * when playerCards.csv exists, and Continue loads scene 3 with whatever saves remain. A new game
 * deletes every save file and the live MainModel before loading scene 2.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.IO;

public class btn_Start : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    public void goto1()
    {


        //删除上一局存下来的文件
        for (int i = 0; i < 15; i++)
        {
            var stri = Application.dataPath + "/" + i.ToString()+ ".csv";
            if (File.Exists(stri))
            {
                File.Delete(stri);
            }
        }
        if (File.Exists(Application.dataPath + "/cPosition.csv"))
        {
            File.Delete(Application.dataPath + "/cPosition.csv");
        }
        if (File.Exists(Application.dataPath + "/data.csv"))
        {
            File.Delete(Application.dataPath + "/data.csv");

        }
        if (File.Exists(Application.dataPath + "/event.csv"))
        {
            File.Delete(Application.dataPath + "/event.csv");

        }
        if (File.Exists(Application.dataPath + "/playerCards.csv"))
        {
            File.Delete(Application.dataPath + "/playerCards.csv");

        }
        // Destroying the model object lets the next MainModel.Data access build a new one, which,
        // with data.csv gone, starts from Init.
        if (GameObject.Find("MainModel"))
        {
            Destroy(GameObject.Find("MainModel"));
        }

        SceneManager.LoadScene("2");
    }

    void Start()
    {
        SingletonMono<AllCards>.Instance.Init();
        if (File.Exists(Application.dataPath + "/playerCards.csv"))
        {
            GameObject.Find("Canvas/btn_Continue").GetComponent<RectTransform>().localScale = new Vector3(0.35f, 0.35f, 1);
        }
    }
    public void btnContinue()
    {
        SceneManager.LoadScene("3");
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
