/*
 * The bottom bar of the menu screens: one group of buttons per screen, the highlighted tab
 * (SetBtnBg) and the hero list's sort order, which its sort button steps through.
 */
using UnityEngine;
using SideMenu;

public class BottomBar : MonoBehaviour
{
    public GameObject content;
    public GameObject heroPanelBtns;
    public GameObject heroDetailBtns;
    /// Upgrade buttons of the detail view, offered for heroes only.
    public GameObject heroOnlyBtns;
    public GameObject chooseHeroBtns;
    public GameObject secClassBtns;
    public GameObject shopBtns;
    public GameObject questBtns;
    public GameObject bagBtns;
    /// Selected backgrounds of the tab buttons, by tab index.
    public GameObject[] btnBgs;
    public TextMesh sortTxt;
    public HeroPanel heroPanel;

    public SortType sortType;

    public void ShowInHeroPanel()
    {
        Show(heroPanelBtns);
        sortTxt.text = Language.GetString(sortType.ToString());
    }

    public void ShowInHeroDetail(bool isHero)
    {
        Show(heroDetailBtns);
        heroOnlyBtns.SetActive(isHero);
    }

    public void ShowInChoseHero()
    {
        Show(chooseHeroBtns);
    }

    public void ShowInSecClass()
    {
        Show(secClassBtns);
    }

    public void ShowShop()
    {
        Show(shopBtns);
    }

    public void ShowQuest()
    {
        Show(questBtns);
    }

    public void ShowBag()
    {
        Show(bagBtns);
    }

    public void Hide()
    {
        content.SetActive(false);
    }

    public void SetBtnBg(int index)
    {
        for (int i = 0; i < btnBgs.Length; i++)
        {
            btnBgs[i].SetActive(i == index);
        }
    }

    private void Show(GameObject group)
    {
        content.SetActive(true);
        heroOnlyBtns.SetActive(false);
        GameObject[] groups = { heroPanelBtns, heroDetailBtns, chooseHeroBtns, secClassBtns, shopBtns, questBtns, bagBtns };
        foreach (GameObject go in groups)
        {
            go.SetActive(go == group);
        }
    }

    void OnSortPress()
    {
        sortType = (SortType)(((int)sortType + 1) % System.Enum.GetValues(typeof(SortType)).Length);
        sortTxt.text = Language.GetString(sortType.ToString());
        heroPanel.RefreshList(UserData.Instance.GetHeroList(sortType));
        heroPanel.CreateEmptyCardStock();
    }
}
