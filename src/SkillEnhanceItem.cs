/*
 * One skill row on the skill panel: icon, name, level and the gold cost of the next level, with
 * the level-up button while the skill can rise. An empty second-class slot says what it needs, a
 * locked skill the star that unlocks it.
 */
using UnityEngine;

public class SkillEnhanceItem : MonoBehaviour
{
	public SkillInfo info;
	public SkillsEnhance skillEnhance;
	public SlotItem slotItem;
	public TextMesh tm_name;
	public TextMesh tm_level;
	public TextMesh tm_cost;
	public GameObject levelUpBtn;

	public void Show()
	{
		gameObject.SetActive(info != null);
		if(info == null)
		{
			return;
		}
		levelUpBtn.SetActive(false);
		tm_cost.text = string.Empty;
		if(info.isNull)
		{
			slotItem.ClearInfo();
			slotItem.Show();
			tm_name.text = SkillInfo.nullCondition;
			tm_level.text = string.Empty;
			return;
		}
		slotItem.slotInfo = SlotInfo.GenFromSkillInfo(info, true, info.hasLevel);
		slotItem.Show();
		tm_name.text = info.name;
		if(info.isLock)
		{
			tm_level.text = info.lockCondition;
			return;
		}
		tm_level.text = string.Format("LV.{0}", info.level);
		if(info.hasLevel && info.canUpgrade)
		{
			tm_cost.text = info.cost.ToString();
			tm_cost.color = info.canPay ? Color.black : Color.red;
			levelUpBtn.SetActive(true);
		}
	}

	void LevelUp()
	{
		info.LevelUp(skillEnhance.heroInfo);
	}

	void OnSkillPress()
	{
		if(info.isNull)
		{
			return;
		}
		skillEnhance.popupText.Bind(info.GetPopupText(), transform, true);
		skillEnhance.popupText.Show();
	}
}
