// Builds the game's scene in code: one root object per scene object with the game's own
// component, every serialized reference still null filled by one rule, and the few things the
// rule cannot know set by hand.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    public static readonly Assembly game = typeof(GameData).Assembly;
    public static readonly Assembly engine = typeof(GameObject).Assembly;

    // Battle objects live under the dungeon root, which the game swaps with the menu root for a fight.
    static readonly string[] dungeonTypes = { "Dungeon", "Battle", "Board", "HUD", "BattlePrepareController",
        "BattleSettings", "SettleController", "LosePanel", "RewardController" };
    // Scene objects outside both roots.
    static readonly string[] globalTypes = { "GameData", "AlwaysOnline", "BFMessageBox", "PopupText", "PopupWarning1",
        "SceneLoadingPanel", "GuideManager", "XiaoMiService" };
    // Scene objects under the menu root that are not panels.
    static readonly string[] menuTypes = { "Title", "BottomBar", "ClickToStart", "SummonGuide", "TeamFormatGuide",
        "EvolveHeroGuide", "LoadingPanel" };
    // Grid cells and prefabs: never scene roots.
    static readonly string[] notRoots = { "DungeonItem", "AwardContainer", "GalleryJobController", "UIGridWindowContainer",
        "ListContainer", "SlideAnimatePanel", "VigorPanel" };
    // Object fields that the code takes a component from: owner type, field ("*" for all),
    // component, and "off" for objects that start switched off.
    static readonly string[][] parts = {
        new[] { "Home", "cloud", "MeshRenderer" },
        new[] { "ShopPanel", "marketRoot", "tk2dUIScrollableArea" }, new[] { "HeroDetail", "close", "tk2dUIItem" },
        new[] { "TeamManage", "heroItems", "tk2dUIItem" },
        new[] { "SecClass", "jobItems", "tk2dUIItem" }, new[] { "Evolve", "heroName", "TextMesh" },
        new[] { "SacrificePanel", "effeText", "TextMesh" }, new[] { "PopupText", "tm", "LayoutElement" },
        new[] { "SecClass", "secondaryClassIco", "SpriteRenderer" }, new[] { "SecClass", "effeMaterial", "HeroItem" },
        new[] { "SecClass", "effeTxt", "TextMesh" }, new[] { "SummonPanel", "silverPlane", "MeshRenderer" },
        new[] { "SummonPanel", "goldenPlane", "MeshRenderer" }, new[] { "ItemsEnhance", "equipItems", "tk2dUIItem" },
        new[] { "PowerUp", "powerTxt", "TextMesh" }, new[] { "HUD", "pickupPrefab", "UIGridWindow" },
        new[] { "SettleController", "rewardBoxes", "SpriteRenderer" },
        new[] { "StatusAnimation", "*", "SpriteRenderer", "off" } };
    // The cell component of each grid of a list screen, in the order of its gws.
    static readonly Dictionary<string, string[]> grids = new Dictionary<string, string[]> {
        { "AwardContainer", new[] { "SlotItem" } }, { "BagPanel", new[] { "SlotItem" } },
        { "ChoseHero", new[] { "HeroItem" } }, { "HeroPanel", new[] { "HeroItem" } },
        { "DungeonItem", new[] { "SlotItem" } }, { "DungeonPanel", new[] { "DungeonItem" } },
        { "SpecialDunPanel", new[] { "SpecialSceneTabItem", "DungeonItem" } },
        { "GalleryJobController", new[] { "SlotItem" } }, { "GiftPanel", new[] { "GiftItem" } },
        { "HeroDetail", new[] { "SlotItem", "SlotItem" } }, { "LoginBonusPanel", new[] { "SlotItem" } },
        { "PowerUp", new[] { "DetailStatusBar", "DetailStatusBar" } }, { "QuestPanel", new[] { "QuestItem" } },
        { "SceneAwardPanel", new[] { "SceneAwardItem" } }, { "ShopIAP", new[] { "GemGoodsItem" } },
        { "ShopPanel", new[] { "GoodsItem" } }, { "SweepPanel", new[] { "SlotItem" } },
        { "TeamFormation", new[] { "TeamFormationItem" } } };
    // Children of a grid's cell template that its OnItemUpdate finds by name.
    static readonly Dictionary<string, string[]> cellChildren = new Dictionary<string, string[]> {
        { "LoginBonusPanel", new[] { "gained", "today" } } };
    // Sizes of the arrays of scene objects that the code indexes.
    static readonly Dictionary<string, int> sizes = new Dictionary<string, int> {
        { "GalleryPanel.galleryControllers", 7 }, { "QuestDetail.icos", 3 }, { "QuestDetail.awards", 3 },
        { "SettingPanel.checks", 4 }, { "DungeonItem.stars", 3 }, { "HeroItem.stars", 6 }, { "SlotItem.stars", 6 },
        { "StarsEffe.stars", 6 }, { "SkillsEnhance.skillItems", 4 }, { "PowerUp.tms", 8 }, { "PowerUp.slotItems", 6 },
        { "SecClass.jobItems", 5 }, { "BottomBar.btnBgs", 9 }, { "SettleController.starObjs", 3 },
        { "SettleController.rewardBoxes", 6 }, { "SettleController.heroUpgradeItems", 6 }, { "MapPanel.sceneNames", 8 },
        { "MapPanel.sceneLocks", 8 }, { "TeamManage.heroItems", 6 },
        { "ItemsEnhance.equipItems", 3 }, { "ItemsEnhance.tm_progress", 3 }, { "ItemsEnhance.materialItems", 1 } };
    // Object fields that hold a screen of the scene: owner.field and the screen's component.
    static readonly Dictionary<string, string> screens = new Dictionary<string, string> {
        { "HeroDetail.heroPanel", "HeroPanel" }, { "HeroDetail.chooseHero", "ChoseHero" } };
    static readonly string[] heroParts = { "Hero", "HeroAnimation", "HeroPrepare", "SkillManager", "StatusAnimation" };

    static List<Component> roots = new List<Component>();
    static bool reload;

    public static Type FindType(string name)
    {
        return game.GetType(name) ?? engine.GetTypes().FirstOrDefault(t => t.Name == name);
    }

    static bool IsRootType(Type t)
    {
        if (t.IsAbstract || t.IsGenericType || notRoots.Contains(t.Name) || !typeof(MonoBehaviour).IsAssignableFrom(t))
            return false;
        if (dungeonTypes.Contains(t.Name) || globalTypes.Contains(t.Name) || menuTypes.Contains(t.Name))
            return true;
        for (Type b = t.BaseType; b != null; b = b.BaseType)
        {
            if (b.Name == "Panel" || b.IsGenericType && (b.Name.StartsWith("Singleton")))
                return true;
        }
        return false;
    }

    /// <summary>
    /// A new scene on a clean engine: the objects, their fields, then one frame.
    /// </summary>
    public static void Build()
    {
        EngineRuntime.Reset();
        // The save's change events drop the handlers of the objects just destroyed.
        foreach (FieldInfo f in typeof(UserData).GetFields(BindingFlags.Static | BindingFlags.Public))
        {
            if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                f.SetValue(null, null);
        }
        Load();
    }

    // Also a level load, where the objects kept across loads stay and are not made again.
    static void Load()
    {
        EngineRuntime.onLoadLevel = name => reload = true;
        roots.Clear();

        // The main camera, ten units in front of the board: pointer positions are world positions.
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<tk2dCamera>();
        cam.AddComponent<AutoNativeResolutionLandscape>();

        GameObject menu = new GameObject("Menu");
        GameObject dungeon = new GameObject("Dungeon");
        foreach (Type t in game.GetTypes().Where(IsRootType).OrderBy(t => t.Name).Append(typeof(BattleForceClient)))
        {
            Component kept = EngineRuntime.Roots.Select(r => r.GetComponent(t)).FirstOrDefault(c => c != null);
            if (kept != null)
            {
                roots.Add(kept);
                continue;
            }
            GameObject go = new GameObject(t.Name);
            go.SetActive(false);
            if (dungeonTypes.Contains(t.Name))
                go.transform.parent = dungeon.transform;
            else if (!globalTypes.Contains(t.Name) && (typeof(Panel).IsAssignableFrom(t) || menuTypes.Contains(t.Name)))
                go.transform.parent = menu.transform;
            roots.Add(go.AddComponent(t));
        }
        Board board = (Board)roots.Find(r => r is Board);
        BuildSeats(board);
        // Prefabs take their scene references from the roots, as the scene's prefabs did.
        RegisterPrefabs();
        foreach (Component c in roots.ToArray())
        {
            SetIfField(c, "menuRoot", menu);
            SetIfField(c, "dungeonRoot", dungeon);
            Fill(c, 0);
        }
        // The formation list's rows: the board's front and back rows and its columns.
        ((TeamFormation)roots.Find(r => r is TeamFormation)).infos = new[] { "Front Row", "Back Row", "Column" }
            .Select(n => new TeamFormationInfo { name = n, description = n + " desc" }).ToList();
        // The start button is pressed through its collider; the prepares are the seated heroes'.
        BattlePrepareController prepare = (BattlePrepareController)roots.Find(r => r is BattlePrepareController);
        prepare.btnStart.name = "btn-start";
        prepare.btnStart.gameObject.AddComponent<BoxCollider2D>();
        prepare.heroPrepares = prepare.board.heros.Select(h => h.prepare).ToArray();
        // The summon screen's two books, one of each kind; the market's special offers, told apart by name.
        SummonPanel summon = (SummonPanel)roots.Find(r => r is SummonPanel);
        foreach (Model.SummonBookType type in Enum.GetValues(typeof(Model.SummonBookType)))
        {
            SummonItem book = (SummonItem)Make(summon, type.ToString(), typeof(SummonItem), 0, summon.content.transform);
            book.sType = type;
            summon.summonItems.Add(book);
        }
        ShopPanel shop = (ShopPanel)roots.Find(r => r is ShopPanel);
        for (int i = 0; i < UserData.Shop.SPECIALITEM_COST_GEM.Length; i++)
        {
            GameObject offer = new GameObject("offer" + i);
            offer.transform.parent = shop.specialRoot.transform;
            tk2dUIItem button = offer.AddComponent<tk2dUIItem>();
            button.sendMessageTarget = shop.gameObject;
            button.SendMessageOnClickMethodName = "BuySpecialItem";
        }
        // The goods grid is the market tab's scrolling area, hidden on the other tabs.
        UnityEngine.Object.Destroy(shop.marketRoot);
        shop.marketRoot = shop.gws[0].gameObject;
        shop.marketRoot.AddComponent<tk2dUIScrollableArea>();
        // Screens and overlays start closed; the game opens them.
        foreach (Component c in roots)
            (c.GetType().GetField("content")?.GetValue(c) as GameObject)?.SetActive(false);

        dungeon.SetActive(false);

        // GameData wakes first: every other object reads the tables.
        roots.Find(r => r is GameData).gameObject.SetActive(true);
        // The heroes' battle art: one sprite for each hero row, named like the cards' pictures.
        tk2dSpriteCollectionData art = board.gameObject.AddComponent<tk2dSpriteCollectionData>();
        art.spriteDefinitions = GameData.data.heroCsvs.Keys.Select(id => new tk2dSpriteDefinition { name = "hero-" + id }).ToArray();
        foreach (Hero h in board.heros)
            h.anim.tk2d_hero.Collection = art;
        // Master Audio's playlists, one object per music name, each playing its own clip.
        GameObject music = new GameObject("Music");
        foreach (FieldInfo f in typeof(GameConfig).GetFields().Where(f => f.Name.StartsWith("musicName_")))
        {
            string name = (string)f.GetValue(GameData.gameConfig);
            if (music.transform.Find(name) == null)
            {
                GameObject list = new GameObject(name);
                list.transform.parent = music.transform;
                list.AddComponent<PlaylistController>().clips.Add(name);
            }
        }
        foreach (Component c in roots)
            c.gameObject.SetActive(true);
        Frame();
    }

    // Twelve seats on the board in two 3x2 grids, the front rows facing each other, each seat a
    // 2x2 collider holding one hero object.
    static void BuildSeats(Board board)
    {
        board.gameObject.AddComponent<SortingLayerManager>();
        for (int i = 0; i < board.seats.Length; i++)
        {
            GameObject seat = new GameObject("seat" + i);
            seat.transform.parent = board.transform;
            seat.transform.localPosition = new Vector3((i < 6 ? -1 : 1) * (2 + 2 * (i % 6 / 3)), 2 - 2 * (i % 3), 0);
            seat.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            GameObject hero = new GameObject("hero" + i);
            hero.transform.parent = seat.transform;
            foreach (string part in heroParts)
                hero.AddComponent(FindType(part));
            board.seats[i] = seat.transform;
            board.heros[i] = hero.GetComponent<Hero>();
            foreach (Component c in hero.GetComponents<MonoBehaviour>())
                Fill(c, 1);
        }
    }

    static void RegisterPrefabs()
    {
        Prefab("Menu/AwardContainer", "AwardContainer");
        Prefab("Menu/BuySlotBtn", "BuySlotBtn");
        Prefab("Menu/cardEmpty", null);
    }

    static void Prefab(string path, string component)
    {
        GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        EngineRuntime.RegisterPrefab(path, go);
        if (component != null)
            Fill(go.AddComponent(FindType(component)), 1);
    }

    static void SetIfField(Component c, string name, object value)
    {
        FieldInfo f = c.GetType().GetField(name);
        if (f != null && f.FieldType.IsInstanceOfType(value))
            f.SetValue(c, value);
    }

    static IEnumerable<FieldInfo> SerializedFields(Type t)
    {
        for (Type b = t; t.Assembly == game && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
        {
            foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                    yield return f;
            }
        }
    }

    static bool IsSceneRef(Type t)
    {
        return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
    }

    /// <summary>
    /// The one rule for serialized fields still null: a scene root of that type if there is one
    /// (or the object itself or an ancestor carrying it), else a new child named after the field
    /// carrying that component. Arrays and lists come back empty and [Serializable] plain classes
    /// made, as the engine loads them; null entries of a sized array are filled like single fields.
    /// </summary>
    public static void Fill(Component c, int depth)
    {
        List<FieldInfo> fields = SerializedFields(c.GetType()).ToList();
        Transform parent = c.transform;
        FieldInfo content = fields.Find(f => f.Name == "content" && f.FieldType == typeof(GameObject));
        if (content != null)
        {
            if (content.GetValue(c) == null)
                content.SetValue(c, Make(c, "content", typeof(GameObject), depth));
            parent = ((GameObject)content.GetValue(c)).transform;
        }
        UIGridWindowContainer list = c as UIGridWindowContainer;
        if (list != null && (list.gws == null || list.gws.Length == 0) && grids.ContainsKey(c.GetType().Name))
        {
            list.gws = grids[c.GetType().Name].Select((cell, i) => Grid(parent, "gw" + i, cell, depth)).ToArray();
            string[] names;
            if (cellChildren.TryGetValue(c.GetType().Name, out names))
                foreach (string name in names)
                    new GameObject(name).transform.parent = list.gws[0].template;
        }
        foreach (FieldInfo f in fields)
        {
            Type ft = f.FieldType;
            object v = f.GetValue(c);
            if (IsSceneRef(ft))
            {
                if (v == null || v is UnityEngine.Object o && o == null)
                    f.SetValue(c, Make(c, f.Name, ft, depth, parent));
            }
            else if (ft.IsArray)
            {
                Type et = ft.GetElementType();
                Array a = (Array)v ?? Array.CreateInstance(et, 0);
                int size;
                if (a.Length == 0 && sizes.TryGetValue(c.GetType().Name + "." + f.Name, out size))
                    a = Array.CreateInstance(et, size);
                if (IsSceneRef(et))
                {
                    for (int i = 0; i < a.Length; i++)
                        if (a.GetValue(i) == null)
                            a.SetValue(Make(c, f.Name + i, et, depth, parent), i);
                }
                f.SetValue(c, a);
            }
            else if (v == null)
                f.SetValue(c, Blank(ft, 0));
        }
    }

    // What the engine loads for a serialized value that the scene leaves unset: an empty string,
    // array or list, or a [Serializable] plain class made (nested at most eight deep); else null.
    static object Blank(Type ft, int depth)
    {
        return ft == typeof(string) ? "" : ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0)
            : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(ft)
            : IsPlain(ft) && depth < 8 ? Plain(ft, depth) : null;
    }

    static bool IsPlain(Type t)
    {
        return t.Assembly == game && t.IsClass && t.IsSerializable && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
            && !typeof(UnityEngine.Object).IsAssignableFrom(t);
    }

    // A [Serializable] plain class as the engine loads it: an instance, its unset values made as for
    // a component; its scene references stay null.
    static object Plain(Type t, int depth)
    {
        object o = Activator.CreateInstance(t);
        foreach (FieldInfo f in SerializedFields(t).Where(f => f.GetValue(o) == null))
            f.SetValue(o, Blank(f.FieldType, depth + 1));
        return o;
    }

    // A grid whose cell template carries the cell's component and a tk2dUIItem for taps.
    static UIGridWindow Grid(Transform parent, string name, string cell, int depth)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        UIGridWindow gw = go.AddComponent<UIGridWindow>();
        Fill(gw, depth + 1);
        GameObject template = gw.template.gameObject;
        template.SetActive(false);
        tk2dUIItem item = template.AddComponent<tk2dUIItem>();
        Type t = FindType(cell);
        Fill(template.AddComponent(t), depth + 2);
        // A cell that acts on its own press gets it from its button.
        if (t.GetMethod("OnPress", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
        {
            item.sendMessageTarget = template;
            item.SendMessageOnClickMethodName = "OnPress";
        }
        // A dungeon card's sweep button.
        if (t.GetMethod("OnSweepPress") != null)
        {
            tk2dUIItem sweep = new GameObject("btnSweep").AddComponent<tk2dUIItem>();
            sweep.transform.parent = template.transform;
            sweep.sendMessageTarget = template;
            sweep.SendMessageOnClickMethodName = "OnSweepPress";
        }
        return gw;
    }

    static object Make(Component owner, string name, Type type, int depth, Transform parent = null)
    {
        string screen;
        if (screens.TryGetValue(owner.GetType().Name + "." + name, out screen))
            return roots.Find(r => r.GetType().Name == screen).gameObject;
        if (type.Assembly == game)
        {
            Component found = roots.Find(r => r.GetType() == type) ?? roots.Find(r => type.IsInstanceOfType(r));
            for (Transform t = owner.transform; found == null && t != null; t = t.parent)
                found = t.GetComponent(type);
            if (found != null)
                return found;
        }
        if (type.IsAbstract || depth > 4 && type != typeof(GameObject) && type != typeof(Transform))
            return null;
        GameObject go = new GameObject(name);
        go.transform.parent = parent ?? owner.transform;
        string field = name.TrimEnd("0123456789".ToCharArray());
        foreach (string[] part in parts)
        {
            if (owner.GetType().Name == part[0] && (part[1] == field || part[1] == "*"))
            {
                Component added = go.AddComponent(FindType(part[2]));
                if (added.GetType().Assembly == game)
                    Fill(added, depth + 1);
                go.SetActive(part.Length < 4);
            }
        }
        if (type == typeof(GameObject))
            return go;
        if (type == typeof(Transform))
            return go.transform;
        Component c = go.AddComponent(type);
        if (type.Assembly == game)
            Fill(c, depth + 1);
        // A text input shows what it holds on its own label.
        if (c is tk2dUITextInput_modified input)
            input.inputLabel = go.AddComponent<tk2dTextMesh>();
        return c;
    }

    /// <summary>
    /// Runs one frame on the fixed step; a level load asked for during it rebuilds the scene.
    /// </summary>
    public static void Frame()
    {
        EngineRuntime.Step(1 / 30f);
        if (reload)
        {
            reload = false;
            Load();
        }
    }
}
