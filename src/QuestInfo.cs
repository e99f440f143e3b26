/*
 * Wraps a player's QuestData with its table entry. Quest events call DoOne to advance progress;
 * when the finish count is reached, the quest manager is notified once. Collect hands money,
 * diamonds and experience to the data only when the quest is finished and not yet collected.
 * awardMap builds an icon-to-amount map for display.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class QuestInfo
{
	
	[NonSerialized]
	Dictionary<string,int> _awardMap;
	
	UserData.QuestData data;
	
	public int id{
		get{
			return data.id;
		}
	}
	
	public string title{
		get{
			return desc.description+progressStr;
		}
	}
	
	public string name
	{
		get
		{
			return desc.name;
		}
	}

	public Model.QuestTarget target
	{
		get{
			return desc.target;
		}
	}
	
	public string detail
	{
		get{
			return desc.description;
		}
	}
	
	public bool isCollected{
		get{
			return data.isCollected;
		}
	}
	
	public bool isGoingOn{
		get{
			return data.progress<finishProgress;
		}
	}
	
	public bool canCollect{
		get{
			return !isCollected && !isGoingOn;
		}
	}
	
	public int finishProgress{
		get{
			return desc.progress;
		}
	}
	
	public float progressFloat{
		get{
			return data.progress*1.0f/finishProgress;
		}
	}
	
	public string progressStr{
		get{
			// The shown progress is clamped to the finish count.
			return string.Format("({0}/{1})",Mathf.Min(data.progress,finishProgress),finishProgress);
		}
	}
	
	public int awardCoin{
		get{
			return desc.money;
		}
	}
	
	public int awardDiamond{
		get{
			return desc.diamond;
		}
	}
	
	public int awardExp{
		get{
			return desc.exp;
		}
	}
	
	public Dictionary<string,int> awardMap{
		get{
			if(_awardMap == null)
			{
				_awardMap=new Dictionary<string, int>();
				
				// Keys are icon names, and zero rewards are left out; the map is built once per
				// instance.
				if(awardCoin!=0)
				{
					_awardMap.Add("ico-coin",awardCoin);
				}
				
				if(awardDiamond!=0)
				{					
					_awardMap.Add("ico-btn-gem-store",awardDiamond);
				}
				
				if(awardExp!=0)
				{
					_awardMap.Add("ico-exp",awardExp);
				}
			}
			return _awardMap;
		}
	}
	
	
	Model.QuestDesc _desc;
	public Model.QuestDesc desc
	{
		get
		{
			if(_desc==null)
			{
				if(!GameData.data.questCsvs.TryGetValue(data.id,out _desc))
				{
					Debug.LogWarning("Invalid quest id:"+data.id);
				}
			}
			return _desc;
		}
	}
	
	public void DoOne()
	{
		// Progress only moves while unfinished, so QuestCompleted fires exactly on the step that
		// reaches the target; for example, going from 4 to 5 with a target of 5.
		if(isGoingOn){
			data.progress++;
			if(canCollect)
			{
				UserData.QuestManager.QuestCompleted();
			}
		}
	}
	
	public static QuestInfo GetInfo(UserData.QuestData qData)
	{
		return new QuestInfo{data=qData};
	}

	public void Collect()
	{
		if(!canCollect)
		{
			return;
		}
		
		data.Collect(desc.money,
		             desc.diamond,
		             desc.exp);
	}

}
