/*
 * Copies every displayed stat from the model into named UI texts and fills the health and
 * experience bars. It takes the model as its argument, matching the signature MainModel's update
 * listeners use.
 */
using UnityEngine;

public class MainView : MonoBehaviour
{
    public void UpdateInfo(MainModel data) {
        GameObject.Find("Canvas/Text-金币").GetComponent<UnityEngine.UI.Text>().text = data.Coins.ToString();
        GameObject.Find("Canvas/Text-能量").GetComponent<UnityEngine.UI.Text>().text = data.Energy.ToString();
        GameObject.Find("Canvas/Text-手牌数").GetComponent<UnityEngine.UI.Text>().text = data.HandCard.ToString();
        GameObject.Find("Canvas/血条/Text").GetComponent<UnityEngine.UI.Text>().text = data.HealthPoint.ToString() + "/" + data.HealthMax.ToString();
        GameObject.Find("Canvas/经验条/Text").GetComponent<UnityEngine.UI.Text>().text = data.Exp.ToString() + "/" + data.ExpMax.ToString();
        // The fill is the ratio as a float, e.g. 15 of 20 health gives 0.75; the cast avoids
        // integer division, which would give 0.
        GameObject.Find("Canvas/血条/healthBar").GetComponent<UnityEngine.UI.Image>().fillAmount = (float)data.HealthPoint / data.HealthMax;
        GameObject.Find("Canvas/经验条/expBar").GetComponent<UnityEngine.UI.Image>().fillAmount =(float)data.Exp / data.ExpMax;
        GameObject.Find("Canvas/Text-剩余事件").GetComponent<UnityEngine.UI.Text>().text = "剩余事件：" + data.eventList.Count.ToString();
        GameObject.Find("Canvas/Text-剩余怪物").GetComponent<UnityEngine.UI.Text>().text = "剩余：" + data.MonsterCount.ToString();
    }
  
}
