/*
 * Holds a monster id and elite flag; ChooseMonsters builds n entries from a set of ids.
 */
using System;
using System.Collections.Generic;

namespace Model
{
	[Serializable]
	public class MonsterCsvUnit{
		public int id;
		public bool isElite;
		
		public static List<MonsterCsvUnit> ChooseMonsters(int[] ids, int n){
			List<MonsterCsvUnit> rtn = new List<MonsterCsvUnit>();
			// With ids {1,2,3} and n = 5, each id is added once in order, then two more are drawn
			// at random with repeats.
			if(n >= ids.Length){
				for(int i=0; i < ids.Length; i++){
					rtn.Add(new MonsterCsvUnit{id = ids[i]});
					n--;
				}
				if(n > 0){
					for(int i=0; i<n; i++){
						rtn.Add(new MonsterCsvUnit{id = ids[UnityEngine.Random.Range(0, ids.Length)]});
					}
				}
			}else{
				// Fewer are wanted than given, so picks come from a copy and each is removed,
				// making all n ids differ.
				List<int> remaining = new List<int>();
				remaining.AddRange(ids);
				for(int i=0; i<n; i++){
					int j = UnityEngine.Random.Range(0, remaining.Count);
					rtn.Add(new MonsterCsvUnit{id = remaining[j]});
					remaining.RemoveAt(j);
				}		
			}
			return rtn;
		}
		
		
		public static implicit operator int(MonsterCsvUnit m)
		{
			return m.id;
		}
		
		
		public static implicit operator MonsterCsvUnit(int id)
		{
			return new MonsterCsvUnit{id = id};
		}
		
	}
}
