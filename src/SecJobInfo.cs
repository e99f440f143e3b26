/*
 * A hero's second classes: one JobInfo for each second-class row of its job. Upgrade spends
 * material heroes of the selected job to unlock or raise that class; SetSecJob makes the selected
 * class the hero's own, with its bonuses and skill.
 */
using System.Collections.Generic;

public class SecJobInfo
{
	public HeroInfo heroInfo;
	public List<JobInfo> jobs = new List<JobInfo>();
	int _selectIndex;

	public SecJobInfo(HeroInfo hero)
	{
		heroInfo = hero;
		foreach(var kv in GameData.data.secJobCsvs)
		{
			if(kv.Value.mainJob == hero.hDesc.job)
			{
				jobs.Add(new JobInfo(hero, kv.Value));
			}
		}
	}

	public int selectIndex
	{
		get
		{
			return _selectIndex;
		}
		set
		{
			_selectIndex = value;
			jobs[value].isSelected = true;
		}
	}

	public JobInfo selectedJob
	{
		get
		{
			return jobs[_selectIndex];
		}
	}

	public bool shouldShowConfirmBtn
	{
		get
		{
			return selectedJob.level < selectedJob.maxLevel;
		}
	}

	public bool Upgrade(HeroInfo[] materials)
	{
		var job = selectedJob;
		if(job.level >= job.maxLevel)
		{
			return false;
		}
		foreach(var m in materials)
		{
			UserData.Instance.heroDatas.Remove(m.data);
		}
		heroInfo.data.secJobLevels[job.jobId]++;
		UserData.Save();
		return true;
	}

	public void SetSecJob()
	{
		if(selectedJob.level == 0)
		{
			return;
		}
		heroInfo.data.secJob = selectedJob.jobId;
		heroInfo.Refresh();
		UserData.Save();
		heroInfo.onDetailChange();
		heroInfo.onSkillLevelUp();
	}

	public static Model.SecjobDesc GetDesc(Model.Job mainJob, int secJob)
	{
		foreach(var desc in GameData.data.secJobCsvs.Values)
		{
			if(desc.mainJob == mainJob && (int)desc.secJob == secJob)
				return desc;
		}
		return null;
	}
}
