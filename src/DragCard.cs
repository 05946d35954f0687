/*
 * Lets a hand card be dragged and then either played or sent back when released. Drag start
 * records where the card sat, dragging enlarges it and makes it follow the pointer, and drag end
 * reads the card's name, star and category from its children. A played card is destroyed and its
 * effects are requested from the CreateCard component on FaPai. A refused card returns to cardPool
 * and shows the Tip box, which showTip hides again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class DragCard : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Local position at drag start; it is restored when the play is refused.
    /// </summary>
    private Vector3 startPosition;//起始位置
    private Vector3 scale;
    void Start()
    {
        scale = transform.localScale;//原始大小
    }
    #region 拖动卡牌
    public void OnBeginDrag(PointerEventData eventData)//开始拖动确定起始位置
    {
        startPosition = transform.localPosition;//获取开始位置
        
    }

    public void OnDrag(PointerEventData eventData)//正在拖动
    {
        // Scaling from the stored original keeps the size from compounding: a (1,1,1) card stays
        // at (1.5,1.5,1.5) however many drag events arrive.
        transform.localScale = scale * 1.5f;//比之前增大150%
        transform.position = Input.mousePosition;//卡牌随鼠标移动
    }

    public void OnEndDrag(PointerEventData eventData)//拖动结束
    {
        transform.position = Input.mousePosition;//把卡牌移动到鼠标拖动点
        transform.localScale = scale;//大小变回原始大小

        string cardName = transform.GetChild(1).GetChild(1).GetComponent<Text>().text;//name名字
        string starName = transform.GetChild(1).GetChild(3).GetComponent<Image>().sprite.name;//卡片星级
        string category = transform.GetChild(1).GetChild(0).GetComponent<Text>().text;//卡片分类
        int star = 0;//卡片星级

        // Any sprite name other than Star_0 to Star_3 leaves star at 0.
        if(starName == "Star_0")
        {
            star = 0;
        }else if(starName == "Star_1")
        {
            star = 1;
        }else if(starName == "Star_2")
        {
            star = 2;
        }
        else if (starName == "Star_3")
        {
            star = 3;
        }

        int haveMana = int.Parse(GameObject.Find("Canvas/Text-魔力").GetComponent<Text>().text);//当前魔力值

        // Cost by category: attack 0, shield or heal 1, special 2, and 0 for an unknown category.
        // Here the cost is only compared with the mana text, not subtracted.
        int mana = 0;
        if(category == "攻击牌")
        {
            mana = 0;
        }
        else if(category == "护盾牌" || category == "治疗牌")
        {
            mana = 1;
        }else if(category == "特殊效果")
        {
            mana = 2;
        }

        // A card is played only when it is dropped with a local y above -10 and there is enough
        // mana. For example, with 1 mana a 特殊效果 card (cost 2) is refused wherever it is dropped.
        if(transform.localPosition.y > -10 && haveMana >= mana)
        {
            // Destroy takes effect at the end of the frame, so the calls below still run.
            CardDisAppear();//卡牌消失
            GameObject.Find("FaPai").GetComponent<CreateCard>().IsFuZ(cardName, star);//执行复制

            // In this mode the ten listed cards go through IsNuoHuo and PaiXu without
            // playerAttack. 抽卡 skips PaiXu in both modes, and every other card gets all three
            // calls.
            if (CreateCard.isNuoHuo == 1)//诺荷的界面已经打开，开启说明和呢荷独立
            {
                if (cardName == "普通攻击" || cardName == "殉道之剑" || cardName == "处决" || cardName == "回光" || cardName == "吸血" || cardName == "穿刺攻击" || cardName == "法杖" || cardName == "恶作剧" || cardName == "致命武器" || cardName == "运气")
                {
                    GameObject.Find("FaPai").GetComponent<CreateCard>().IsNuoHuo(cardName, star);//诺荷执行
                    GameObject.Find("FaPai").GetComponent<CreateCard>().PaiXu();//开始排序，发牌

                }
                else if (cardName == "抽卡")
                {
                    GameObject.Find("FaPai").GetComponent<CreateCard>().IsNuoHuo(cardName, star);//诺荷执行
                    GameObject.Find("FaPai").GetComponent<CreateCard>().playerAttack(cardName, star);//卡牌能力发动
                }
                else
                {
                    GameObject.Find("FaPai").GetComponent<CreateCard>().IsNuoHuo(cardName, star);//诺荷执行
                    GameObject.Find("FaPai").GetComponent<CreateCard>().playerAttack(cardName, star);//卡牌能力发动
                    GameObject.Find("FaPai").GetComponent<CreateCard>().PaiXu();//开始排序，发牌
                }
            }
            else
            {
                if (cardName == "抽卡")
                {
                    GameObject.Find("FaPai").GetComponent<CreateCard>().playerAttack(cardName, star);//卡牌能力发动
                }
                else
                {
                    GameObject.Find("FaPai").GetComponent<CreateCard>().playerAttack(cardName, star);//卡牌能力发动
                    GameObject.Find("FaPai").GetComponent<CreateCard>().PaiXu();//开始排序，发牌
                }
            }

        }
        else//卡牌发动失败
        {
            transform.localPosition = startPosition;//回到起始卡牌
            transform.SetParent(GameObject.Find("Canvas/cardPool").transform);

            // The sibling index comes from the Text_Layer label; int.Parse throws if that label
            // does not hold an integer.
            int needLayer = int.Parse(GameObject.Find("Canvas/Text_Layer").GetComponent<Text>().text);//重新改变层级
            transform.SetSiblingIndex(needLayer);//层级调到第一卡

            GameObject.Find("Canvas/Tip").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);//显示tip框

            // Tip is shown at full scale now, and showTip sets its x scale to 0 after 0.7 s.
            Invoke(nameof(showTip),.7f);
        }
    }

    #endregion

    #region Tip框

    public void showTip()
    {
        GameObject.Find("Canvas/Tip").GetComponent<RectTransform>().localScale = new Vector3(0 , 1, 1);//关闭tip文字框
    }

    #endregion

    #region CardDisappear 卡牌消失
    public void CardDisAppear()
    {
        Destroy(transform.gameObject);//删除正在使用的卡牌
    }
    #endregion
}
