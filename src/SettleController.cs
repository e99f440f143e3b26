/*
 * The settle screen after a won dungeon: stars, coins and player exp, a reward box for each picked
 * loot, and an exp bar for each hero of the team, who gain the dungeon's hero exp here. Winning
 * the first dungeon finishes the new-game guide. The player then fights the dungeon again (for its
 * vigor; the battle keeps its tile) or goes back to the menu behind the loading fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettleController : Panel
{
    public List<Loot> pickedLoots;
    public int pickedCoins;
    public int stars;
    public DungeonInfo dungeonInfo;
    public bool isFightAgain;

    public Home home;
    public SceneLoadingPanel sceneLoadingPanel;
    public BFMessageBox messageBox;
    public GameObject[] starObjs;
    public TextMesh coinsTxt;
    public TextMesh expTxt;
    public GameObject fightAgainBtn;
    public RewardBoxItem[] rewardBoxes;
    public HeroUpgradeItem[] heroUpgradeItems;
    public float lootHeight = 1.2f;
    public float lootDuration = 0.3f;

    public override void Show()
    {
        base.Show();

        if (Dungeon.Instance.IsFromGuide)
        {
            Singleton<GuideManager>.Instance.CompleteGuide(GuideDefines.NewGameGuide);
        }
        fightAgainBtn.SetActive(!Dungeon.Instance.IsFromGuide);

        for (int i = 0; i < starObjs.Length; i++)
        {
            starObjs[i].SetActive(i < stars);
        }
        coinsTxt.text = pickedCoins.ToString();
        expTxt.text = string.Format("+{0}", dungeonInfo.exp);

        int lootCount = pickedLoots == null ? 0 : pickedLoots.Count;
        for (int i = 0; i < rewardBoxes.Length; i++)
        {
            rewardBoxes[i].gameObject.SetActive(i < lootCount);
            if (i < lootCount)
            {
                rewardBoxes[i].loot = pickedLoots[i];
                rewardBoxes[i].Show();
                StartCoroutine(OpenBox(rewardBoxes[i], lootDuration * i));
            }
        }

        List<HeroInfo> heroes = Board.Instance.GetActiveHeroInfo();
        for (int i = 0; i < heroUpgradeItems.Length; i++)
        {
            heroUpgradeItems[i].gameObject.SetActive(i < heroes.Count);
            if (i < heroes.Count)
            {
                heroUpgradeItems[i].Init(heroes[i], dungeonInfo.heroExp);
                heroes[i].data.AddExp(dungeonInfo.heroExp);
                heroUpgradeItems[i].Show();
            }
        }
        UserData.Save();
    }

    IEnumerator OpenBox(RewardBoxItem box, float delay)
    {
        box.SetLight(false);
        box.ShowLoot(new Vector3(0, lootHeight, 0));
        yield return StartCoroutine(box.ShowLootFall(lootDuration));
        yield return new WaitForSeconds(delay);
        box.ShowLootRaise(lootDuration, lootHeight);
        box.SetLight(true);
    }

    public void FightAgain()
    {
        if (!UserData.Instance.ConsumeVigor(dungeonInfo.vigor))
        {
            messageBox.info = BFMessageBoxInfo.GetWarningInfo("Not enough vigor", true);
            messageBox.Show();
            return;
        }
        isFightAgain = true;
        Dungeon.Instance.CreateDungeon();
    }

    public void OnBackPress()
    {
        sceneLoadingPanel.Show(BackToMenu);
    }

    public void BackToMenu()
    {
        Hide();
        home.dungeonRoot.SetActive(false);
        home.menuRoot.SetActive(true);
        home.Show();
    }
}
