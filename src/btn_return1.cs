/*
 * Loads scene "1" and then calls MainModel.Data.Pos with "save"; LoadScene takes effect after the
 * current frame, so that call still runs first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class btn_return1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //切换回首页场景
    public void return1()
    {
        SceneManager.LoadScene("1");
        MainModel.Data.Pos("save");
    }
}
