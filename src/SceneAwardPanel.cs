/*
 * Lists the current scene's rewards in a scrolling grid, binding each visible cell to one
 * SceneAwardInfo entry. While the panel's delegates are registered, the list is redrawn whenever
 * UserData reports a reward change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneAwardPanel : UIGridWindowContainer
{
    public SceneInfo sceneInfo;
    float itemHeight = 0.94f;

    public tk2dUIScrollableArea scrollArea;

    public DungeonPanel dunPanel;

    public BFMessageBox messageBox;

    public SpriteRenderer title;

    public List<SceneAwardInfo> sceneAwardInfos
    {
        get {
            return sceneInfo.sceneAwardInfos;
        }
    }

    public override void Show()
    {
        base.Show();

        title.sprite = SpriteFactory.GetSpriteByName(Language.GetImageString(sceneInfo.nameImage));
        // Places the title's left edge at x = -1.58 by adding half the sprite's pixel width
        // divided by 100; a 200-pixel title gives -1.58 + 1.0 = -0.58.
        float newX = -1.58f + 0.5f * title.sprite.textureRect.size.x / 100f;
        title.transform.localPosition = new Vector3(newX,title.transform.localPosition.y,0);

        RefreshList();
    }

    public void RefreshList()
    {
        // Scroll length is 0.94 per entry, so 5 rewards give 4.7.
        scrollArea.ContentLength = sceneAwardInfos.Count * itemHeight;
        RefreshGw(0,sceneAwardInfos.Count);
    }

    protected override void OnItemUpdate (Transform t, int index, UIGridWindow gw)
    {
        var cell = t.GetComponent<SceneAwardItem>();
        cell.sceneAwardInfo = sceneAwardInfos[index];
        cell.messageBox = messageBox;
        cell.sceneAwardPanel = this;
        cell.Show();
    }

    protected override void AddDelegate()
    {
        base.AddDelegate();

        UserData.onSceneAwardChanged += RefreshList;
    }
    
    protected override void RemoveDelegate()
    {
        base.RemoveDelegate();

        UserData.onSceneAwardChanged -= RefreshList;
    }

    void Back()
    {
        Hide();
        dunPanel.ShowWithoutEffe();
    }

}
