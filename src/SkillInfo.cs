/*
 * Describes one hero skill slot: id, level, position and lock state, with its static SkillDesc
 * loaded lazily from the skill table. Text properties fill placeholders in the table description
 * with values computed from the current level. LevelUp pays the gold cost for the current level,
 * raises the level, reports the quest event and saves. Properties turns Property effects into stat
 * bonuses that scale with level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[System.Serializable]
public class SkillInfo {
	public int id;
	public int level = 1;
	public int index;
	public bool isSecJobSkill;
	public bool isLock;
	
	private Model.SkillDesc _desc;
	
	public int maxLevel {
		get {
			return UserData.Instance.level;
		}
	}
	
	public int effectLevel{
		get{
			return level;
		}
	}
	
	public int cd {
		get {
			return desc.cooldown;
		}
	}
	
	public bool active {
		get {
			return desc.active;
		}
	}
	
	public string icon {
		get {
			return desc.image;
		}
	}
	
	public string name {
		get {
			return desc.name;
		}
	}
	
	public string description {
		get {
			return TransDescription(desc.description);
		}
	}
	
	public int cost {
		get {
			// The cost is looked up in the level table using the current level, so it is the price
			// of moving up from that level.
			return GameData.data.levelCsvs[level].skillCost;
		}
	}
	
	public bool hasLevel {
		get {
			return desc.canUpgrade;
		}
	}
	
	public bool canUpgrade {
		get {
			// Levels are capped at the player's level unless debug mode is on; a skill at level 10
			// with player level 10 cannot upgrade.
			return UserData.Instance.ISDEBUG_MODE ? true : level < maxLevel;
		}
	}
	
	public bool canPay {
		get{
			return UserData.Instance.CanPayMoney(cost);
		}
	}
	
	public string lockCondition {
		get {
			return string.Format(Language.GetString("unlocklevel"), desc.unlockStar);
		}
	}
	
	public static string nullCondition {
		get {
			return Language.GetString("requireSecJob");
		}
	}
	
	public bool isNull {
		get {
			return id == 0;
		}
	}
	
	string TransDescription (string s) {
		// "{0:.##}" prints at most two decimals with no leading zero, so 0.5 becomes ".5". With
		// lvlValue 2.5, level 3 and fixValue 10, <lVal> becomes "17.5". The percent format
		// multiplies by 100, so 0.125 becomes "12.5%". A literal backslash-n from the table
		// becomes a real line break.
		string result = s.Replace ("<lvl>", level.ToString ());
		
		result = result.Replace ("<lVal>", string.Format ("{0:.##}", desc.lvlValue * level + desc.fixValue));
		result = result.Replace ("<l4>", string.Format ("{0:.##}", desc.baseRate));
		result = result.Replace ("<rate>", TextFormat.SetColor (string.Format ("{0:0.#%}", desc.baseValue), TextFormat.GREEN));
		result = result.Replace ("<lValRate>", string.Format ("{0:0.#%}", desc.lvlValue * level + desc.fixValue));
		result = result.Replace ("\\n", "\n");
		
		return result;
	}
	
	public Model.SkillDesc desc
	{
		get{
			// An empty slot (id 0) never loads a desc and returns null here.
			if(_desc==null && !isNull)
			{
				_desc=GameData.data.skillCsvs[id];
			}
			return _desc;
		}
	}
	
	public void LevelUp(HeroInfo hero){
		hero.SkillLevelUp(index);
	}
	
	public void LevelUp ()
	{
		if (!canUpgrade) {
			return;
		}
			
		// The cost is read before level++, so the player pays the current level's price; PayMoney
		// is told not to save because Save runs at the end.
		UserData.Instance.PayMoney (cost, false);
		level++;
		UserData.QuestManager.events[Model.QuestTarget.SkillUpgrade]();
		UserData.Save();
		
	}
	
	public Skill GetSkill ()
	{
		return Skill.CreateSkill(this);
	}
	
	public void LoadFullInfo (HeroInfo hInfo)
	{
	}
	
	public static SkillInfo GetSkillInfo (int skillId, int skLevel , int index = 0, bool isLock = false)
	{
		return new SkillInfo{id = skillId, level = skLevel, index = index, isLock = isLock};
	}
	
	public string GetPopupText ()
	{
		string title = string.Format (Language.GetString ("skillName"),
		                              name, Mathf.Max (level, 1));
		
		string text = TransDescription(desc.description);
		
		string lvlDescript = string.Empty;
		if (desc.lvlDesc != null) {
			foreach (string l in desc.lvlDesc) {
				lvlDescript += "\n"+TransDescription (Language.GetString (l));
			}
		}
		
		string result = title + "\n" + text + TextFormat.SetColor (lvlDescript, TextFormat.GREEN);
		
		if (active) {
			result += string.Format("\n(CD:{0})",cd);
		}
		return result;
	}
	
		
		
	public List<Model.Property> Properties()
	{
		var result = new List<Model.Property>();
		
		foreach(Effect e in desc.effects)
		{
			if(e.name == Model.EffectName.Property)
			{
				switch((int)e.values[0])
				{
					
				case 1:
					// values[0] chooses the stat and the value is values[1] + values[2] * level;
					// for example, 10 + 2 * 5 = 20 at level 5. Unknown stat codes are only logged.
					result.Add(new Model.Property{name="atk",value = e.values[1]+e.values[2]*level});
					break;
					
				case 2:
					result.Add(new Model.Property{name="mag",value = e.values[1]+e.values[2]*level});
					break;
					
				case 3:
					result.Add(new Model.Property{name="hp",value = e.values[1]+e.values[2]*level});
					break;
				default:
					
					Debug.LogWarning("Invalid Property Type : "+e.values[0]);
					break;
				}
				
			}
		}
		
		return result;
	}
	
}
