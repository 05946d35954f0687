/*
 * Restart and quit both erase the saved progress and then leave. Each deletes the CSV files in the
 * data folder, which are the numbered files 0 to 14 and the position, data, event and player-card
 * files. Each also destroys the MainModel object. btn_again then reloads scene "1", while btn_quit
 * closes the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class btn_endgame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //点击重新开始按钮
    public void btn_again()
    {
        // Files 0.csv to 14.csv are each checked before deletion, so a file that was never written
        // is skipped instead of throwing.
        for(int i = 0;i<15;i++)
        {
            string strPath = Application.dataPath + "/" + i + ".csv";

            //删除csv文件
            if (File.Exists(strPath))
            {
                File.Delete(strPath);
            }

        }
        if (File.Exists(Application.dataPath + "/" + "cPosition.csv"))
        {
            File.Delete(Application.dataPath + "/" + "cPosition.csv");
        }
        if (File.Exists(Application.dataPath + "/" + "data.csv"))
        {
            File.Delete(Application.dataPath + "/" + "data.csv");
        }
        if (File.Exists(Application.dataPath + "/" + "event.csv"))
        {
            File.Delete(Application.dataPath + "/" + "event.csv");
        }
        if (File.Exists(Application.dataPath + "/" + "playerCards.csv"))
        {
            File.Delete(Application.dataPath + "/" + "playerCards.csv");
        }
        // MainModel is destroyed so that the reloaded scene does not keep the previous run's
        // object alongside a new one.
        if (GameObject.Find("MainModel"))
        {
            Destroy(GameObject.Find("MainModel"));
        }
        SceneManager.LoadScene("1");
    }

    //关闭窗口
    public void btn_quit()
    {
        for (int i = 0; i < 15; i++)
        {
            string strPath = Application.dataPath + "/" + i + ".csv";

            //删除csv文件
            if (File.Exists(strPath))
            {
                File.Delete(strPath);
            }

        }
        if (File.Exists(Application.dataPath + "/" + "cPosition.csv"))
        {
            File.Delete(Application.dataPath + "/" + "cPosition.csv");
        }
        if (File.Exists(Application.dataPath + "/" + "data.csv"))
        {
            File.Delete(Application.dataPath + "/" + "data.csv");
        }
        if (File.Exists(Application.dataPath + "/" + "event.csv"))
        {
            File.Delete(Application.dataPath + "/" + "event.csv");
        }
        if (File.Exists(Application.dataPath + "/" + "playerCards.csv"))
        {
            File.Delete(Application.dataPath + "/" + "playerCards.csv");
        }
        if (GameObject.Find("MainModel"))
        {
            Destroy(GameObject.Find("MainModel"));
        }
        // Application.Quit does nothing inside the Unity editor, so there the files are deleted
        // but play mode continues.
        Application.Quit();
    }
}
