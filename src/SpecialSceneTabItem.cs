/*
 * One tab of the event-dungeon panel: the scene's name and today's remaining runs. A tap selects
 * it in the panel.
 */
using UnityEngine;

public class SpecialSceneTabItem : MonoBehaviour
{
    public int index;
    public SceneInfo sceneInfo;
    public SpecialDunPanel specialDunPanel;
    public TextMesh txt_name;
    public TextMesh txt_farm;
    public GameObject selected;

    public void Show()
    {
        txt_name.text = sceneInfo.name;
        txt_farm.text = sceneInfo.farmStr;
    }

    public void ShowSelected(bool isSelected)
    {
        selected.SetActive(isSelected);
    }

    public void OnPress()
    {
        specialDunPanel.OnTabPress(index);
    }
}
