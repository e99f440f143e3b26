/*
 * The world map: one button per normal scene, in id order, each with its name and a lock that is
 * shown until the scene opens. Clicking a scene (SimulateClickScene, also what the buttons send)
 * opens its dungeon list; a special scene id opens the event dungeons instead.
 */
using UnityEngine;

public class MapPanel : Panel
{
    public Home home;
    public DungeonPanel dungeonPanel;
    public SpecialDunPanel specialDunPanel;
    public TextMesh[] sceneNames;
    public GameObject[] sceneLocks;

    public override void Show()
    {
        base.Show();
        var sceneInfos = UserData.Instance.sceneMgr.normalSceneInfos;
        for (int i = 0; i < sceneLocks.Length; i++)
        {
            bool exists = i < sceneInfos.Count;
            sceneNames[i].text = exists ? sceneInfos[i].name : string.Empty;
            sceneLocks[i].SetActive(!exists || !sceneInfos[i].isOpen);
        }
    }

    public void SimulateClickScene(int sceneId)
    {
        SceneInfo sceneInfo = SceneInfo.GetInfo(sceneId);
        if (sceneInfo == null || !sceneInfo.isOpen)
            return;
        Hide();
        if (sceneInfo.isSpecial)
        {
            specialDunPanel.Show();
        }
        else
        {
            dungeonPanel.sceneInfo = sceneInfo;
            dungeonPanel.Show();
        }
    }

    void Back()
    {
        Hide();
        home.Show();
    }
}
