/*
 * Lists heroes in a grid for two callers: choosing a hero to add to the team, or choosing a
 * class-up material for secClass. The mode is never stored. OnItemUpdate, OnItemTap and Hide each
 * work it out from whether secClass's content is active. Material mode reads the materials array;
 * team mode reads infos, which RefreshList fills. Tapping a team hero opens heroDetail and records
 * the hero in currHero, which AddConfirm then passes to teamManage.Confirm.
 */
using UnityEngine;
using Model;
using SideMenu;

public class ChoseHero : ListContainer {

	// Prepare material heroes of secClass.
	public HeroInfo[] materials;

	public TeamManage teamManage;
	/// Whether the panel is called by SecClassPanel
	private bool isSecClassCalled {
		get {
			return secClass.content.activeInHierarchy;
		}
	}
	/// HeroDetail content.
	public GameObject detailContent;
	/// The Add button.
	public GameObject detailAdd;
	
	public BottomBar bottom;
	public Title title;

	public void ShowForTeamMange () {
		base.Show();
		detailContent.SetActive(false);

		heroDetail.SetSortingLayer("ChooseHeroDetail", true);
		heroDetail.Hide();

		bottom.ShowInChoseHero();
		title.ShowInChoseHero(false);

		// Refresh list.
		RefreshList(UserData.Instance.GetTeamHeroList());
	}

	/// <summary>
	/// Show for SecClass material chosing panel.
	/// </summary>
	public void ShowForSecClass () {
		base.Show();
		detailContent.SetActive(false);
		bottom.ShowInSecClass();
		title.ShowInChoseHero(false);

		// Ceiling division gives the row count: with 7 materials and column 3, 7 % 3 is 1, so the
		// rows are 7 / 3 + 1 = 3 and the content length is itemHeight * 3.
		int row = materials.Length % column == 0 ? materials.Length / column : materials.Length / column + 1;
		scrollable.ContentLength = itemHeight * row;
		RefreshGw(0, materials.Length);
	}

	/// <summary>
	/// Hide this panel manually.
	/// </summary>
	private void Hide () {
		content.SetActive(false);
		detailContent.SetActive(false);

		if (isSecClassCalled) {
			title.ShowInHeroPanel(true);
			bottom.ShowInHeroDetail(true);
		}
		else {
			heroDetail.SetSortingLayer("TeamManage", true);
			title.ShowInTeam(true);
			bottom.Hide();
			teamManage.isRequest = false;
			teamManage.Refresh();
		}
	}
	
	protected override void OnItemUpdate (Transform t, int index, UIGridWindow window) {
		HeroItem item = t.GetComponent<HeroItem>();
		item.heroInfo = isSecClassCalled ? materials[index] : infos[index];
		item.showInUse = !isSecClassCalled;
		item.SetSortingLayer(layerName, true);
		item.Show();
	}
	
	protected override void OnItemTap (Transform t, int index, UIGridWindow window) {
		if (!CheckTapValid()) {
			return;
		}

		base.OnItemTap(t, index, window);
		// In material mode a tap closes the picker right away and hands the chosen HeroInfo to
		// secClass. No detail panel is shown.
		if (isSecClassCalled) {
			Hide();
			secClass.ShowChosenMaterial(materials[index]);
		}
		else {
			heroDetail.transform.localPosition = new Vector3(0, 0, -5.0f);
			heroDetail.heroInfo = infos[index];
			heroDetail.showLeader = false;
			heroDetail.Show();
			currHero = infos[index];
			detailContent.SetActive(true);
			// The Add button is shown only for heroes whose isEquiped is false.
			detailAdd.SetActive(!infos[index].isEquiped);
		}
	}

	private void CancelDetail () {
		detailContent.SetActive(false);
		heroDetail.Hide();
	}

	private void Back () {
		Hide();
	}

	private void AddConfirm () {
		teamManage.Confirm(currHero);
		Hide();

		GuideDefines.ShowExitTeam.Apply(null);
	}
}
