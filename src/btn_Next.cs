/*
 * Loads scene 3 on click. Only while the button is interactable, hovering sets a larger scale with
 * sprites[1] and leaving sets a smaller one with sprites[0], so sprites needs at least two
 * entries.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class btn_Next : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image image;
    public Sprite[] sprites;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void goto3()
    {
        SceneManager.LoadScene("3");
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
        // A disabled button keeps whatever scale and sprite it had.
        if (transform.GetComponent<Button>().interactable)
        {
            transform.localScale = new Vector3(0.35f, 0.35f, 1);
            image.sprite = sprites[1];
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        
        if (transform.GetComponent<Button>().interactable)
        {
            transform.localScale = new Vector3(0.3f, 0.3f, 1);
            image.sprite = sprites[0];
        }
    }
}
