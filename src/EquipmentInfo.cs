/*
 * Wraps a player's EquipmentData with its table entry and derives stats and power-up state from
 * star, power and powerTimes. Power fills toward maxPower. Each AddPower consumes the material
 * list, which depends on the current display star and is rebuilt when that star changes. Stats are
 * cached in _properties and cleared by Refresh or AddPower so they pick up new values. GetInfo
 * returns null for ids of 0 or below.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[Serializable]
public class EquipmentInfo
{

	/// <summary>
	/// Indexed by star: the first two tables have 8 entries and the third has 9, so star must stay
	/// within those bounds.
	/// </summary>
	static float[] baseStarValues      =new float[]{0,5,10,20,30,45,60,80};
	static float[] powerSumStarValues  =new float[]{0,0,1,4,10,20,35,56};
	static float[] powerStarValues     =new float[]{0,1,1.5f,2,2.5f,3,3.5f,4,4.5f};

	UserData.EquipmentData eqData;
	
	int _showStar;
	List<ItemInfo> _upgradeMaterialItems;

	public int id
	{
		get
		{
			return eqData.id;
		}
		
		set
		{
			eqData.id = value;
		}
	}

	public string name
	{
		get
		{
			return eqDesc.name;
		}
	}

	public string detailName
	{
		get
		{
			return string.Format(Language.GetString("eqDetailName"),name,TextFormat.RepeatString("★",showStar));
		}
	}
	public string description
	{
		get
		{
			return properties.ToStringDescription();
		}
	}
	public int star
	{
		get
		{
			return eqData.star;
		}
	}

	public int power
	{
		get
		{
			return eqData.power;			
		}
		
		set
		{
			eqData.power = value;
		}
	}

	public int powerTimes
	{
		get
		{
			return eqData.powerTimes;
		}
	}

	public int showStar
	{
		get
		{
			// Integer division: power 25 shows 2 stars.
			return power/10;
		}
	}



	public int maxPower
	{
		get
		{
			// With powerTimes 2 and star 3, maxPower is 6.
			return eqData.powerTimes*star;
		}
	}
	
	public float progress
	{
		get
		{
			return (float)power/maxPower;
		}
	}
	
	public string progressStr
	{
		get
		{
			return isMaxPower?string.Format("{0}/{1}(MAX)",power,maxPower):string.Format("{0}/{1}",power,maxPower);
		}
	}

	public string icon
	{
		get
		{
			return eqDesc.image;
		}
	}

	public string bgImage
	{
		get
		{
			return GameConfig.EQIconBackgroundImage(star);
		}
	}
	
	public string frameImage
	{
		get
		{
			return GameConfig.EQIconFrameImage(star);
		}
	}

	public List<ItemInfo> upgradeMaterialItems
	{
		get
		{
			// The cache is rebuilt when the display star differs from the one it was built for,
			// because material ids depend on it.
			if(_upgradeMaterialItems==null || _showStar!=showStar)
			{
				_showStar = showStar;
				_upgradeMaterialItems=new List<ItemInfo>();
				
				for(int i=0;i<eqDesc.powerItem.Length/2;i++)
				{
					// powerItem holds (base id, count) pairs. With base 300, count 2, showStar 1
					// and star 3, this yields item 302 with quantity 6.
					_upgradeMaterialItems.Add(ItemInfo.CreateItem(eqDesc.powerItem[2*i]+_showStar+1,eqDesc.powerItem[2*i+1]*this.star));
				}
			}
			return _upgradeMaterialItems;
		}
	}

	public bool isMaxPower
	{
		get
		{
			// True once power has reached maxPower; canUpgrade then reports false.
			return (this.maxPower == this.power);
		}
	}

	public bool canUpgrade
	{
		get
		{
			if(this.isMaxPower)
			{
				return false;	
			}
			foreach(ItemInfo material in upgradeMaterialItems)
			{
				if(!material.canConsume)
				{
					Debug.Log(string.Format("{0} can't consume  {1} {2}",material.id,material.quantity,material.bagQuantity));
					return false;
				}
			}
			return true;
		}
	}

	public void Refresh()
	{
		_properties = null;
		_upgradeMaterialItems = null;
	}
	
	Model.EquipmentDesc _eqDesc;
	
	Model.EquipmentDesc eqDesc
	{
		get
		{
			if (_eqDesc == null)
			{
				if(!GameData.data.equipmentCsvs.TryGetValue(id,out _eqDesc))
				{
					Debug.LogWarning("Invalid Item Id: "+id);
				}
			}
			return _eqDesc;
		}
	}
	
	
	List<Model.Property> _properties;
	
	public List<Model.Property> properties
	{
		get
		{
			if(_properties==null)
			{
				_properties=new List<Model.Property>();
				// Base stats scale by baseStarValues[star] + powerSumStarValues[star] *
				// powerTimes; star 3 with powerTimes 2 gives 20 + 4 * 2 = 28. Level stats are
				// added only when power is above 0, scaled by power * powerStarValues[star].
				_properties.AddRangePlusClone(eqDesc.property,baseStarValues[star]+powerSumStarValues[star]*powerTimes);
				if(power>0)
				{
					_properties.AddRangePlusClone(eqDesc.levelProperty,power*powerStarValues[star]);
				}
				_properties.Unique();
			}
			return _properties;
		}
	}

	public EquipmentInfo PowerUpEquipmentInfo()
	{
		// Builds a preview at the next star with power reset to 0 and the same powerTimes; the
		// saved data is not touched.
		return EquipmentInfo.GetInfo(this.id,this.star+1,0,this.powerTimes);
	}

	public static EquipmentInfo GetInfo(int eqId,int star,int power,int powerTimes)
	{
		UserData.EquipmentData eqData = new UserData.EquipmentData{id=eqId,star=star,power=power,powerTimes=powerTimes};
		return GetInfo(eqData);
	}

	public static EquipmentInfo GetInfo(UserData.EquipmentData eqData)
	{
		if(eqData.id>0)
		{
			return new EquipmentInfo{eqData=eqData};
		}
		else
		{
			return null;
		}
	}

	public bool AddPower()
	{
		if(!canUpgrade)
		{
			Debug.LogWarning("you can't add power!");
			return false;
		}

		// All materials are consumed without saving each one, then the quest event fires, the stat
		// cache is cleared and eqData.AddPower(true) runs last.
		upgradeMaterialItems.ForEach(i=>i.Consume(false));

		UserData.QuestManager.events[Model.QuestTarget.EquipmentEnhance]();
		
		_properties=null;
		eqData.AddPower(true);
		return true;
	}

	public void AddPower(HeroInfo hero)
	{
		if(this.AddPower())
		{
			hero.onEquipmentChanged();
			hero.onDetailChange();
		}
	}
	
	public string GetPopupText ()
	{
		string title = TextFormat.SetColor(
			string.Format("[{0}{1}]",TextFormat.SetColor(name,TextFormat.PURPLE),showStar>0?TextFormat.RepeatString("★",showStar):string.Empty)
			,TextFormat.YELLOW);
		return title  + string.Format ("\n{0}",description);
	}
}
