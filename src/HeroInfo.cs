/*
 * One hero as the screens and the battle see it: the saved HeroData joined with its hero, job,
 * level, star, power and equipment rows. Stats are worked out on each read, so a change to the
 * data (a monster's star, an evolve, a level) shows at once. Base stats grow with the level by
 * the star's levelUpPlus; equipment, usable skills and the second class add bonuses; an elite
 * multiplies by its job's elite rates. crt is a percent, acc and eva are fractions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeroInfo
{
	public UserData.HeroData data;
	public bool isElite;

	public Action onDetailChange = delegate {};
	public Action onSkillLevelUp = delegate {};
	public Action onEquipmentChanged = delegate {};

	SkillInfo[] _skillInfos;
	EquipmentInfo[] _equipments;

	public int Id
	{
		get
		{
			return data.heroId;
		}
	}

	public int level
	{
		get
		{
			return data.level;
		}
	}

	public int star
	{
		get
		{
			return data.star;
		}
	}

	public int power
	{
		get
		{
			return data.power;
		}
	}

	public int exp
	{
		get
		{
			return data.exp;
		}
	}

	public int maxExp
	{
		get
		{
			return UserData.HeroData.GetMaxExp(level, star);
		}
	}

	public Model.HeroDesc hDesc
	{
		get
		{
			return GameData.data.heroCsvs[Id];
		}
	}

	public Model.JobDesc jDesc
	{
		get
		{
			return GameData.data.jobCsvs[(int)hDesc.job];
		}
	}

	public string name
	{
		get
		{
			return hDesc.name[Mathf.Clamp(star - 1, 0, hDesc.name.Length - 1)];
		}
	}

	public string jobString
	{
		get
		{
			return jDesc.name;
		}
	}

	public string smallJobFlagImage
	{
		get
		{
			return GameData.gameConfig.smallJobFlagImage[(int)hDesc.job];
		}
	}

	/// <summary>
	/// "mag" when the basic attack deals magic damage, else "atk".
	/// </summary>
	public string attackType
	{
		get
		{
			bool magic = Array.Exists(GameData.data.skillCsvs[basicAttack].effects, e => e.name == Model.EffectName.Magic);
			return Language.GetString(magic ? "mag" : "atk");
		}
	}

	public int basicAttack
	{
		get
		{
			return jDesc.basicAttack;
		}
	}

	public float dropMoney
	{
		get
		{
			return GameData.data.levelCsvs[level].coinValue;
		}
	}

	public bool isHero
	{
		get
		{
			return hDesc.isHero;
		}
	}

	public bool isEquiped
	{
		get
		{
			return UserData.Instance.teamSet.Contains(data);
		}
	}

	public bool isMaxStar
	{
		get
		{
			return !GameData.data.starCsvs.ContainsKey(star + 1);
		}
	}

	public float hp { get { return Stat("hp", jDesc.eliteHp); } }
	public float atk { get { return Stat("atk", jDesc.eliteAtk); } }
	public float def { get { return Stat("def", jDesc.eliteDef); } }
	public float res { get { return Stat("res", jDesc.eliteRes); } }
	public float crt { get { return Stat("crt", jDesc.eliteCrt); } }
	public float eva { get { return Stat("eva", jDesc.eliteEva); } }
	public float acc { get { return Stat("acc", 1); } }

	float Stat(string propName, float eliteRate)
	{
		float v = Sum(baseProperties, propName) + Sum(bonusProperties, propName);
		return isElite ? v * eliteRate : v;
	}

	static float Sum(List<Model.Property> list, string propName)
	{
		float v = 0;
		list.ForEach(p => { if(p.name == propName) v += p.value; });
		return v;
	}

	/// <summary>
	/// The hero row's stats at this level.
	/// </summary>
	public List<Model.Property> baseProperties
	{
		get
		{
			var d = hDesc;
			float lv = (level - 1) * GameData.data.starCsvs[star].levelUpPlus;
			return new List<Model.Property>{
				new Model.Property{name = "hp", value = d.hp + d.hpLevel * lv},
				new Model.Property{name = "atk", value = d.atk + d.atkLevel * lv},
				new Model.Property{name = "def", value = d.def + d.defLevel * lv},
				new Model.Property{name = "res", value = d.res + d.resLevel * lv},
				new Model.Property{name = "acc", value = d.acc + d.accLevel * lv},
				new Model.Property{name = "crt", value = d.crt + d.crtLevel * lv},
				new Model.Property{name = "eva", value = d.eva + d.evaLevel * lv}
			};
		}
	}

	/// <summary>
	/// Equipment, usable skills, the second class and the player's research for the hero's job.
	/// </summary>
	public List<Model.Property> bonusProperties
	{
		get
		{
			var list = new List<Model.Property>();
			foreach(var e in equipments)
			{
				if(e != null) list.AddRangeClone(e.properties);
			}
			foreach(var s in skillInfos)
			{
				if(s != null && !s.isNull && !s.isLock) list.AddRange(s.Properties());
			}
			var sj = secJobDesc;
			if(sj != null)
			{
				list.AddRangePlusClone(sj.properties, sj.value[data.secJobLevels[data.secJob] - 1]);
			}
			list.AddRangeClone(GameData.researchMgr.GetProperties(hDesc.job));
			list.Unique();
			return list;
		}
	}

	public float efficiency
	{
		get
		{
			float v = 0;
			foreach(var e in GameData.data.efficiencyCsvs.Values)
			{
				v += Stat(e.name, 1) * e.value;
			}
			return v;
		}
	}

	/// <summary>
	/// The row of the chosen second class, null without one.
	/// </summary>
	public Model.SecjobDesc secJobDesc
	{
		get
		{
			return data.secJob == 0 ? null : SecJobInfo.GetDesc(hDesc.job, data.secJob);
		}
	}

	/// <summary>
	/// The hero row's skills, locked below their unlock star, then the second class's skill
	/// (empty until a class is set).
	/// </summary>
	public SkillInfo[] skillInfos
	{
		get
		{
			if(_skillInfos == null)
			{
				var ids = hDesc.skillId;
				if(data.skillLevels == null)
				{
					data.skillLevels = Array.ConvertAll(new int[ids.Length + 1], l => 1);
				}
				_skillInfos = new SkillInfo[ids.Length + 1];
				for(int i = 0; i < ids.Length; i++)
				{
					if(ids[i] != 0)
						_skillInfos[i] = SkillInfo.GetSkillInfo(ids[i], data.skillLevels[i], i, star < GameData.data.skillCsvs[ids[i]].unlockStar);
				}
				var sj = secJobDesc;
				_skillInfos[ids.Length] = SkillInfo.GetSkillInfo(sj == null ? 0 : sj.skill, data.skillLevels[ids.Length], ids.Length);
				_skillInfos[ids.Length].isSecJobSkill = true;
			}
			return _skillInfos;
		}
	}

	public EquipmentInfo[] equipments
	{
		get
		{
			if(data.equipments == null)
			{
				data.equipments = new List<UserData.EquipmentData>();
				foreach(int eqId in hDesc.equipments)
				{
					var eqDesc = GameData.data.equipmentCsvs[eqId];
					data.equipments.Add(new UserData.EquipmentData{id = eqId, star = eqDesc.star, powerTimes = eqDesc.powerUps});
				}
			}
			if(_equipments == null)
			{
				_equipments = data.equipments.ConvertAll(EquipmentInfo.GetInfo).ToArray();
			}
			return _equipments;
		}
	}

	public SecJobInfo secJobInfo
	{
		get
		{
			return new SecJobInfo(this);
		}
	}

	public SacrificeInfo sacrificeInfo
	{
		get
		{
			return new SacrificeInfo(this);
		}
	}

	public EvolveInfo GetEvolveInfo()
	{
		return new EvolveInfo(this);
	}

	public PowerUpInfo GetPowerUpInfo()
	{
		return new PowerUpInfo{hero = this};
	}

	/// <summary>
	/// The power row for the next power, null at the top.
	/// </summary>
	Model.PowerDesc nextPowerDesc
	{
		get
		{
			Model.PowerDesc pd;
			GameData.data.powerCsvs.TryGetValue(power + 1, out pd);
			return pd;
		}
	}

	/// <summary>
	/// The next power needs its row, the star that row asks for, and all equipment at full power.
	/// </summary>
	public bool CanPowerUp
	{
		get
		{
			return nextPowerDesc != null && star >= nextPowerDesc.powerUpStar
				&& Array.TrueForAll(equipments, e => e == null || e.isMaxPower);
		}
	}

	public string cantPowerupString
	{
		get
		{
			if(nextPowerDesc == null)
				return Language.GetString("Power is at its maximum");
			if(star < nextPowerDesc.powerUpStar)
				return string.Format(Language.GetString("Power up needs {0} stars"), nextPowerDesc.powerUpStar);
			return Language.GetString("Equipments are not at full power");
		}
	}

	/// <summary>
	/// Raises the power and each equipment's star, whose power starts again from 0.
	/// </summary>
	public bool PowerUp()
	{
		if(!CanPowerUp)
			return false;
		data.power++;
		data.equipments.ForEach(e => { e.star++; e.power = 0; });
		Refresh();
		UserData.Save();
		onEquipmentChanged();
		onDetailChange();
		return true;
	}

	/// <summary>
	/// Pays the skill's cost and raises its level, if the player's level and gold allow it.
	/// </summary>
	public void SkillLevelUp(int skillIndex)
	{
		var skill = skillInfos[skillIndex];
		if(!skill.canUpgrade || !skill.canPay)
			return;
		data.skillLevels[skillIndex] = skill.level + 1;
		skill.LevelUp();
		onSkillLevelUp();
		onDetailChange();
	}

	/// <summary>
	/// Drops the cached skills and equipment, after the star, power or class changed.
	/// </summary>
	public void Refresh()
	{
		_skillInfos = null;
		_equipments = null;
	}

	public string GetDetailPropertyText(string propName)
	{
		string text = FormatValue(propName, Sum(baseProperties, propName));
		float bonus = Sum(bonusProperties, propName);
		if(bonus > 0)
		{
			text += TextFormat.SetColor("+" + FormatValue(propName, bonus), TextFormat.GREEN);
		}
		return text;
	}

	static string FormatValue(string propName, float v)
	{
		if(propName == "crt")
			return string.Format("{0:0.#}%", v);
		if(propName == "acc" || propName == "eva")
			return string.Format("{0:0.#%}", v);
		return string.Format("{0:0}", v);
	}

	public string GetPopupText()
	{
		string text = TextFormat.SetColor(string.Format("[{0}]", TextFormat.SetColor(name, TextFormat.PURPLE)), TextFormat.YELLOW);
		foreach(var p in bonusProperties)
		{
			text += p.ToPopUpText();
		}
		return text;
	}

	public static HeroInfo CreateHero(int id, int star, int power, int level)
	{
		return new UserData.HeroData{heroId = id, star = star, power = power, level = level}.GetInfo();
	}

	/// <summary>
	/// The spirit item that summons this hero; its pieces evolve the hero.
	/// </summary>
	public int spiritId
	{
		get
		{
			foreach(var kv in GameData.data.itemCsvs)
			{
				if(kv.Value.type == Model.ItemType.spirit && kv.Value.summonId == Id)
					return kv.Key;
			}
			return 0;
		}
	}
}
