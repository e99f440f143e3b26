/*
 * One second class that a hero can take: its name, bonuses at the current level (level 1 while
 * locked), what unlocking or upgrading it needs, its skill, and the owned heroes of that job that
 * could be spent as material.
 */
using System.Collections.Generic;

public class JobInfo
{
	public bool isSelected;
	public int jobId;
	public Model.SecjobDesc desc;
	HeroInfo hero;

	public JobInfo(HeroInfo hero, Model.SecjobDesc desc)
	{
		this.hero = hero;
		this.desc = desc;
		jobId = (int)desc.secJob;
	}

	public int level
	{
		get
		{
			return hero.data.secJobLevels[jobId];
		}
	}

	public int maxLevel
	{
		get
		{
			return desc.value.Length;
		}
	}

	public bool isCurrent
	{
		get
		{
			return hero.data.secJob == jobId;
		}
	}

	public string showName
	{
		get
		{
			return GameData.data.jobCsvs[jobId].name;
		}
	}

	public string description
	{
		get
		{
			var list = new List<Model.Property>();
			list.AddRangePlusClone(desc.properties, desc.value[level == 0 ? 0 : level - 1]);
			return list.ToSecJobDescription();
		}
	}

	public string upgradeCondition
	{
		get
		{
			if(level >= maxLevel)
				return Language.GetString("Max level");
			return string.Format(Language.GetString("Needs a {0} hero"), showName);
		}
	}

	public SkillInfo skillInfo
	{
		get
		{
			var info = SkillInfo.GetSkillInfo(desc.skill, level == 0 ? 1 : level, hero.hDesc.skillId.Length, level == 0);
			info.isSecJobSkill = true;
			return info;
		}
	}

	/// <summary>
	/// Owned heroes of this job, not in the team and not the hero itself.
	/// </summary>
	public List<HeroInfo> materials
	{
		get
		{
			return UserData.Instance.heroInfos.FindAll(h => (int)h.hDesc.job == jobId && !h.isEquiped && h.data != hero.data);
		}
	}
}
