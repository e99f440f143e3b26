/*
 * One daily quest row: its title with progress, a progress bar and the collectable or collected
 * mark. A press opens the quest detail, where a finished quest is collected.
 */
using UnityEngine;

public class QuestItem : MonoBehaviour
{
    public QuestInfo questInfo;
    public QuestDetail questDetail;

    public TextMesh title;
    public Transform bar;
    public GameObject canCollect;
    public GameObject collected;

    public void Show()
    {
        title.text = questInfo.name + " " + questInfo.progressStr;
        bar.localScale = new Vector3(Mathf.Min(1f, questInfo.progressFloat), 1f, 1f);
        canCollect.SetActive(questInfo.canCollect);
        collected.SetActive(questInfo.isCollected);
    }

    void OnPress()
    {
        questDetail.questInfo = questInfo;
        questDetail.Show();
    }
}
