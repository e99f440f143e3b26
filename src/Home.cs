/*
 * Main menu screen. Show refreshes the header stats and unread markers, plays the staggered button
 * entrance, starts an endless cloud-scroll tween, plays the main music and registers the tutorial
 * guides. Most buttons show a sub-panel and hide Home. The gift, settings and login-bonus buttons
 * open on top without hiding it. RefreshUI runs again whenever money, name, gift or store currency
 * events fire, through the handlers added in AddDelegate. SynTime retries a time sync through a
 * message box until it succeeds.
 */
using UnityEngine;
using System.Collections;
using System;
using Soomla.Store;
using Holoville.HOTween;

public class Home : VigorPanel
{
    public TextMesh tm_diamond;
    public TextMesh tm_name;
    public TextMesh txt_level; // 等级
    public TextMesh txt_exp; // 经验条数字表示
    public NumberLabel tm_coin;
    public TeamManage teamManage;
    // 各个分块panel
    public HeroPanel heroPanel;
    public MapPanel dunPanel;
    public BagPanel bagPanel;
    public ShopPanel shopPanel;
    public GiftPanel giftPanel;
    public QuestPanel questPanel;
    public SummonPanel summonPanel;
    public SettingPanel settings;
    public LoginBonusPanel loginBonusPanel;

    public Transform btnRoot;
    public Transform btn0;
    public Transform btn1;
    public Transform bar_exp;
    // 主界面顶栏
    public BottomBar bottom;
    // 标题
    public GameObject title;
    public GameObject menuRoot;
    public GameObject dungeonRoot;
    // 有未读邮件
    public GameObject giftUnread;
    // 有未读任务
    public GameObject questInformRoot;
    public GameObject questUnread1;
    public GameObject questUnCollected;
    public GameObject lbUnread;
    public GameObject heroUnread;
    public GameObject cloud;
    public UnityEngine.Vector3 vigorCenterPos;
    public UnityEngine.Vector3 vigorLeftPos;

    public BFMessageBox messageBox;

    public EvolveHeroGuide evolveHeroGuide;
    public SummonGuide summonGuide;
    public TeamFormatGuide teamGuide;

    void Start ()
    {
        // HOTween is set up before Show, because Show starts tweens right away.
        HOTween.Init (true, true, true);
        HOTween.EnableOverwriteManager(true);
        settings.RefreshSystemAudio ();

        var dailyMissionCount = UserData.QuestManager.dailyMissionInfos.Count;
        Show ();
    }

    public override void Show ()
    {
        base.Show ();
        RefreshUI ();
        StartCoroutine (ShowMainBtn ());
        // The offset is reset on each Show so the relative, endlessly looping tween always starts
        // from the same place. The shared material means every renderer using it scrolls together.
        cloud.renderer.sharedMaterial.mainTextureOffset = Vector2.zero;
        // Each loop moves the offset by (10, -2) relative to its start over 200 seconds, and
        // Loops(-1) repeats it without end.
        Holoville.HOTween.Tweener cloudTween = Holoville.HOTween.HOTween.To(cloud.renderer.sharedMaterial, 200f,
            new Holoville.HOTween.TweenParms().Prop("mainTextureOffset", new UnityEngine.Vector2(10, -2), true).Ease(Holoville.HOTween.EaseType.Linear).Loops(-1));
        ManageTweenComponent (cloudTween);

        settings.PlayMusic(GameData.gameConfig.musicName_main);
	    
        summonGuide.Register();
        teamGuide.Register();
	    GuideDefines.pHomeEnable.Apply(gameObject);
    }

    public void RefreshUI ()
    {
        // 钻石显示
        tm_diamond.text = UserData.Instance.diamond.ToString ();
        // 金币显示
        tm_coin.Number = UserData.Instance.money;
        // 玩家名字
        tm_name.text = UserData.Instance.name;
        // 等级显示
        txt_level.text = UserData.Instance.level.ToString ();
        // 经验百分比
        txt_exp.text = string.Format ("{0:P1}", UserData.Instance.expProgress);
        // expProgress is used as a fraction. Example: 0.253 shows as 25.3 % through the P1 format
        // and scales the bar to 0.253 of its width.
        bar_exp.localScale = new Vector3 (UserData.Instance.expProgress, 1f, 0f);

        // 邮件红点
        ShowUnreadGift ();
        // 任务红点
        ShowUnreadQuest ();
        // loginBonus红点
        ShowUnreadLoginBonus();
        // hero红点
        ShowUnreadHero();
    }

    /// <summary>
    /// The event arguments are ignored; the signature only matches
    /// StoreEvents.OnCurrencyBalanceChanged.
    /// </summary>
    private void RefreshDiamond (VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
        RefreshUI ();
    }

    public void SynTime (Action<bool> action)
    {
        // The message box retry calls SynTime again with the same callback. This repeats until a
        // sync succeeds, and the callback is never called with false.
        // 联网取时间
        Singleton<BattleForceClient>.Instance.SyncTime (
            success => {
            if(success)
            {
                if(action != null)
                {
                    action(true);
                }
            }
            else{
                messageBox.info = BFMessageBoxInfo.GetInfo(MessageBoxType.btnX1 | MessageBoxType.customAction, "Warning", "Please run the game in good network", "Yes", "No");
                messageBox.action = ()=> SynTime(action);
                messageBox.Show();
            }
        }, false);
    }
    // 入场动画
    private IEnumerator ShowMainBtn ()
    {
        // delay counts the children already animated, so each button starts 0.1 s after the one
        // before it.
        var delay = 0;
        btn0.localPosition = new Vector3 (btn0.localPosition.x, -2.67f);
        btn1.localPosition = new Vector3 (btn1.localPosition.x, -2.67f);
        foreach (Transform trans in btnRoot)
        {
            // Each child is placed at y -3.67 and tweened relatively up by 1, to -2.67, over 0.2
            // s. Example: the third child has delay 2 and starts at 0.2 s.
            trans.localPosition = new Vector3 (trans.localPosition.x, -3.67f);
            Holoville.HOTween.HOTween.To (trans, 0.2f, "localPosition", new Vector3 (0, 1f, 0), true, 
                        EaseType.EaseOutSine, 0.1f * delay);
            delay++;
        }
        // With n children this waits 0.1 × n seconds, which is just after the last child has
        // started its tween.
        yield return new WaitForSeconds (0.1f * delay);
        // btn0 and btn1 move from -2.67 to absolute heights of -1.27 and -0.13. btn1 takes a
        // little longer, so they arrive one after the other.
        Holoville.HOTween.HOTween.To (btn0, 0.3f, "localPosition", 
            new Vector3 (btn0.localPosition.x, -1.27f), false, EaseType.EaseOutSine, 0);
        Holoville.HOTween.HOTween.To (btn1, 0.4f, "localPosition", 
            new Vector3 (btn1.localPosition.x, -0.13f), false, EaseType.EaseOutSine, 0);
    }

    // -------------------未读信息显示----------------------
    private void ShowUnreadGift ()
    {
        giftUnread.SetActive (UserData.Instance.awardManager.IsUnreadGift);
    }

    private void ShowUnreadLoginBonus()
    {
        lbUnread.SetActive(UserData.Instance.loginBonusManager.canGain);
    }

    private void ShowUnreadQuest ()
    {
        // A collectable mission takes priority: while one exists, only the uncollected marker is
        // set, and questUnread1 is updated only when nothing can be collected.
        bool canCollect = UserData.Instance.awardManager.IsMissionCanCollect;
        bool isUnread = UserData.Instance.awardManager.IsUnreadMission;
        questInformRoot.SetActive(isUnread || canCollect);
        questUnCollected.SetActive(canCollect);
        if (canCollect)
        {
            return;
        }
        else
        {
            questUnread1.SetActive (isUnread);
        }
    }

    private void ShowUnreadHero ()
    {
        heroUnread.SetActive (UserData.Instance.isNewHeroUnread);
    }

    private void OnSettingPress ()
    {
        settings.Show ();
    }

    private void OnGiftPress ()
    {
        giftPanel.Show ();
    }

    private void OnQuestPress ()
    {
        questPanel.Show ();
        Hide ();
    }

    private void OnHeroPress ()
    {
        heroPanel.Show (false);
        Hide ();
    }

    private void OnTeamPress ()
    {
        // teamTarget tells TeamManage that it was opened from Home.
        teamManage.teamTarget = TeamTarget.home;
        teamManage.Show ();
        Hide ();
    }

    private void OnBagPress ()
    {
        // The bag always opens on the material item type.
        bagPanel.bagItemType = Model.ItemType.material;
        bagPanel.Show();
        Hide();
    }

    public void OnShopPress ()
    {
        // The shop always opens on the market tab.
        shopPanel.currTab = ShopPanel.Tab.market;
        shopPanel.Show ();
        Hide ();
    }

    private void OnDungeonPress ()
    {
        dunPanel.Show();
        Hide();
    }

    private void OnSummonPress ()
    {
        summonPanel.Show ();
        Hide ();
    }

    private void OnLoginBonusPress()
    {
        loginBonusPanel.Show();
    }
    
    protected override void AddDelegate()
    {
        base.AddDelegate();

        // Each handler is removed again in RemoveDelegate.
        UserData.onMoneyChanged += RefreshUI;
        UserData.OnNameChanged += RefreshUI;
        UserData.onGiftChanged += RefreshUI;
        StoreEvents.OnCurrencyBalanceChanged += RefreshDiamond;
    }

    protected override void RemoveDelegate()
    {
        base.RemoveDelegate();
        UserData.onTimeSynced -= ShowSynedVigorRemain;
        UserData.onMoneyChanged -= RefreshUI;
        UserData.OnNameChanged -= RefreshUI;
        UserData.onGiftChanged -= RefreshUI;
        StoreEvents.OnCurrencyBalanceChanged -= RefreshDiamond;
    }
}
