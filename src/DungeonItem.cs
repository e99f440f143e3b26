/*
 * Shows one dungeon card: its name coloured by difficulty, vigor cost, earned stars and lock
 * state. A grid beneath lists either drop loots or monsters, following the dungeon panel's toggle.
 * A tap passes an index taken from the object's name to the panel's battle handler, its sweep
 * button to the panel's sweep handler.
 */
using UnityEngine;

public class DungeonItem : UIGridWindowContainer
{
    public DungeonInfo dunInfo;
    public DungeonPanel dunPanel;
    public SpecialDunPanel specialDunPanel;
    public TextMesh dunName;
    public TextMesh vigorCostTxt;
    public GameObject[] stars;
    public GameObject unlockStuff;
    public GameObject locked;
    public GameObject mask;

    public override void Show()
    {
        RemoveDelegate();
        base.Show();
        
        ShowStars();
        dunName.text = dunInfo.name;
        dunName.color = GameData.gameConfig.dungeonNameColors[dunInfo.difficulty];
        vigorCostTxt.text = dunInfo.vigor.ToString ();
        unlockStuff.SetActive(dunInfo.unlocked);
        locked.SetActive(!dunInfo.unlocked);
        mask.SetActive(!dunInfo.unlocked);
        // The item count follows the same toggle that OnItemUpdate checks, so each index comes
        // from the list being shown.
        RefreshGw(0, dunPanel.showDungeonDropInfos ? dunInfo.loots.Count : dunInfo.monsters.Count);
    }

 
    protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
    {
        var slotItem = t.GetComponent<SlotItem>();
        if (dunPanel.showDungeonDropInfos)
        {
            var aic = AmountConfig.GetInfo(string.Empty, string.Empty, true, false, -1f, 0.6f);
            slotItem.slotInfo = SlotInfo.GenFromLoot(dunInfo.loots[index], false, aic);
        }
        else
        {
            slotItem.slotInfo = SlotInfo.GenFromHeroInfo(dunInfo.monsters[index], false, false, true, false);
        }
        slotItem.SetSortingLayer("DungeonItem");
        slotItem.SetScale(0.667f);
        slotItem.Show();
    }

    // 剧情按钮点击
    public void OnPress ()
    {
        // The index is the last character of the object's name, read as a single digit. Example: a
        // name ending in "3" gives 3. Only 0 to 9 are possible, and a name that does not end in a
        // digit makes Parse throw.
        int index = int.Parse (gameObject.name[gameObject.name.Length-1].ToString ());
        dunPanel.OnBattlePress (index);
    }

    // The sweep button takes the index the same way.
    public void OnSweepPress ()
    {
        dunPanel.OnSweepPress (int.Parse (gameObject.name[gameObject.name.Length-1].ToString ()));
    }

    private void ShowStars ()
    {
        for (int i = 0; i<stars.Length; i++)
        {
            // The first record stars light up. Example: a record of 2 with three star objects
            // activates the first two.
            stars[i].SetActive (i <dunInfo.record);
        }
    }
}
