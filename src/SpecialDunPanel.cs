/*
 * Shows event dungeons as two grids: gws[0] holds one tab per open special scene, and gws[1] lists
 * the dungeons of the selected scene. Show clears both grids, syncs time through home, and then
 * plays the move-in effect before building the tabs and selecting the first. A tab press stores
 * sceneIndex, and every dungeon lookup reads the scene at that index with its difficulty reset to
 * 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpecialDunPanel : DungeonPanel
{
  public Home home;
  List<SceneInfo> _sceneInfos;
  
  int sceneIndex = 0;
  List<SpecialSceneTabItem> _tabItems;
  List<SceneInfo> sceneInfos
  {
    get
    {
      // The open scenes are filtered once and cached for the panel's lifetime, so scenes that open
      // later do not show up here.
      if (_sceneInfos == null)
      {
        _sceneInfos = UserData.Instance.sceneMgr.specialSceneInfos.FindAll((SceneInfo scene) =>
        {
          return scene.isOpen;
        });
      }
      return _sceneInfos;
    }
  }

  SceneInfo currSceneInfo
  {
    get
    {
      // Also writes the inherited sceneInfo field, so base DungeonPanel code sees the selected
      // scene.
      sceneInfo = sceneInfos[sceneIndex];
      return sceneInfo;
    }
  }

  List<DungeonInfo> specialDunInfos
  {
    get
    {
      //specialSceneInfo is always normal
      currSceneInfo.SelectDifficulty(0);
      return currSceneInfo.dungeonInfos;
    }
  }
  List<SpecialSceneTabItem> tabItems
  {
    get
    {
      if (_tabItems == null)
      {
        _tabItems = new List<SpecialSceneTabItem>();
        // The tab components are collected once from the grid's pooled items; tab indices assume
        // the grid has an item per open scene.
        gws[0].grid.items.ForEach((Transform t) =>
        {
          _tabItems.Add(t.GetComponent<SpecialSceneTabItem>());
        });

      }
      return _tabItems;
    }
  }

  public override void Show()
  {
    content.SetActive(true);
    RemoveDelegate();
    AddDelegate();
    RefreshGw(0, 0);
    RefreshGw(1, 0);
    // Tabs appear whether or not the sync succeeded, because the callback ignores its flag.
    home.SynTime((bool b) =>
    {
      StartCoroutine(inOutEffeGenerator.ShowEffe(InOutType.moveIn, () =>
      {
        ShowTabs();
        OnTabPress(0);
      }));
    });
  }

  void RefreshDunList(int index)
  {
    sceneIndex = index;
    // For example, 4 dungeons give a content length of 4 * itemHeight + 0.1; scrolling resets to
    // the top.
    scrollable.ContentLength = itemHeight * specialDunInfos.Count + (0.1f);//0.1f is extra wide
    scrollable.Value = 0;

    RefreshGw(1, specialDunInfos.Count);
  }

  protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
  {
    if (gw == gws[1])
    {
      DungeonItem item = t.GetComponent<DungeonItem>();
      item.dunInfo = specialDunInfos[index];
      item.dunPanel = this;
      item.Show();
    }
    else if (gw == gws[0])
    {
      SpecialSceneTabItem item = t.GetComponent<SpecialSceneTabItem>();
      item.index = index;
      item.sceneInfo = sceneInfos[index];
      item.specialDunPanel = this;
      item.Show();
    }
  }

  void ShowTabs()
  {
    RefreshGw(0, sceneInfos.Count);
  }

  void ShowTabSelected(int index)
  {
    tabItems.ForEach((SpecialSceneTabItem sceneTab) =>
    {
      sceneTab.ShowSelected(false);
    });
    tabItems[index].ShowSelected(true);
  }

  void OnDunDropPress()
  {
    // Toggles the inherited drop-info display, then rebinds the dungeon list so the items redraw.
    showDungeonDropInfos = !showDungeonDropInfos;
    RefreshGw(1, specialDunInfos.Count);
  }

  // The tab's run count changes with the sweep.
  public override void OnSweepPress(int index)
  {
    base.OnSweepPress(index);
    tabItems[sceneIndex].Show();
  }

  public void OnTabPress(int index)
  {
    ShowTabSelected(index);
    RefreshDunList(index);
  }
}
