/*
 * Battle pause menu. Show freezes game time. Hide restores the time scale to 3 or 1, depending on
 * the speed-up setting.
 */
using UnityEngine;
using Model;

public class BattleSettings : Panel {

	public BFMessageBox messageBox;
	public SettleController settleController;
	public SceneLoadingPanel sceneLoadingPanel;
	public BattlePrepareController battlePrepare;

	public override void Show () {
		base.Show();
		Time.timeScale = 0;
	}

	public override void Hide () {
		base.Hide();
		Time.timeScale = UserData.Instance.isSpeedup ? 3 : 1;
	}

	private void OnExitPress () {
		messageBox.info = BFMessageBoxInfo.GetInfo(MessageBoxType.btnX2 | MessageBoxType.customAction, "Warning",
			Language.GetString("Exit Game Confirm"), "Yes", "No");
		messageBox.action = () => {
			if (Time.timeScale != 1) {
				Time.timeScale = 1;
			}
			// This calls base.Hide rather than Hide, so the time scale stays at 1 while leaving
			// battle instead of going back to the speed-up value.
			base.Hide();
			AnimationPackage.Clear();
			battlePrepare.ClearTweenComponentList();
			// The dungeon is read and BackToMenu is called only once the loading panel reports it
			// is shown.
			sceneLoadingPanel.Show(() => {
				settleController.dungeonInfo = Singleton<Dungeon>.Instance.dungeonInfo;
				settleController.BackToMenu();
			});
		};
		messageBox.Show();
	}
	
	private void OnResumePress () {
		Hide();
	}
}
