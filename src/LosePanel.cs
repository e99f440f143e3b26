/*
 * Shown when a round is lost. Reviving pays the dungeon's revive gems, brings the team back to
 * full health and replays the same round on the same tile; leaving goes back to the menu behind
 * the loading fade.
 */
using UnityEngine;

public class LosePanel : Panel
{
    public DungeonInfo dungeonInfo;
    public bool isReviveBattle;

    public TextMesh costTxt;
    public BFMessageBox messageBox;
    public SettleController settleController;
    public SceneLoadingPanel sceneLoadingPanel;

    public override void Show()
    {
        base.Show();
        costTxt.text = dungeonInfo.reviveGem.ToString();
    }

    public void OnRevivePress()
    {
        if (!UserData.Instance.ConsumeDiamond(dungeonInfo.reviveGem, true))
        {
            messageBox.info = BFMessageBoxInfo.GetWarningInfo("Not Enough Gem", true);
            messageBox.Show();
            return;
        }
        Hide();
        Dungeon dungeon = Dungeon.Instance;
        // Only the first round picks a tile, so only there is the flag read.
        isReviveBattle = dungeon.round == 0;
        for (int i = 0; i < Board.MAX_SEATS / 2; i++)
        {
            if (!Board.Instance.heros[i].isNull)
            {
                Board.Instance.heros[i].Revive();
            }
        }
        dungeon.battle.CreateBattle(dungeon.monsterManager.GetEnemies(dungeon.round));
        dungeon.battle.Prepare(dungeon.round);
    }

    public void OnLeavePress()
    {
        Hide();
        sceneLoadingPanel.Show(settleController.BackToMenu);
    }
}
