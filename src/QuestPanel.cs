/*
 * Lists the daily missions held by the quest manager in a scrolling grid. Showing it switches the
 * title and bottom bar to quest mode and rebuilds the list. RefreshList clears the unread-mission
 * marker and, when the daily refresh must be checked, syncs time with home before rebuilding.
 * Collecting a quest also triggers RefreshList through the delegate.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class QuestPanel : UIGridWindowContainer {

    public QuestDetail questDetail;
    public tk2dUIScrollableArea scrollArea;

    public Title title;
    public BottomBar bottom;
    public Home home;
    public BFMessageBox messageBox;
    
    private float itemHeight = 0.94f;

    public List<QuestInfo> questInfos{
        get{
            return UserData.QuestManager.dailyMissionInfos;
        }
    }
	
    public override void Show () {
        base.Show();
        title.ShowQuest();
        bottom.ShowQuest();
        RefreshList();
    }


    public void RefreshList(){
        UserData.Instance.awardManager.ClearUnreadMission();
        if(UserData.Instance.awardManager.ShouldCheckDailyMissionRefresh){
            // The rebuild waits for the time sync callback; its result argument is ignored.
            home.SynTime(success=>{
                Refresh(); 
            });
        }else{
            Refresh(); 
        }
        
    }

    void Refresh(){
        // Content length is the row count times 0.94, so 5 quests give 4.7. The scroll jumps back
        // to the top on every rebuild.
        scrollArea.ContentLength = questInfos.Count * itemHeight;
        scrollArea.Value = 0;
        RefreshGw(0, questInfos.Count);
    }

    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw){
        var slotItem = t.GetComponent<QuestItem>();
        slotItem.questInfo = questInfos[index];
        slotItem.questDetail = questDetail;
        slotItem.Show();
    }
		
    protected override void AddDelegate(){
        base.AddDelegate();
        UserData.onQuestCollected += RefreshList;
    }
		
    protected override void RemoveDelegate(){
        base.RemoveDelegate();
        UserData.onQuestCollected -= RefreshList;
    }

    /// <summary>
    /// Reverses Show: closes this panel and its title entry and bars, then shows home.
    /// </summary>
    void Back(){
        Hide();
        title.PopStack();
        title.Hide();
        bottom.Hide();
        home.Show();
    }

    void OnDailyPress(){
        bottom.SetBtnBg(7);
    }

    /// <summary>
    /// Highlights the achievement tab but only shows a notice; the list still shows daily missions.
    /// </summary>
    void OnAchievementPress(){
        bottom.SetBtnBg(8);
        messageBox.info = BFMessageBoxInfo.GetWarningInfo("Coming Soon", false);
        messageBox.Show();
    }
}
