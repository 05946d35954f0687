/*
 * Plays an intro: the bug moves to (-5.65,0), then rect moves to (3,0), each over one linear
 * second. The button animation stays paused until rect is at or below y 0; then the dialogue
 * shrinks, the prompt text changes and the animation resumes, repeating these assignments each
 * frame after that.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Scene2 : MonoBehaviour
{
    public Text mytext;
    public Transform bug;
    public Transform rect;
    public Animator anim_btn;
    void Start()
    {
        anim_btn.speed = 0;
        Sequence sequence = DOTween.Sequence();
        Tweener bugMove = bug.DOMove(new Vector3(-5.65f, 0, 0), 1f).SetEase(Ease.Linear);
        Tweener rectMove = rect.DOMove(new Vector3(3f, 0, 0), 1f).SetEase(Ease.Linear);
        sequence.Append(bugMove);
        sequence.Append(rectMove);
    }
    
    void Update()
    {
        if (rect.position.y <= 0)
        {
            GameObject.Find("Canvas/Dialogue_Image").GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.4f, 1f);
            mytext.text = "点击抽卡按钮，获取初始卡牌";
            anim_btn.speed = 1;
        }
    }
}
