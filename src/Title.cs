/*
 * The title bar over the menu screens. It keeps a stack of the screens opened one over another:
 * ShowInX(false) pushes screen X, ShowInX(true) is a Back that pops the top screen and shows the
 * one under it. currPanel is the screen on top.
 */
using UnityEngine;
using System.Collections.Generic;

public class Title : MonoBehaviour
{
    public enum Panel
    {
        home,
        heroPanel,
        chooseHero,
        teamManager,
        gallery,
        shop,
        summon,
        quest,
        bag,
    }

    public GameObject content;
    public TextMesh titleTxt;
    public Panel currPanel;

    private List<Panel> stack = new List<Panel>();

    public void ShowInHeroPanel(bool popStack)
    {
        Show(Panel.heroPanel, popStack);
    }

    public void ShowInChoseHero(bool popStack)
    {
        Show(Panel.chooseHero, popStack);
    }

    public void ShowInTeam(bool popStack)
    {
        Show(Panel.teamManager, popStack);
    }

    public void ShowInGallery()
    {
        Show(Panel.gallery, false);
    }

    public void ShowInShop()
    {
        Show(Panel.shop, false);
    }

    public void ShowInSummon()
    {
        Show(Panel.summon, false);
    }

    public void ShowQuest()
    {
        Show(Panel.quest, false);
    }

    public void ShowInBag()
    {
        Show(Panel.bag, false);
    }

    public void PopStack()
    {
        if (stack.Count > 0)
        {
            stack.RemoveAt(stack.Count - 1);
        }
        currPanel = stack.Count > 0 ? stack[stack.Count - 1] : Panel.home;
        titleTxt.text = Language.GetString(currPanel.ToString());
    }

    public void Hide()
    {
        content.SetActive(false);
    }

    private void Show(Panel panel, bool popStack)
    {
        if (popStack)
        {
            PopStack();
        }
        else if (stack.Count == 0 || stack[stack.Count - 1] != panel)
        {
            stack.Add(panel);
            currPanel = panel;
        }
        content.SetActive(true);
        titleTxt.text = Language.GetString(currPanel.ToString());
    }
}
