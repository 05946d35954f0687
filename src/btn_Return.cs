/*
 * Loads scene 1 on click, and grows the button from 0.3 to 0.35 scale while the pointer is over
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class btn_Return : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
    
    void Start()
    {

    }

    void Update()
    {
        
    }
    public void goto1()
    {
        SceneManager.LoadScene("1");
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.localScale = new Vector3(0.35f, 0.35f, 1);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = new Vector3(0.3f, 0.3f, 1);
        
    }
}
