/*
 * Keeps each design table as an id-keyed dictionary backed by two parallel lists, one of keys and
 * one of values, because the engine's serializer stores lists but not dictionaries. Every table
 * follows the same pattern. The dictionary field is excluded from serialization, so after a load
 * it is null, and the first getter call builds it from the lists and then empties them. The setter
 * works the other way: it replaces the dictionary and copies its pairs into the lists so they can
 * be saved. Assign a whole table through the setter before saving, and read it through the getter
 * afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Model {
	/// <summary>
	/// Serializable so the engine can store its key and value lists. It holds twenty-one tables with no
	/// link between them, so the same id may appear in several tables.
	/// </summary>
	[System.Serializable]
	public class Data {
		// CSV Data
		[NonSerialized]
		private Dictionary<int, HeroDesc> _heroCsvs;
		/// <summary>
		/// The key at index i pairs with the value at index i in the list below, so the two lists
		/// must stay the same length and in step.
		/// </summary>
		[UnityEngine.SerializeField]
		private List<int> _heroCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<HeroDesc> _heroCsvs_values = new List<HeroDesc>();
		/// <summary>
		/// Returns the same dictionary instance on every call, so changes made through it persist
		/// in memory but are never copied back into the lists.
		/// </summary>
		public Dictionary<int, HeroDesc> heroCsvs {
			get {
				// Runs once per loaded instance; once the dictionary exists, later calls go
				// straight to the return.
				if (_heroCsvs == null) {
					// Sized to the key count so that adding every pair needs no regrowth.
					_heroCsvs = new Dictionary<int, HeroDesc>(_heroCsvs_keys.Count);
					// Min stops at the shorter list, so an unpaired tail is dropped: keys [3, 7,
					// 9] with values [a, b] give {3: a, 7: b}, and 9 is lost. A repeated key makes
					// Dictionary.Add throw ArgumentException, which leaves the field holding a
					// partial dictionary and the lists uncleared. The next call then sees a
					// non-null field and returns that partial table.
					for (int i = 0; i != Mathf.Min(_heroCsvs_keys.Count, _heroCsvs_values.Count); i++)
						_heroCsvs.Add(_heroCsvs_keys[i], _heroCsvs_values[i]);
					// Clearing both lists leaves the dictionary as the only copy of the table
					// until the setter refills them.
					_heroCsvs_keys.Clear();
					_heroCsvs_values.Clear();
				}
				return _heroCsvs;
			}
			// Stores the given dictionary by reference and rebuilds both lists from it in its
			// enumeration order; later edits to that dictionary do not reach the lists.
			set {
				// Clearing first keeps old pairs from surviving beside the new ones.
				_heroCsvs_keys.Clear();
				_heroCsvs_values.Clear();
				_heroCsvs = value;
				// A null value throws NullReferenceException here, after the lists are already
				// cleared and the field is set to null. The table then ends up empty, and the next
				// read builds an empty dictionary.
				foreach(KeyValuePair<int, HeroDesc> kvp in _heroCsvs) {
					_heroCsvs_keys.Add(kvp.Key);
					_heroCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, JobDesc> _jobCsvs;
		[UnityEngine.SerializeField]
		private List<int> _jobCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<JobDesc> _jobCsvs_values = new List<JobDesc>();
		/// <summary>
		/// Same contract as heroCsvs: the first read turns the job lists into a dictionary and
		/// empties them, and assignment copies a dictionary back into them.
		/// </summary>
		public Dictionary<int, JobDesc> jobCsvs {
			get {
				if (_jobCsvs == null) {
					_jobCsvs = new Dictionary<int, JobDesc>(_jobCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_jobCsvs_keys.Count, _jobCsvs_values.Count); i++)
						_jobCsvs.Add(_jobCsvs_keys[i], _jobCsvs_values[i]);
					_jobCsvs_keys.Clear();
					_jobCsvs_values.Clear();
				}
				return _jobCsvs;
			}
			set {
				_jobCsvs_keys.Clear();
				_jobCsvs_values.Clear();
				_jobCsvs = value;
				foreach(KeyValuePair<int, JobDesc> kvp in _jobCsvs) {
					_jobCsvs_keys.Add(kvp.Key);
					_jobCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, SkillDesc> _skillCsvs;
		[UnityEngine.SerializeField]
		private List<int> _skillCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<SkillDesc> _skillCsvs_values = new List<SkillDesc>();
		/// <summary>
		/// Skill rows by id; unequal counts of keys and values drop the unpaired tail at first
		/// read, as traced for heroes.
		/// </summary>
		public Dictionary<int, SkillDesc> skillCsvs {
			get {
				if (_skillCsvs == null) {
					_skillCsvs = new Dictionary<int, SkillDesc>(_skillCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_skillCsvs_keys.Count, _skillCsvs_values.Count); i++)
						_skillCsvs.Add(_skillCsvs_keys[i], _skillCsvs_values[i]);
					_skillCsvs_keys.Clear();
					_skillCsvs_values.Clear();
				}
				return _skillCsvs;
			}
			set {
				_skillCsvs_keys.Clear();
				_skillCsvs_values.Clear();
				_skillCsvs = value;
				foreach(KeyValuePair<int, SkillDesc> kvp in _skillCsvs) {
					_skillCsvs_keys.Add(kvp.Key);
					_skillCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, AnimationDesc> _animationCsvs;
		[UnityEngine.SerializeField]
		private List<int> _animationCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<AnimationDesc> _animationCsvs_values = new List<AnimationDesc>();
		/// <summary>
		/// Animation rows by id. The getter builds the dictionary only when the field is null, so
		/// it runs once per load.
		/// </summary>
		public Dictionary<int, AnimationDesc> animationCsvs {
			get {
				if (_animationCsvs == null) {
					_animationCsvs = new Dictionary<int, AnimationDesc>(_animationCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_animationCsvs_keys.Count, _animationCsvs_values.Count); i++)
						_animationCsvs.Add(_animationCsvs_keys[i], _animationCsvs_values[i]);
					_animationCsvs_keys.Clear();
					_animationCsvs_values.Clear();
				}
				return _animationCsvs;
			}
			set {
				_animationCsvs_keys.Clear();
				_animationCsvs_values.Clear();
				_animationCsvs = value;
				foreach(KeyValuePair<int, AnimationDesc> kvp in _animationCsvs) {
					_animationCsvs_keys.Add(kvp.Key);
					_animationCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, DungeonDesc> _dungeonCsvs;
		[UnityEngine.SerializeField]
		private List<int> _dungeonCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<DungeonDesc> _dungeonCsvs_values = new List<DungeonDesc>();
		/// <summary>
		/// Dungeon rows by id; assigning null throws in the foreach with both lists already
		/// cleared, as every other setter here does.
		/// </summary>
		public Dictionary<int, DungeonDesc> dungeonCsvs {
			get {
				if (_dungeonCsvs == null) {
					_dungeonCsvs = new Dictionary<int, DungeonDesc>(_dungeonCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_dungeonCsvs_keys.Count, _dungeonCsvs_values.Count); i++)
						_dungeonCsvs.Add(_dungeonCsvs_keys[i], _dungeonCsvs_values[i]);
					_dungeonCsvs_keys.Clear();
					_dungeonCsvs_values.Clear();
				}
				return _dungeonCsvs;
			}
			set {
				_dungeonCsvs_keys.Clear();
				_dungeonCsvs_values.Clear();
				_dungeonCsvs = value;
				foreach(KeyValuePair<int, DungeonDesc> kvp in _dungeonCsvs) {
					_dungeonCsvs_keys.Add(kvp.Key);
					_dungeonCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, TerrainDesc> _terrainCsvs;
		[UnityEngine.SerializeField]
		private List<int> _terrainCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<TerrainDesc> _terrainCsvs_values = new List<TerrainDesc>();
		/// <summary>
		/// Terrain rows by id. The returned dictionary is shared, so a caller that edits it changes
		/// what every later read sees.
		/// </summary>
		public Dictionary<int, TerrainDesc> terrainCsvs {
			get {
				if (_terrainCsvs == null) {
					_terrainCsvs = new Dictionary<int, TerrainDesc>(_terrainCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_terrainCsvs_keys.Count, _terrainCsvs_values.Count); i++)
						_terrainCsvs.Add(_terrainCsvs_keys[i], _terrainCsvs_values[i]);
					_terrainCsvs_keys.Clear();
					_terrainCsvs_values.Clear();
				}
				return _terrainCsvs;
			}
			set {
				_terrainCsvs_keys.Clear();
				_terrainCsvs_values.Clear();
				_terrainCsvs = value;
				foreach(KeyValuePair<int, TerrainDesc> kvp in _terrainCsvs) {
					_terrainCsvs_keys.Add(kvp.Key);
					_terrainCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, ResearchDesc> _researchCsvs;
		[UnityEngine.SerializeField]
		private List<int> _researchCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<ResearchDesc> _researchCsvs_values = new List<ResearchDesc>();
		/// <summary>
		/// Research rows by id; a duplicate key in the saved lists throws during the first read and
		/// leaves a partial dictionary.
		/// </summary>
		public Dictionary<int, ResearchDesc> researchCsvs {
			get {
				if (_researchCsvs == null) {
					_researchCsvs = new Dictionary<int, ResearchDesc>(_researchCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_researchCsvs_keys.Count, _researchCsvs_values.Count); i++)
						_researchCsvs.Add(_researchCsvs_keys[i], _researchCsvs_values[i]);
					_researchCsvs_keys.Clear();
					_researchCsvs_values.Clear();
				}
				return _researchCsvs;
			}
			set {
				_researchCsvs_keys.Clear();
				_researchCsvs_values.Clear();
				_researchCsvs = value;
				foreach(KeyValuePair<int, ResearchDesc> kvp in _researchCsvs) {
					_researchCsvs_keys.Add(kvp.Key);
					_researchCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, ItemDesc> _itemCsvs;
		[UnityEngine.SerializeField]
		private List<int> _itemCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<ItemDesc> _itemCsvs_values = new List<ItemDesc>();
		/// <summary>
		/// Item rows by id; after the first read, the item lists stay empty until this setter is
		/// called again.
		/// </summary>
		public Dictionary<int, ItemDesc> itemCsvs {
			get {
				if (_itemCsvs == null) {
					_itemCsvs = new Dictionary<int, ItemDesc>(_itemCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_itemCsvs_keys.Count, _itemCsvs_values.Count); i++)
						_itemCsvs.Add(_itemCsvs_keys[i], _itemCsvs_values[i]);
					_itemCsvs_keys.Clear();
					_itemCsvs_values.Clear();
				}
				return _itemCsvs;
			}
			set {
				_itemCsvs_keys.Clear();
				_itemCsvs_values.Clear();
				_itemCsvs = value;
				foreach(KeyValuePair<int, ItemDesc> kvp in _itemCsvs) {
					_itemCsvs_keys.Add(kvp.Key);
					_itemCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, LanguegeDesc> _languegeCsvs;
		[UnityEngine.SerializeField]
		private List<int> _languegeCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<LanguegeDesc> _languegeCsvs_values = new List<LanguegeDesc>();
		/// <summary>
		/// LanguegeDesc rows by id, with the same paired-list storage and one-time rebuild as the
		/// other tables.
		/// </summary>
		public Dictionary<int, LanguegeDesc> languegeCsvs {
			get {
				if (_languegeCsvs == null) {
					_languegeCsvs = new Dictionary<int, LanguegeDesc>(_languegeCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_languegeCsvs_keys.Count, _languegeCsvs_values.Count); i++)
						_languegeCsvs.Add(_languegeCsvs_keys[i], _languegeCsvs_values[i]);
					_languegeCsvs_keys.Clear();
					_languegeCsvs_values.Clear();
				}
				return _languegeCsvs;
			}
			set {
				_languegeCsvs_keys.Clear();
				_languegeCsvs_values.Clear();
				_languegeCsvs = value;
				foreach(KeyValuePair<int, LanguegeDesc> kvp in _languegeCsvs) {
					_languegeCsvs_keys.Add(kvp.Key);
					_languegeCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, LevelDesc> _levelCsvs;
		[UnityEngine.SerializeField]
		private List<int> _levelCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<LevelDesc> _levelCsvs_values = new List<LevelDesc>();
		/// <summary>
		/// Level rows by id; the setter writes pairs in the order that the given dictionary
		/// enumerates them.
		/// </summary>
		public Dictionary<int, LevelDesc> levelCsvs {
			get {
				if (_levelCsvs == null) {
					_levelCsvs = new Dictionary<int, LevelDesc>(_levelCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_levelCsvs_keys.Count, _levelCsvs_values.Count); i++)
						_levelCsvs.Add(_levelCsvs_keys[i], _levelCsvs_values[i]);
					_levelCsvs_keys.Clear();
					_levelCsvs_values.Clear();
				}
				return _levelCsvs;
			}
			set {
				_levelCsvs_keys.Clear();
				_levelCsvs_values.Clear();
				_levelCsvs = value;
				foreach(KeyValuePair<int, LevelDesc> kvp in _levelCsvs) {
					_levelCsvs_keys.Add(kvp.Key);
					_levelCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, EfficiencyDesc> _efficiencyCsvs;
		[UnityEngine.SerializeField]
		private List<int> _efficiencyCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<EfficiencyDesc> _efficiencyCsvs_values = new List<EfficiencyDesc>();
		/// <summary>
		/// Efficiency rows by id; the initial capacity comes from the key count even when the value
		/// list is shorter.
		/// </summary>
		public Dictionary<int, EfficiencyDesc> efficiencyCsvs {
			get {
				if (_efficiencyCsvs == null) {
					_efficiencyCsvs = new Dictionary<int, EfficiencyDesc>(_efficiencyCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_efficiencyCsvs_keys.Count, _efficiencyCsvs_values.Count); i++)
						_efficiencyCsvs.Add(_efficiencyCsvs_keys[i], _efficiencyCsvs_values[i]);
					_efficiencyCsvs_keys.Clear();
					_efficiencyCsvs_values.Clear();
				}
				return _efficiencyCsvs;
			}
			set {
				_efficiencyCsvs_keys.Clear();
				_efficiencyCsvs_values.Clear();
				_efficiencyCsvs = value;
				foreach(KeyValuePair<int, EfficiencyDesc> kvp in _efficiencyCsvs) {
					_efficiencyCsvs_keys.Add(kvp.Key);
					_efficiencyCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, StarDesc> _starCsvs;
		[UnityEngine.SerializeField]
		private List<int> _starCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<StarDesc> _starCsvs_values = new List<StarDesc>();
		/// <summary>
		/// Star rows by id, stored as parallel lists and rebuilt on first read like the tables
		/// above.
		/// </summary>
		public Dictionary<int, StarDesc> starCsvs {
			get {
				if (_starCsvs == null) {
					_starCsvs = new Dictionary<int, StarDesc>(_starCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_starCsvs_keys.Count, _starCsvs_values.Count); i++)
						_starCsvs.Add(_starCsvs_keys[i], _starCsvs_values[i]);
					_starCsvs_keys.Clear();
					_starCsvs_values.Clear();
				}
				return _starCsvs;
			}
			set {
				_starCsvs_keys.Clear();
				_starCsvs_values.Clear();
				_starCsvs = value;
				foreach(KeyValuePair<int, StarDesc> kvp in _starCsvs) {
					_starCsvs_keys.Add(kvp.Key);
					_starCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, PowerDesc> _powerCsvs;
		[UnityEngine.SerializeField]
		private List<int> _powerCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<PowerDesc> _powerCsvs_values = new List<PowerDesc>();
		/// <summary>
		/// Power rows by id; assigning a new dictionary discards the previous one and rewrites both
		/// lists.
		/// </summary>
		public Dictionary<int, PowerDesc> powerCsvs {
			get {
				if (_powerCsvs == null) {
					_powerCsvs = new Dictionary<int, PowerDesc>(_powerCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_powerCsvs_keys.Count, _powerCsvs_values.Count); i++)
						_powerCsvs.Add(_powerCsvs_keys[i], _powerCsvs_values[i]);
					_powerCsvs_keys.Clear();
					_powerCsvs_values.Clear();
				}
				return _powerCsvs;
			}
			set {
				_powerCsvs_keys.Clear();
				_powerCsvs_values.Clear();
				_powerCsvs = value;
				foreach(KeyValuePair<int, PowerDesc> kvp in _powerCsvs) {
					_powerCsvs_keys.Add(kvp.Key);
					_powerCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, EquipmentDesc> _equipmentCsvs;
		[UnityEngine.SerializeField]
		private List<int> _equipmentCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<EquipmentDesc> _equipmentCsvs_values = new List<EquipmentDesc>();
		/// <summary>
		/// Equipment rows by id; an empty pair of saved lists yields an empty dictionary, not null.
		/// </summary>
		public Dictionary<int, EquipmentDesc> equipmentCsvs {
			get {
				if (_equipmentCsvs == null) {
					_equipmentCsvs = new Dictionary<int, EquipmentDesc>(_equipmentCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_equipmentCsvs_keys.Count, _equipmentCsvs_values.Count); i++)
						_equipmentCsvs.Add(_equipmentCsvs_keys[i], _equipmentCsvs_values[i]);
					_equipmentCsvs_keys.Clear();
					_equipmentCsvs_values.Clear();
				}
				return _equipmentCsvs;
			}
			set {
				_equipmentCsvs_keys.Clear();
				_equipmentCsvs_values.Clear();
				_equipmentCsvs = value;
				foreach(KeyValuePair<int, EquipmentDesc> kvp in _equipmentCsvs) {
					_equipmentCsvs_keys.Add(kvp.Key);
					_equipmentCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, SceneDesc> _sceneCsvs;
		[UnityEngine.SerializeField]
		private List<int> _sceneCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<SceneDesc> _sceneCsvs_values = new List<SceneDesc>();
		/// <summary>
		/// Scene rows by id; reads after the first return the cached dictionary without touching
		/// the lists.
		/// </summary>
		public Dictionary<int, SceneDesc> sceneCsvs {
			get {
				if (_sceneCsvs == null) {
					_sceneCsvs = new Dictionary<int, SceneDesc>(_sceneCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_sceneCsvs_keys.Count, _sceneCsvs_values.Count); i++)
						_sceneCsvs.Add(_sceneCsvs_keys[i], _sceneCsvs_values[i]);
					_sceneCsvs_keys.Clear();
					_sceneCsvs_values.Clear();
				}
				return _sceneCsvs;
			}
			set {
				_sceneCsvs_keys.Clear();
				_sceneCsvs_values.Clear();
				_sceneCsvs = value;
				foreach(KeyValuePair<int, SceneDesc> kvp in _sceneCsvs) {
					_sceneCsvs_keys.Add(kvp.Key);
					_sceneCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, ShopDesc> _shopCsvs;
		[UnityEngine.SerializeField]
		private List<int> _shopCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<ShopDesc> _shopCsvs_values = new List<ShopDesc>();
		/// <summary>
		/// Shop rows by id, following the same lazy rebuild on first read and copy on assignment.
		/// </summary>
		public Dictionary<int, ShopDesc> shopCsvs {
			get {
				if (_shopCsvs == null) {
					_shopCsvs = new Dictionary<int, ShopDesc>(_shopCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_shopCsvs_keys.Count, _shopCsvs_values.Count); i++)
						_shopCsvs.Add(_shopCsvs_keys[i], _shopCsvs_values[i]);
					_shopCsvs_keys.Clear();
					_shopCsvs_values.Clear();
				}
				return _shopCsvs;
			}
			set {
				_shopCsvs_keys.Clear();
				_shopCsvs_values.Clear();
				_shopCsvs = value;
				foreach(KeyValuePair<int, ShopDesc> kvp in _shopCsvs) {
					_shopCsvs_keys.Add(kvp.Key);
					_shopCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, SecjobDesc> _secJobCsvs;
		[UnityEngine.SerializeField]
		private List<int> _secJobCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<SecjobDesc> _secJobCsvs_values = new List<SecjobDesc>();
		/// <summary>
		/// SecjobDesc rows by id, stored apart from jobCsvs, so the same id may appear in both.
		/// </summary>
		public Dictionary<int, SecjobDesc> secJobCsvs {
			get {
				if (_secJobCsvs == null) {
					_secJobCsvs = new Dictionary<int, SecjobDesc>(_secJobCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_secJobCsvs_keys.Count, _secJobCsvs_values.Count); i++)
						_secJobCsvs.Add(_secJobCsvs_keys[i], _secJobCsvs_values[i]);
					_secJobCsvs_keys.Clear();
					_secJobCsvs_values.Clear();
				}
				return _secJobCsvs;
			}
			set {
				_secJobCsvs_keys.Clear();
				_secJobCsvs_values.Clear();
				_secJobCsvs = value;
				foreach(KeyValuePair<int, SecjobDesc> kvp in _secJobCsvs) {
					_secJobCsvs_keys.Add(kvp.Key);
					_secJobCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, SummonDesc> _summonCsvs;
		[UnityEngine.SerializeField]
		private List<int> _summonCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<SummonDesc> _summonCsvs_values = new List<SummonDesc>();
		/// <summary>
		/// Summon rows by id; like every table, it is independent of the others and rebuilt on its
		/// own first read.
		/// </summary>
		public Dictionary<int, SummonDesc> summonCsvs {
			get {
				if (_summonCsvs == null) {
					_summonCsvs = new Dictionary<int, SummonDesc>(_summonCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_summonCsvs_keys.Count, _summonCsvs_values.Count); i++)
						_summonCsvs.Add(_summonCsvs_keys[i], _summonCsvs_values[i]);
					_summonCsvs_keys.Clear();
					_summonCsvs_values.Clear();
				}
				return _summonCsvs;
			}
			set {
				_summonCsvs_keys.Clear();
				_summonCsvs_values.Clear();
				_summonCsvs = value;
				foreach(KeyValuePair<int, SummonDesc> kvp in _summonCsvs) {
					_summonCsvs_keys.Add(kvp.Key);
					_summonCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, QuestDesc> _questCsvs;
		[UnityEngine.SerializeField]
		private List<int> _questCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<QuestDesc> _questCsvs_values = new List<QuestDesc>();
		/// <summary>
		/// Quest rows by id; a null assignment leaves an empty table, not null, on the next read.
		/// </summary>
		public Dictionary<int, QuestDesc> questCsvs {
			get {
				if (_questCsvs == null) {
					_questCsvs = new Dictionary<int, QuestDesc>(_questCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_questCsvs_keys.Count, _questCsvs_values.Count); i++)
						_questCsvs.Add(_questCsvs_keys[i], _questCsvs_values[i]);
					_questCsvs_keys.Clear();
					_questCsvs_values.Clear();
				}
				return _questCsvs;
			}
			set {
				_questCsvs_keys.Clear();
				_questCsvs_values.Clear();
				_questCsvs = value;
				foreach(KeyValuePair<int, QuestDesc> kvp in _questCsvs) {
					_questCsvs_keys.Add(kvp.Key);
					_questCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, EvolveDesc> _evolveCsvs;
		[UnityEngine.SerializeField]
		private List<int> _evolveCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<EvolveDesc> _evolveCsvs_values = new List<EvolveDesc>();
		/// <summary>
		/// Evolve rows by id, with the same Min-bounded rebuild that ignores any unpaired trailing
		/// entries.
		/// </summary>
		public Dictionary<int, EvolveDesc> evolveCsvs {
			get {
				if (_evolveCsvs == null) {
					_evolveCsvs = new Dictionary<int, EvolveDesc>(_evolveCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_evolveCsvs_keys.Count, _evolveCsvs_values.Count); i++)
						_evolveCsvs.Add(_evolveCsvs_keys[i], _evolveCsvs_values[i]);
					_evolveCsvs_keys.Clear();
					_evolveCsvs_values.Clear();
				}
				return _evolveCsvs;
			}
			set {
				_evolveCsvs_keys.Clear();
				_evolveCsvs_values.Clear();
				_evolveCsvs = value;
				foreach(KeyValuePair<int, EvolveDesc> kvp in _evolveCsvs) {
					_evolveCsvs_keys.Add(kvp.Key);
					_evolveCsvs_values.Add(kvp.Value);
				}
			}
		}
		[NonSerialized]
		private Dictionary<int, PlayerDesc> _playerCsvs;
		[UnityEngine.SerializeField]
		private List<int> _playerCsvs_keys = new List<int>();
		[UnityEngine.SerializeField]
		private List<PlayerDesc> _playerCsvs_values = new List<PlayerDesc>();
		/// <summary>
		/// Player rows by id, the last table; it shares the list-backed storage and one-time
		/// rebuild of all the others.
		/// </summary>
		public Dictionary<int, PlayerDesc> playerCsvs {
			get {
				if (_playerCsvs == null) {
					_playerCsvs = new Dictionary<int, PlayerDesc>(_playerCsvs_keys.Count);
					for (int i = 0; i != Mathf.Min(_playerCsvs_keys.Count, _playerCsvs_values.Count); i++)
						_playerCsvs.Add(_playerCsvs_keys[i], _playerCsvs_values[i]);
					_playerCsvs_keys.Clear();
					_playerCsvs_values.Clear();
				}
				return _playerCsvs;
			}
			set {
				_playerCsvs_keys.Clear();
				_playerCsvs_values.Clear();
				_playerCsvs = value;
				foreach(KeyValuePair<int, PlayerDesc> kvp in _playerCsvs) {
					_playerCsvs_keys.Add(kvp.Key);
					_playerCsvs_values.Add(kvp.Value);
				}
			}
		}
	}
}
