/*
 * One job button on the second-class panel: the job's name, its class level (or locked), whether
 * it is selected and whether it is the hero's class now.
 */
using UnityEngine;

public class JobItem : MonoBehaviour
{
	public SecJobInfo secJobInfo;
	public JobInfo jobInfo;
	public TextMesh tm_name;
	public TextMesh tm_level;
	public GameObject selected;
	public GameObject current;

	public void Show()
	{
		tm_name.text = jobInfo.showName;
		tm_level.text = jobInfo.level == 0 ? Language.GetString("Locked") : string.Format("Lv.{0}", jobInfo.level);
		selected.SetActive(jobInfo.isSelected);
		current.SetActive(jobInfo.isCurrent);
	}
}
