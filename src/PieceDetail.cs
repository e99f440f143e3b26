/*
 * Shows the detail view for one bag or shop item: its name, drop source and description, plus, for
 * spirit items, the hero they summon and how many pieces that takes, and, for shop goods, a
 * centred price row. Summoning consumes the pieces, adds the hero to the user data and plays a
 * timed reveal effect. Tapping the screen afterwards closes the effect, re-runs Show and refreshes
 * the bag. The go-to-stage button closes this panel and its parent screens, opens the map on the
 * dropping scene and presses that stage's item one frame later. Show must run after itemInfo (and
 * goodsInfo for shop pieces) is set.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;


public class PieceDetail : Panel {

    public ItemInfo itemInfo;
    public GoodsInfo goodsInfo;
    public bool isShopPiece;

    //parent element
    public Title title;
    public BottomBar bottom;
    public MapPanel mapPanel;
    public DungeonPanel ptDungeonPanel;
    public DungeonPanel specialDungeonPanel;

    //child element
    public SlotItem pieceItem;
    public SlotItem heroItem;
    public SlotItem effectMaterail;
    public TextMesh txt_title;
    public TextMesh detail_left;
    public TextMesh detail_center;

    public TextMesh drop;
    public TextMesh txt_summon;
    public TextMesh price;
    public TextMesh effeHeroName;

    public HeroDetail heroDetail;
    public GameObject summonBtn;
    public GameObject shopContent;
    public GameObject effeStarRoot;
    public GameObject effeRoot;
    public GameObject rotateLight;
    public GameObject gotoDungeonBtn;
    public ShopPanel shopPanel;

    public SpriteRenderer costIco;
    public SpriteRenderer cardHightLight;
    public Transform dynamicRoot;
    public BFMessageBox messageBox;

    public HeroItem effeHero;
    public Animator shiningAnimator;
    public BagPanel bagPanel;
    public StarsEffe starsEffe;

    /// <summary>
    /// Lazily built hero for itemInfo's summonId and summonStar; Show clears it so a changed
    /// itemInfo never reuses a stale hero.
    /// </summary>
    HeroInfo _summonHero = null;
    HeroInfo summonHero{
        get{
            if(_summonHero == null){
                _summonHero = HeroInfo.CreateHero(itemInfo.summonId, itemInfo.summonStar, 0, 1);
            }
            return _summonHero;
        }
    }

    /// <summary>
    /// Set once in Start; this action runs only after the summon effect's tap check. It re-runs
    /// Show so the spirit count reflects the consumed pieces, and refreshes the bag only when one
    /// is assigned.
    /// </summary>
    void Start(){
        panelFuncGenerator.tapScreenAction = delegate {
            effeRoot.SetActive(false);
            Show();
            if(bagPanel)bagPanel.Refresh();
        };
    }
    
    public override void Show () {
        base.Show();
        _summonHero = null;
        //set common
        txt_title.text = itemInfo.name;
        drop.text = itemInfo.dropSource;

        bool isSpirit = itemInfo.isSpirit;
        heroItem.gameObject.SetActive(isSpirit);
        // Summoning is offered only for spirits opened from the bag, never for shop goods.
        summonBtn.SetActive(isSpirit && !isShopPiece);
        // A dropDungeonId of 0 hides the go-to-stage button.
        gotoDungeonBtn.SetActive(itemInfo.dropDungeonId != 0);
        //hero spec
        if(isSpirit){
            SlotInfo hSlotInfo = SlotInfo.GenFromHeroInfo(summonHero,true,false,false,false);
            SlotInfo.SetDefault(hSlotInfo);
            heroItem.slotInfo = hSlotInfo;
            heroItem.Show();
            txt_summon.text = string.Format("{0}",itemInfo.summonNum);
        }
        detail_left.gameObject.SetActive(isSpirit);
        detail_center.gameObject.SetActive(!isSpirit);
        if(isSpirit){
            detail_left.text = itemInfo.description;
        }else{
            detail_center.text = itemInfo.description;
        }

        shopContent.SetActive(isShopPiece);

        //shop spec
        if(isShopPiece){
            //setting text
            price.text = goodsInfo.price.ToString();
            // Show resets the title at its start, so the quantity suffix does not pile up over
            // repeated calls.
            txt_title.text +=  "X" + goodsInfo.quantity;

            // Lays the icon at x 0 and the price right after it, then shifts the row left by half
            // its width plus the margin. Example: icon 0.3 wide and price 0.5 wide give width 0.9,
            // so the root x is 0.18 - 0.45 = -0.27.
            float margin = 0.18f;

            //resource, text and width
            costIco.GetComponent<SpriteRenderer>().sprite = 
                SpriteFactory.GetSpriteByName(goodsInfo.image);
            costIco.transform.localPosition = Vector3.zero;
            float space = 0.1f;
            float iconWidth = costIco.bounds.size.x;                              
            price.transform.localPosition = new Vector3(iconWidth + space, 0,0);
            float width = iconWidth + space + price.renderer.bounds.size.x;
            dynamicRoot.localPosition = new Vector3(margin - 0.5f * width, 0.63f, 0);

        }

        // Shop pieces pass no amount config; spirits get an empty prefix and other items an "X"
        // prefix.
        var cfg = isShopPiece? null:
        isSpirit? 
            AmountConfig.GetInfo(string.Empty, "black", false, false, -1f, -1f):
            AmountConfig.GetInfo("X", "black", false, false, -1f, -1f);


        // The summon condition text is shown only for spirits outside the shop.
        var cond = isShopPiece || !isSpirit? string.Empty : itemInfo.summonCond;
        var slotInfo = SlotInfo.GenFromItemInfo(itemInfo, !isShopPiece, cfg, cond);        
        pieceItem.slotInfo = slotInfo;
        pieceItem.Show();
    }

    public override void Hide(){
        base.Hide();
        shopContent.SetActive(false);
    }
    
    void OnHeroPress(){
        heroDetail.heroInfo = summonHero;
        heroDetail.transform.localPosition = new Vector3(0.01f, -0.33f,-3);
        heroDetail.SetSortingLayer("Popup", true);
        heroDetail.Show();
    }

    void OnHeroSummonPress(){
        // On failure a warning is shown and the method returns before any hero is added. The hero
        // is added before the effect starts, so the effect is display only.
        if(!itemInfo.Consume(itemInfo.summonNum, true)){
            messageBox.info = BFMessageBoxInfo.GetWarningInfo("Not enough spirits", true);
            messageBox.Show();
            Debug.Log("can't comsume item:" + itemInfo.bagQuantity + ":" + itemInfo.quantity);
            return;
        }

        UserData.Instance.AddHero(summonHero,true);
        
        StartCoroutine(ShowEffe());
    }
    
    /// <summary>
    /// Resets every reused effect object to its starting state before each summon: the material is
    /// white and unscaled, the highlight is hidden at scale 1.1 x 1, the hero is hidden, and the
    /// name has zero height so it can grow in later.
    /// </summary>
    void InitEffe(){
        effeRoot.SetActive(true);
        effeHero.gameObject.SetActive(false);
        effeHero.heroInfo = summonHero;
        effeHero.Show();
        effeHero.SetSortingLayer("Default", true);
        
        GameTool.SetToTargetColor(effectMaterail.transform, Color.white);
        
        effectMaterail.gameObject.SetActive(false);
        effectMaterail.Show(SlotInfo.GenFromItemInfo(itemInfo, false, null, string.Empty));
        effectMaterail.transform.localPosition = Vector3.zero;
        effectMaterail.transform.localScale = new Vector3(1,1,0);
        
        cardHightLight.gameObject.SetActive(false);
        cardHightLight.color = Color.white;
        cardHightLight.transform.localScale = new Vector3(1.1f,1,1);
        
        shiningAnimator.gameObject.SetActive(false);
        
        starsEffe.Hide();
        rotateLight.SetActive(false);
        
        effeHeroName.text = summonHero.name;
        effeHeroName.transform.localScale = new Vector3(1,0,1);
    }

    /// <summary>
    /// Timeline: the material rises from y -3 in 0.4s. After 1s the highlight appears, and the
    /// material doubles in size and fades while the highlight grows. After 0.5s more the highlight
    /// fades over 1s and the hero appears. After another 1s the shine starts, stars show for 3-star
    /// or higher summons, the light spins endlessly and the name scales up. The tap check is then
    /// armed after 1s.
    /// </summary>
    IEnumerator ShowEffe(){
        InitEffe();
        
        MasterAudio.PlaySound("se-pray");
        effectMaterail.gameObject.SetActive(true);
        
        HOTween.From(effectMaterail.transform, 0.4f, "localPosition", 
            new Vector3(0, -3, 0), 
            true, EaseType.EaseInSine, 0);
        yield return new WaitForSeconds(1);
        //0.5秒闪
        cardHightLight.gameObject.SetActive(true);
        HOTween.To(effectMaterail.transform, 0.4f, "localScale", 
                  new Vector3(2,2,0), false, EaseType.EaseInSine);
        GameTool.TweenTargetColor(effectMaterail.transform, 
                 0.4f, new Color(1f,1f,1f,0));
        HOTween.To(cardHightLight.transform, 0.4f, "localScale", 
                  new Vector3(2f,2,0), false, EaseType.EaseInSine);
        
        yield return new WaitForSeconds(0.5f);
        HOTween.To(cardHightLight, 1, "color", new Color(1,1,1,0), 
                   false, EaseType.EaseInSine);
        effeHero.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);

        shiningAnimator.gameObject.SetActive(true);
        if(itemInfo.summonStar >= 3)
            starsEffe.Show();
        rotateLight.SetActive(true);
        Tweener tw = HOTween.To(rotateLight.transform, 10, 
                     new TweenParms()
                                .Prop("rotation", new Vector3(0,0,360), true)
                                .Loops(-1, LoopType.Restart)
                                .Ease(EaseType.Linear));
        // The endlessly looping rotation is handed to ManageTweenComponent along with the panel's
        // other tweens.
        ManageTweenComponent(tw);
        HOTween.To(effeHeroName.transform, 0.4f, "localScale", 
                  Vector3.one, false, EaseType.EaseInSine);
        
        MasterAudio.PlaySound("se-secondary-class");
        StartCoroutine(panelFuncGenerator.StartCheckTapScreen(1f));
    }

    public DungeonInfo tmpDI;
    /// <summary>
    /// A locked stage only shows a warning. Otherwise the method hides this panel, the title stack
    /// entry, title, bottom bar and whichever parent is open (shop or bag), then opens the map and
    /// clicks the stage's scene. Normal stages also get their list refreshed at the stage's
    /// difficulty.
    /// </summary>
    void GoToDungeon(){

        tmpDI = DungeonInfo.GetDungeonInfo(itemInfo.dropDungeonId);
        print(string.Format("Source Scene:{0} no:{1} id:{2}",
                            tmpDI.scene, tmpDI.no, tmpDI.id));
        if(tmpDI.unlocked){
            Hide();
            title.PopStack();
            title.Hide();
            bottom.Hide();
            if(isShopPiece){
                shopPanel.Hide();
            }else{
                bagPanel.Hide();
            }
            DungeonInfo info = DungeonInfo.GetDungeonInfo(itemInfo.dropDungeonId);
            mapPanel.Show();
            mapPanel.SimulateClickScene(info.scene);
            if(!info.isSpecialDungeon){
                ptDungeonPanel.RefreshListByDiff(info.difficulty);
            }
            StartCoroutine(DelaySimulatePress(info));

        }
        else{
            messageBox.info = BFMessageBoxInfo.GetWarningInfo("Stage is locked", true);
            messageBox.Show();
        }
    }

    /// <summary>
    /// Waits one frame so the item lookup runs after the scene click and list refresh issued this
    /// frame. Special stages are looked up in their own panel.
    /// </summary>
    IEnumerator DelaySimulatePress(DungeonInfo dInfo){
        yield return null;
        DungeonPanel panel = dInfo.isSpecialDungeon? specialDungeonPanel : ptDungeonPanel;
        panel.GetDungeonItemById(dInfo.id).OnPress();
    }

    /// <summary>
    /// Buying is delegated entirely to the shop panel with this piece's goods.
    /// </summary>
    void Buy(){
        shopPanel.BuyGoodsItem(goodsInfo);
    }

}
