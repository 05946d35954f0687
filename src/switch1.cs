/*
 * Loads the scene named "1" whenever goto1 is invoked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class switch1 : MonoBehaviour
{
    public void goto1()
    {
        SceneManager.LoadScene("1");
    }
}
