/*
 * Shows one quest's name, description and progress, plus its rewards while it is not yet
 * collected. Confirm collects the reward when allowed, refreshes the quest list and closes the
 * detail view in every case.
 */
using UnityEngine;

public class QuestDetail : Panel {

    public QuestInfo questInfo;
    public SpriteRenderer[] icos;
    public TextMesh[] awards;
    public TextMesh title;
    public TextMesh detail;
    public TextMesh amount1;
    public TextMesh amount2;
    public TextMesh progress;
    public QuestPanel questPanel;
    public Vector3 leftPos;
    public Vector3 centerPos;

    public override void Show () {
        base.Show();

        title.text = questInfo.name;
        detail.text = questInfo.detail;
        progress.text = questInfo.progressStr;

        // Hides every icon and label first; an uncollected quest then enables one pair per award
        // entry by index. The award map must not have more entries than there are icons and labels.
        icos.ApplyAllItem((o)=>o.gameObject.SetActive(false));
        awards.ApplyAllItem((o)=>o.gameObject.SetActive(false));
        if(!questInfo.isCollected){
            questInfo.awardMap.ApplyAllItem((kvp, index)=>{
                icos[index].gameObject.SetActive(true);
                awards[index].gameObject.SetActive(true);
                icos[index].sprite = SpriteFactory.GetSpriteByName(kvp.Key);
                awards[index].text = kvp.Value.ToString();
            });
        }
    }

    void Confirm(){
        if(questInfo.canCollect){
            MasterAudio.PlaySound("se-reward-coin");
            questInfo.Collect();
            questPanel.RefreshList();
        }
        // Runs whether or not anything was collected.
        Hide();
    }

    /// <summary>
    /// Collects without the canCollect check and without the coin sound.
    /// </summary>
    public void TestConfirm(){
        questInfo.Collect();
        questPanel.RefreshList();
        Hide();
    }
}
