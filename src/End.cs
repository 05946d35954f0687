using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class End : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The title appears at once, then both buttons grow to full size together over one second.
        Sequence mySequence = DOTween.Sequence();

        Tweener m1 = GameObject.Find("Canvas/Text").GetComponent<Text>().DOText("游戏通关！", 0).SetEase(Ease.Linear);
        Tweener m2 = GameObject.Find("Canvas/btn-again").transform.DOScale(new Vector3(1, 1, 1), 1);
        Tweener m3 = GameObject.Find("Canvas/btn-quit").transform.DOScale(new Vector3(1, 1, 1), 1);

        mySequence.Append(m1);
        mySequence.Append(m2);
        mySequence.Join(m3);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
