/*
 * Leaves the fight by loading scene 3; MainModel's object persists across the load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class btn_closeFight : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void closeFight()
    {     
        SceneManager.LoadScene("3");
    }
}
