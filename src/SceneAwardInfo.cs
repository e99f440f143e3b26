/*
 * Describes one star-threshold reward in a scene. The caller sets index, itemInfo and sceneData.
 * Collect grants the item, marks the index as collected and saves.
 */
using UnityEngine;
using System;

[Serializable]
public class SceneAwardInfo {
	
	public int index;
	[NonSerialized]
	public ItemInfo itemInfo;
	[NonSerialized]
	public UserData.SceneData sceneData;

	public bool canCollect{
		get {
			return sceneData.star >= requestStar && !isCollected;
		}
	}
	
	public bool isCollected{
		get {
			return sceneData.awardsCollected.Contains(index);
		}
	}
	
	public int requestStar{
		get {
			// Thresholds climb by 10: index 0 needs 10 stars, index 2 needs 30.
			return (1+index)*10;
		}
	}
	
	public int quantity{
		get {
			return itemInfo.quantity;
		}
	}
	
	public string image{
		get {
			return itemInfo.icon;
		}
	}
	
	public bool isItem {
		get {
			return itemInfo.isSpirit || itemInfo.isMaterial;
		}
	}
	
	public bool isSummonBook{
		get {
			return itemInfo.type == Model.ItemType.bookGolden || itemInfo.type == Model.ItemType.bookSilver;
		}
	}

	public string starProgressStr
	{
		get {
			return string.Format("{0}/{1}",sceneData.star,requestStar);
		}
	}

	public bool Collect(){
		if(!canCollect)
		{
			return false;
		}

		UserData.ItemManager.AddItem(itemInfo, true);
		// The item is added before the index is recorded, then a single save persists both.
		sceneData.GainAward(index);

		UserData.Save();
		return true;
	}
}
