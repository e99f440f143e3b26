/*
 * One scene star reward: the item, the star progress and its state (collectable, collected or not
 * yet reached). Collecting before enough stars only shows a warning.
 */
using UnityEngine;

public class SceneAwardItem : MonoBehaviour
{
    public SceneAwardInfo sceneAwardInfo;
    public BFMessageBox messageBox;
    public SceneAwardPanel sceneAwardPanel;
    public SlotItem slotItem;
    public TextMesh txt_star;
    public GameObject btnCollect;
    public GameObject collected;

    public void Show()
    {
        var aic = AmountConfig.GetInfo("X", string.Empty, true, true, -1f, 0.5f);
        slotItem.Show(SlotInfo.GenFromItemInfo(sceneAwardInfo.itemInfo, false, aic, string.Empty), 0.667f);
        txt_star.text = sceneAwardInfo.starProgressStr;
        btnCollect.SetActive(!sceneAwardInfo.isCollected);
        collected.SetActive(sceneAwardInfo.isCollected);
    }

    // A successful collect raises onSceneAwardChanged, which redraws the panel's list.
    void OnCollectPress()
    {
        if (!sceneAwardInfo.Collect())
        {
            messageBox.info = BFMessageBoxInfo.GetWarningInfo("Not enough stars", true);
            messageBox.Show();
        }
    }
}
