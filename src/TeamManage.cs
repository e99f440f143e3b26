/*
 * The team screen: the six seats of the team that the next dungeon seats. Tapping a seat puts
 * the hero brought from the hero panel there, or opens the hero picker (isRequest) whose choice
 * comes back through Confirm. Back returns to the screen that opened it.
 */
using UnityEngine;

public class TeamManage : Panel
{
	public HeroInfo confirmHero;
	public TeamTarget teamTarget;
	public bool isRequest;
	public HeroItem[] heroItems;
	public ChoseHero chooseHero;
	public Title title;
	public Home home;
	public HeroPanel heroPanel;

	int seatIndex;

	public override void Show()
	{
		base.Show();
		title.ShowInTeam(false);
		Refresh();
	}

	public void Refresh()
	{
		var seats = UserData.Instance.teamSet.heroDatas;
		for(int i = 0; i < heroItems.Length; i++)
		{
			heroItems[i].gameObject.SetActive(!seats[i].isNull);
			if(!seats[i].isNull)
			{
				heroItems[i].heroInfo = seats[i].heroData.GetInfo();
				heroItems[i].Show();
			}
		}
	}

	void OnSeatPress(tk2dUIItem uiItem)
	{
		if(isRequest || !GameTool.CheckPressValid(out seatIndex, uiItem.name))
		{
			return;
		}
		if(confirmHero != null)
		{
			Confirm(confirmHero);
			return;
		}
		isRequest = true;
		chooseHero.ShowForTeamMange();
	}

	/// <summary>
	/// Seats the hero at the tapped seat; a hero already in the team leaves its old seat.
	/// </summary>
	public void Confirm(HeroInfo hero)
	{
		UserData.Instance.teamSet.SetHero(seatIndex, hero.data);
		confirmHero = null;
		Refresh();
	}

	void Back()
	{
		confirmHero = null;
		title.PopStack();
		Hide();
		if(teamTarget == TeamTarget.heroPanel)
		{
			heroPanel.Show(true);
		}
		else
		{
			title.Hide();
			home.Show();
		}
	}
}
