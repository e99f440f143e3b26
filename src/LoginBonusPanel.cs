/*
 * The 21-day login calendar: each cell shows its day's reward, with the gained days marked and
 * today's highlighted while it waits. Tapping today's cell claims it, once a day.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginBonusPanel : UIGridWindowContainer
{
    public Home home;
    public BFMessageBox messageBox;

    List<LoginBonusInfo> infos;

    public override void Show()
    {
        base.Show();
        UserData.Instance.loginBonusManager.CheckMonth();
        Refresh();
    }

    void Refresh()
    {
        infos = LoginBonusInfo.CreateInfos();
        RefreshGw(0, infos.Count);
    }

    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
    {
        LoginBonusInfo info = infos[index];
        var slotItem = t.GetComponent<SlotItem>();
        var aic = AmountConfig.GetInfo("X", string.Empty, true, true, -1f, 0.5f);
        slotItem.slotInfo = SlotInfo.GenFromItemInfo(info.itemInfo, false, aic, string.Empty);
        slotItem.Show();
        // The cell template carries a "gained" mark and a "today" highlight.
        t.Find("gained").gameObject.SetActive(info.isGained);
        t.Find("today").gameObject.SetActive(info.waitingForGain);
    }

    protected override void OnItemTap(Transform t, int index, UIGridWindow gw)
    {
        LoginBonusInfo info = infos[index];
        if (info.waitingForGain && UserData.Instance.loginBonusManager.Gain())
        {
            MasterAudio.PlaySound("se-reward-coin");
            messageBox.info = BFMessageBoxInfo.GetWarningInfo(string.Format("{0} X{1}", info.itemInfo.name, info.amount), false);
            messageBox.Show();
            Refresh();
            home.RefreshUI();
        }
        base.OnItemTap(t, index, gw);
    }

    void Close()
    {
        Hide();
    }
}
