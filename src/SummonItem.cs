/*
 * One summon book button: its price (or free), the books of its kind in the bag and, for the golden
 * book, the wait until it is free again, drawn from the panel's countdown. A press summons.
 */
using UnityEngine;

public class SummonItem : MonoBehaviour
{
    public Model.SummonBookType sType;
    public SummonPanel summonPanel;

    public TextMesh costTxt;
    public TextMesh bookTxt;
    public GameObject remainRoot;
    public TextMesh remainTxt;

    UserData.SummonBookManager manager
    {
        get
        {
            return UserData.Instance.summonBookManager;
        }
    }

    public void Show()
    {
        costTxt.text = manager.IsFree(sType) ? Language.GetString("Free") : manager.GetDesc(sType).costGem.ToString();
        bookTxt.text = "X" + manager.GetBookCount(sType);
        ShowSummonRemainTime(sType == Model.SummonBookType.goldenBook && manager.GetRemainTime() > 0);
    }

    public void ShowSummonRemainTime(bool show)
    {
        remainRoot.SetActive(show);
        if (show)
            remainTxt.text = summonPanel.RemainTimeStr;
    }

    void Update()
    {
        if (remainRoot.activeSelf)
            remainTxt.text = summonPanel.RemainTimeStr;
    }

    void OnPress()
    {
        summonPanel.Summon(this);
    }
}
