/*
 * Holds the game's tuning values and asset names in a ScriptableObject asset that GameData loads
 * from Resources under "GameConfig". Values saved in that asset take precedence over the
 * initializers written here. Timing fields set durations and intervals for loot pop-ups, pickups,
 * panel animations and map dragging, while the string and array fields name sprites, music and the
 * audio bus. Lookup tables for colours, store product ids, product icons and sorting layer names
 * are built lazily on first read and cached in private fields. Static helpers compose card and
 * equipment frame image names, reading the loaded instance through GameData.gameConfig.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public class GameConfig : ScriptableObject {
    public float showTimePerLoot = 0.3f;//彈出項目間隔時間
                                        //pop - up time interval
    public float loseShowTime = 2.0f;//敗北時秀出的時間
                                     //shows lost time
    public float upgradeDuration = 2;//升級時間
    /// <summary>
    /// Seconds. With the defaults, a dropped item falls for 0.1, waits 1.2 before pickup and then
    /// flies for 0.35, so 1.65 seconds pass before it reaches the character.
    /// </summary>
    public float pickupFallDuration = 0.1f;//掉落掉地上的時間(掉落物)
                                           //Duration of falling to the ground (fell objects)
    public float pickupFallWaitDuration = 1.2f;//撿起掉落物之前
                                               //Before picking up the fell object
    public float pickupFlyDuration = 0.35f;//被撿拾後飛去人物的時間
                                           //Time of fall picked up and get to the character
    public float pickupMoneyDuration = 0.5f;//金幣吃起後更新顯示金額的時間
    /// <summary>
    /// These two fields have no initializer, so they hold no value until one is set in the asset.
    /// </summary>
    public string speedupX1Images;
    public string speedupX3Images;
    public float funcPanelAnimDura = 0.3f; //底下按鈕播放時間
                                           //Duration of the button
    public float autoUpgradeInterval = 0.5f; // 5 秒等同一秒更新 5次升級
                                             //5 seconds as one second updates to 5 times the upgrade
    public float popupTextLeftBound = -4.5f; //跳字往左邊最左邊界限位置
                                             //the leftmost limit position of the dialog
    public float mapDragThreshold = 50; // 拖拉地圖閥值, 當沒有超過閥值時, 放開不會移動.
                                        //Drag the map valve : when it's not over the vavle, left it will not move
    public float mapDragMoveRatio = 0.002f; // 拖拉地圖每一 pixel 對應移動的 坐標
    /// <summary>
    /// Seconds of sliding after release. With mapDragMoveRatio at 0.002, a drag of 50 pixels, the
    /// threshold, equals 0.1 coordinate units.
    /// </summary>
    public float mapMoveAfterDragDura = 0.2f; // 拖拉地圖放開之後 地圖自動滑動的時間
    public float heroHpOffset = 0.2f; // 英雄身上的血量條偏移
                                      //Health bar on the hero's body offset
    public int[] cardRankNos;//卡匣卡片圖片
    /// <summary>
    /// Format string: CardBackgroundImage fills {0} with a cardJobs entry and {1} with a
    /// cardRankNos entry.
    /// </summary>
    public string cardBackground;//卡片背景圖片
    public string[] cardFrames;//卡片邊框圖片
    public string[] iconFrames;//物品圖片背景
    public string[] iconBackgrounds;//物品圖片背景
    public string[] iconMaterialFrames;//素材框圖片
    public string iconMaterialBackground;//素材框底圖
    public Color[] dungeonNameColors;
    public string[] backgroundImages;//背景底圖
    public string[] battleTileImages;//下方區塊
    public string[] sceneMapImages;//地圖配置
    public string rewardBoxImage = "ico-battle-drop"; // 獎勵箱圖片
                                                      //picture of awarding box
    public string autoPlayImage = "btn-battle-auto"; // 自動扭圖片
                                                     //auto play picture
    public string pauseImage = "btn-battle-pause"; // 暫停圖片
                                                   //pause picture

    public string[] jobFlagImage;//職業旗圖片
    public string[] smallJobFlagImage;//小職業旗圖片
    public string[] cardJobs;//職業符號圖片

    public string moneyImage = "ico-coin";  // 金錢圖片
    public string gemImage = "ico-gem"; // 寶石圖片
    public string shopGemImage = "ico-btn-gem-store";
    public string audioSoundBusName = "EffectSound";

    #region musicNames;
    public string musicName_main = "bgm-main";
    public string musicName_map = "bgm-main2";
    public string musicName_win = "bgm-win";
    public string musicName_lose = "bgm-lost";
    public string musicName_scene12 = "bgm-battle";
    public string musicName_scene34 = "bgm-battle2";
    public string musicName_scene56 = "bgm-battle3";
    public string musicName_scene78 = "bgm-battle4";
    public string musicName_sceneDynamic = "bgm-battle5";
    /// <summary>
    /// Uses the same clip name as musicName_scene12.
    /// </summary>
    public string musicName_guide = "bgm-battle";
    #endregion

    public Research[] research = new Research[6];

    /// <summary>
    /// 600 seconds, so one restore every ten minutes.
    /// </summary>
    public float vigorRestoreSecond = 600; // 體力每次恢復時間

    #region Language图片适应语言
    Dictionary<string, Color32> _colorMap;
    /// <summary>
    /// Built once on the first read, and later reads return the same dictionary, so edits to it
    /// last for the session. Indexing a colour name that is not listed throws KeyNotFoundException.
    /// </summary>
    public Dictionary<string, Color32> colorMap {
        get {
            if (_colorMap == null) {
                _colorMap = new Dictionary<string, Color32>(){
                    { "yello", new Color32(0xFA,0xFF,0x00,0xFF) },
                    { "blue", new Color32(45,99,184,0xFF)},//"#2d63b8"
                    { "red", new Color32(0xEE,0x0B,0x00,0xFF)},//"#ee0b00"
                    { "brown", new Color32(94, 66 ,29,0xFF)},//"#5e421d"
                    { "gray", new Color32(145 ,145,145,0xFF)},//"#919191"
                    { "silver", new Color32(227,227,227,0xFF)},//"#e3e3e3"
                    { "golden", new Color32(255,255,60,0xFF)},//"#ffff3c"
                    { "black", (Color32)Color.black},
                    { string.Empty, (Color32)Color.white},
                };
            }
            return _colorMap;
        }
    }
    #endregion


    List<string> _productNameList;
    /// <summary>
    /// Six store product ids in a fixed order, which productIcoMap depends on by index.
    /// </summary>
    public List<string> productNameList {//商品txt檔
        get {
            if (_productNameList == null) {
                _productNameList = new List<string>();
                _productNameList.Add("battleforce.gem100");
                _productNameList.Add("battleforce.gem500");
                _productNameList.Add("battleforce.gem3000");
                _productNameList.Add("battleforce.gem5000");
                _productNameList.Add("battleforce.gem9999");
                _productNameList.Add("battleforce.happyboost");
            }
            return _productNameList;
        }
    }
    Dictionary<SortingLayerEnum, string> _sortinglayerNameStr;
    /// <summary>
    /// Maps each SortingLayerEnum member to a string equal to its own name. A member missing from
    /// this table throws on lookup.
    /// </summary>
    public Dictionary<SortingLayerEnum, string> sortinglayerNameStr {
        get {
            if (_sortinglayerNameStr == null) {
                _sortinglayerNameStr = new Dictionary<SortingLayerEnum, string>(){
                    { SortingLayerEnum.Board, "Board" },
                    { SortingLayerEnum.BoardEffect, "BoardEffect" },
                    { SortingLayerEnum.BattleUI, "BattleUI" },
                    { SortingLayerEnum.Settle, "Settle" },
                    { SortingLayerEnum.Home, "Home" },
                    { SortingLayerEnum.HeroPanel, "HeroPanel" },
                    { SortingLayerEnum.HeroPanelBottom, "HeroPanelBottom" },
                    { SortingLayerEnum.FuncPanel, "FuncPanel" },
                    { SortingLayerEnum.HeroDetail, "HeroDetail" },
                    { SortingLayerEnum.TeamManage, "TeamManage" },
                    { SortingLayerEnum.Powerup, "Powerup" },
                    { SortingLayerEnum.ChooseHero, "ChooseHero" },
                    { SortingLayerEnum.ChooseHeroBottom, "ChooseHeroBottom" },
                    { SortingLayerEnum.ChooseHeroDetail, "ChooseHeroDetail" },
                    { SortingLayerEnum.ChooseHeroTitle, "ChooseHeroTitle" },
                    { SortingLayerEnum.MapPanel, "MapPanel" },
                    { SortingLayerEnum.DungeonPanel, "DungeonPanel" },
                    { SortingLayerEnum.DungeonItem, "DungeonItem" },
                    { SortingLayerEnum.DungeonConfirm, "DungeonConfirm" },
                    { SortingLayerEnum.BagPanel, "BagPanel" },
                    { SortingLayerEnum.BagTitle, "BagTitle" },
                    { SortingLayerEnum.BagDetail, "BagDetail" },
                    { SortingLayerEnum.Popup, "Popup" },
                    { SortingLayerEnum.Default, "Default" },
                    { SortingLayerEnum.DefaultUp, "DefaultUp" },
                    { SortingLayerEnum.Guide, "Guide" },
                    { SortingLayerEnum.GuideUp, "GuideUp" },
                };
            }
            return _sortinglayerNameStr;
        }
    }

    Dictionary<string, string> _productIcoMap;

    /// <summary>
    /// Indexes 0–4 get "iap-gems-001" to "iap-gems-005" through the {0:000} format of i + 1, and
    /// index 5 gets the boost icon. The first read also builds productNameList. Reordering that
    /// list changes the mapping, and fewer than six entries throws ArgumentOutOfRangeException.
    /// </summary>
    public Dictionary<string, string> productIcoMap {
        get {
            if (_productIcoMap == null) {
                _productIcoMap = new Dictionary<string, string>(); // keyl是 unity iaplog的
                for (int i = 0; i < 5; i++) {
                    _productIcoMap.Add(productNameList[i], string.Format("iap-gems-{0:000}", i + 1));
                }
                _productIcoMap.Add(productNameList[5], "iap-30days-boost");
            }
            return _productIcoMap;
        }
    }
    // Add for 卡片系統
    public static string CardBackgroundImage(int job, int star) {
        // Reads the instance held by the GameData singleton, so GameData must be loaded, and job
        // and star must be valid indexes into cardJobs and cardRankNos.
        return string.Format(GameData.gameConfig.cardBackground, GameData.gameConfig.cardJobs[job], GameData.gameConfig.cardRankNos[star]);
    }
    // Add for 卡片系統
    public static string EQIconBackgroundImage(int star) {
        // Star 3 gives "ico-frame-grade3-bg". There is no range check, so any int is accepted.
        return "ico-frame-grade" + star + "-bg";
    }
    // Add for 卡片系統
    public static string EQIconFrameImage(int star) {
        // Same pattern without the suffix: star 3 gives "ico-frame-grade3".
        return "ico-frame-grade" + star;
    }
}
