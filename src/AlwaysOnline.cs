/*
 * Persistent helper for the exit prompt, a debug panel and quit handling. When Escape (the Android
 * back key) is released, Update opens a two-button confirmation whose action quits the
 * application. OnGUI draws debug buttons only while UserData's ISDEBUG_MODE is on; most of them
 * edit UserData and save at once. On quit, an open name panel sets isVirgin on the save.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlwaysOnline : SingletonAuto<AlwaysOnline>
{
	public static bool ISDebug;
	public BFMessageBox message;
	public Home home;
	public SetNamePanel setNamePanel;
	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			message.info = BFMessageBoxInfo.GetInfo(Model.MessageBoxType.btnX2 | Model.MessageBoxType.customAction, "warning", "Are you sure to exit?", "Yes", "No");
			message.action = () => {
				print("android back press");
				Application.Quit();
			};
			message.Show();
		}
	}
	
	void OnGUI()
	{
		if(UserData.Instance.ISDEBUG_MODE)
		{
			if(GUI.Button(new Rect(10,50,80,30), "speedup"))
			{
				// Runs game time 100 times faster until something resets timeScale.
				Time.timeScale = 100;
			}
			
			if(GUI.Button(new Rect(130,90,110,30), "ReleaseMode"))
			{
				ISDebug = false;
				UserData.Initialize();
				UserData.Save();
			}
			
			if(GUI.Button(new Rect(130,130,110,30), "switchMode"))
			{
				UserData.Instance.ISDEBUG_MODE = !UserData.Instance.ISDEBUG_MODE;
				UserData.Save();
			}
			
			if(GUI.Button(new Rect(130,170,110,30), "showLoots"))
			{
				for(int round = 0; round < 3; round++)
				{
					// Prints, for rounds 0 to 2, the id of every loot in each non-empty seat list.
					Singleton<Dungeon>.Instance.monsterManager.GetLoots(round).ApplyAllItem((List<Loot> list, int index) => {
						if(list != null && list.Count > 0)
						{							
							list.ForEach(item => print(string.Format("round:{0} seat:{1} loot:{2}",round,index,item.id)));
						}
					});
				}
			}
			
			if(GUI.Button(new Rect(10,90,80,30), "consume"))
			{
				home.SynTime(success =>{
					UserData.Instance.ConsumeVigor(0);
				});
			}
			
			if(GUI.Button(new Rect(10,130,80,30), "ToInit"))
			{
				Application.LoadLevel("Init");
			}
			
			if(GUI.Button(new Rect(10,170,80,30), "vigar"))
			{
				UserData.Instance.BuyVigor(90,true);
			}
			
			if(GUI.Button(new Rect(10,210,110,30), "openGuide0"))
			{
				// Open buttons write 0 and close buttons write 2 for the named guide. ClearGuide
				// writes 2 to all four guides, saves and quits.
				UserData.Instance.guides["NewGameGuide"] = 0;
				UserData.Save();
			}
			
			if(GUI.Button(new Rect(130,210,110,30), "closeGuide0"))
			{
				UserData.Instance.guides["NewGameGuide"] = GuideManager.COMPLETED;
				UserData.Save();
			}
			
			if(GUI.Button(new Rect(10,250,110,30), "openGuide1"))
			{
				UserData.Instance.guides["SummonGuide"] = 0;
				UserData.Save();
			}
			if(GUI.Button(new Rect(130,250,110,30), "closeGuide1"))
			{
				UserData.Instance.guides["SummonGuide"] = GuideManager.COMPLETED;
				UserData.Save();
			}
			
			if(GUI.Button(new Rect(10,290,110,30), "openGuide2"))
			{
				UserData.Instance.guides["TeamFormatGuide"] = 0;
				UserData.Save();
			}
			if(GUI.Button(new Rect(130,290,110,30), "closeGuide2"))
			{
				UserData.Instance.guides["TeamFormatGuide"] = GuideManager.COMPLETED;
				UserData.Save();
			}					
			
			if(GUI.Button(new Rect(10,330,110,30), "openGuide3"))
			{
				UserData.Instance.guides["EvolveHeroGuide"] = 0;
				UserData.Save();
			}
			if(GUI.Button(new Rect(130,330,110,30), "closeGuide3"))
			{
				UserData.Instance.guides["EvolveHeroGuide"] = GuideManager.COMPLETED;
				UserData.Save();
			}					
			
			if(GUI.Button(new Rect(10,370,110,30), "unlockall"))
			{
				// Tries scene ids 1 to 8 and 101 to 105, then every dungeon of each special scene
				// after selecting difficulty 0. It passes false to each call and saves once at the
				// end.
				for(int i = 1; i<9;i++)
				{
					UserData.Instance.sceneMgr.TryUnlockScene(i, false);
				}
				
				for(int i = 101; i<106;i++)
				{
					UserData.Instance.sceneMgr.TryUnlockScene(i, false);
				}
				
				UserData.Instance.sceneMgr.specialSceneInfos.ForEach(sceneInfo => {
					sceneInfo.SelectDifficulty(0);
					sceneInfo.dungeonInfos.ForEach(dInfo => {
						UserData.Instance.sceneMgr.TryUnlockDungeon(dInfo.id, false);
					});
					
				});
				
				UserData.Save();
			}

			if(GUI.Button(new Rect(130,370,110,30), "ClearGuide"))
			{
				UserData.Instance.guides["NewGameGuide"] = GuideManager.COMPLETED;
				UserData.Instance.guides["SummonGuide"] = GuideManager.COMPLETED;
				UserData.Instance.guides["TeamFormatGuide"] = GuideManager.COMPLETED;
				UserData.Instance.guides["EvolveHeroGuide"] = GuideManager.COMPLETED;
				UserData.Save();
				Application.Quit();
			}

			if(GUI.Button(new Rect(10,410,110,30), "newArchive"))
			{
				// Unlike ReleaseMode, this reinitializes without saving.
				UserData.Initialize();
			}

		}
	}
	
	void OnApplicationQuit()
	{
		print("OnApplicationQuit");
		if(setNamePanel.IsOpen)
		{
			UserData.Instance.isVirgin = true;
			UserData.Save();
		}
	}
}
