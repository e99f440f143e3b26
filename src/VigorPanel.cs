/*
 * A panel that shows the player's vigor (stamina): the count against the cap after each server
 * time sync, and while open the time left until the next point comes back.
 */
using UnityEngine;
using System;

public class VigorPanel : Panel
{
    public TextMesh tm_vigor;
    public TextMesh tm_vigorTime;

    public override void Show()
    {
        base.Show();
        ShowSynedVigorRemain();
    }

    protected override void AddDelegate()
    {
        base.AddDelegate();
        UserData.onTimeSynced += ShowSynedVigorRemain;
    }

    protected override void RemoveDelegate()
    {
        base.RemoveDelegate();
        UserData.onTimeSynced -= ShowSynedVigorRemain;
    }

    protected void ShowSynedVigorRemain()
    {
        tm_vigor.text = string.Format("{0}/{1}", UserData.Instance.timeManager.ShowVigor(), UserData.Instance.vigorMax);
    }

    void Update()
    {
        if (!IsOpen)
        {
            return;
        }
        // A point that has come due is counted in, so the countdown runs on to the next one.
        TimeManager tm = UserData.Instance.timeManager;
        if (tm.ShowNextVigorRecover().TotalSeconds <= 0)
        {
            tm.UpdateVigor();
            ShowSynedVigorRemain();
        }
        // Full vigor shows no countdown. Example: 130 seconds left shows 02:10.
        if (tm.ShowVigor() >= UserData.Instance.vigorMax)
        {
            tm_vigorTime.text = string.Empty;
            return;
        }
        TimeSpan span = tm.ShowNextVigorRecover();
        tm_vigorTime.text = string.Format("{0:00}:{1:00}", Math.Max(0, (int)span.TotalMinutes), Math.Max(0, span.Seconds));
    }
}
