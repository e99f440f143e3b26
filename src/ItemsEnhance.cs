/*
 * Slide-in panel for powering a hero's equipment: the equipment with its power against its
 * maximum, and the materials that the selected one needs with what the bag holds. AddPower spends
 * them and raises the equipment's power; the panel redraws on the hero's equipment change.
 */
using System;
using UnityEngine;

public class ItemsEnhance : SlideAnimatePanel
{
	public HeroInfo heroInfo;
	public SlotItem[] equipItems;
	public TextMesh[] tm_progress;
	public SlotItem[] materialItems;
	public BFMessageBox messageBox;
	public PopupText popupText;

	int selectIndex;

	public override void Show()
	{
		base.Show();
		selectIndex = 0;
		// The bag may have changed since the materials were last read.
		Array.ForEach(heroInfo.equipments, e => { if(e != null) e.Refresh(); });
		Refresh();
	}

	protected override void AddDelegate()
	{
		base.AddDelegate();
		heroInfo.onEquipmentChanged += Refresh;
	}

	protected override void RemoveDelegate()
	{
		base.RemoveDelegate();
		heroInfo.onEquipmentChanged -= Refresh;
	}

	void Refresh()
	{
		var eqs = heroInfo.equipments;
		for(int i = 0; i < equipItems.Length; i++)
		{
			bool has = i < eqs.Length && eqs[i] != null;
			equipItems[i].gameObject.SetActive(has);
			tm_progress[i].gameObject.SetActive(has);
			if(!has)
				continue;
			equipItems[i].slotInfo = SlotInfo.GenFromEquipInfo(eqs[i], false, eqs[i].power < eqs[i].maxPower);
			equipItems[i].Show();
			tm_progress[i].text = eqs[i].progressStr;
		}

		var materials = eqs[selectIndex].upgradeMaterialItems;
		for(int i = 0; i < materialItems.Length; i++)
		{
			bool has = i < materials.Count && !eqs[selectIndex].isMaxPower;
			materialItems[i].gameObject.SetActive(has);
			if(!has)
				continue;
			var item = materials[i];
			var amountConfig = AmountConfig.GetInfo(amountColor : item.canConsume ? string.Empty : "red");
			materialItems[i].Show(SlotInfo.GenFromItemInfo(item, true, amountConfig, item.consumeStr), "FuncPanel", true);
		}
	}

	void EquipSelect(tk2dUIItem uiItem)
	{
		int index;
		if(GameTool.CheckPressValid(out index, uiItem.name))
		{
			selectIndex = index;
			Refresh();
			popupText.Bind(heroInfo.equipments[index].GetPopupText(), uiItem.transform, true);
			popupText.Show();
		}
	}

	void AddPower()
	{
		var ei = heroInfo.equipments[selectIndex];
		if(ei.isMaxPower)
		{
			messageBox.info = BFMessageBoxInfo.GetWarningInfo("Equipment is at full power");
			messageBox.Show();
			return;
		}
		if(!ei.canUpgrade)
		{
			messageBox.info = BFMessageBoxInfo.GetWarningInfo("Not enough material");
			messageBox.Show();
			return;
		}
		ei.AddPower(heroInfo);
		MasterAudio.PlaySound("se-enhance");
	}
}
