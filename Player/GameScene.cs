// The game's scene, built in code as the Unity scene held it: each script on its own object, the
// objects and components its fields name as children (filled by reflection), and by hand only the
// prefabs, lists, placeholder art and the Buttons the scene bound to public methods.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using SlotsProto;

/// <summary>
/// Builds the whole scene in code and then switches it on. Build creates each script on its own
/// inactive root object through the local add, which records the root and runs fill. fill walks the
/// script's serialized fields and gives every null GameObject or Component field a child, or a
/// prefab, named after the field, recursing into any script it creates. The hand-written steps
/// after each add supply what fill cannot: prefabs with contents, lists, placeholder clips, sprites
/// and materials, reparenting, and button listeners. get and set reach fields by name through
/// reflection. Roots stay inactive until every reference is set, then are activated in the order
/// they were added.
/// </summary>
public static class GameScene
{
    // the server stand-in's wheel prizes, the wheel's cells clockwise
    static readonly long[] sm_wheelPrizes = { 500, 1000, 1500, 2000, 3000, 5000, 8000, 10000 };

    /// <summary>builds the scene, then wakes it as Unity does after loading it</summary>
    public static void Build()
    {
        List<GameObject> roots = new List<GameObject>();
        // The object is made inactive before AddComponent, so Unity runs no Awake or OnEnable on
        // the script until the final loop, after its fields are wired.
        T add<T>(string name) where T : Component
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.SetActive(false);
            roots.Add(go);
            return fill(go.AddComponent<T>());
        }

        AudioMng audio = add<AudioMng>("AudioMng");
        audio.m_mainAudioSource.gameObject.AddComponent<AudioSource>();
        // One placeholder clip per EAudioClip value: element i is named after the value whose
        // number is i. Each clip is 44100 samples on one channel at 44100 Hz, which is one second.
        audio.m_audioClips = new AudioClip[Enum.GetValues(typeof(GameDeclare.EAudioClip)).Length];
        for (int i = 0; i < audio.m_audioClips.Length; i++)
        {
            audio.m_audioClips[i] = AudioClip.Create(((GameDeclare.EAudioClip)i).ToString(), 44100, 1, 44100, false);
        }
        add<ReadLineCfg>("ReadLineCfg");
        LogScrollView log = add<LogScrollView>("LogScrollView");
        log.m_logNormalCol = Color.white;
        log.m_logWarningCol = Color.yellow;
        log.m_logErrorCol = Color.red;
        log.m_isWriteLogToFile = true;
        // the log lines scroll in the content of the viewport of the scroll view, which a swipe hides
        log.m_viewportRectTran.SetParent(log.m_logScrollView.transform, false);
        log.m_contentRectTran.SetParent(log.m_viewportRectTran, false);
        log.m_logTextTemp.transform.SetParent(log.m_contentRectTran, false);
        // The content is 2000 tall against a 400-tall viewport, so it can scroll. At 20 per line
        // it holds 100 lines of the 800-wide template.
        log.m_viewportRectTran.sizeDelta = new Vector2(800, 400);
        log.m_contentRectTran.sizeDelta = new Vector2(800, 2000);
        log.m_logTextTemp.rectTransform.sizeDelta = new Vector2(800, 20);
        add<GameNomalLoginMsg>("GameNomalLoginMsg");
        add<GameChangeLoginMsg>("GameChangeLoginMsg");

        ClientSample client = add<ClientSample>("ClientSample");
        client.m_disconnectTestBtn.onClick.AddListener(client.disconnectTest);
        client.m_guestLoginOutBtn.onClick.AddListener(client.playerLogout);
        // GameChangeLoginMsg.Instance is read when the button is clicked, not now, so the instance
        // only has to exist by click time.
        client.m_guestLoginBtn.onClick.AddListener(() => GameChangeLoginMsg.Instance.changeToGuest());
        client.m_fbLoginBtn.onClick.AddListener(() => GameChangeLoginMsg.Instance.changeToFBUser());
        child<Button>(client.transform, "m_changeIPBtn").onClick.AddListener(client.changeIP);

        ShowWheelStyleEffect effect = add<ShowWheelStyleEffect>("ShowWheelStyleEffect");
        effect.m_holeSurface.transform.localScale = new Vector3(5f, 3f, 1f);
        effect.m_cellEffectTemp.SetActive(false);

        GameController controller = add<GameController>("GameController");
        controller.m_rollerPrefab = rollerPrefab();
        set(controller, "m_lineObjPrefab", Engine.CreatePrefab("Line", typeof(MeshRenderer)));
        controller.m_energyEffectObj.SetActive(false);
        set(controller, "m_lineMatList", makeList(30, i => new Material(Shader.Find("Unlit/Texture")) { name = "Line_" + i }));
        // The list constructor copies the array, so later edits to the prize list leave
        // sm_wheelPrizes unchanged.
        controller.m_wheelGameObj.m_prizeList = new List<long>(sm_wheelPrizes);
        WheelGameBtn wheelBtn = controller.m_wheelGameObj.m_wheelBtn;
        // The shown Physics.Raycast meets only enabled BoxColliders whose layer is in its mask, so
        // the button gets both a layer and a box.
        wheelBtn.gameObject.layer = 14;
        wheelBtn.gameObject.AddComponent<BoxCollider>();
        // With the default rotation the camera looks along +z, so from z = -10 it faces the plane
        // z = 0 ten units ahead.
        wheelBtn.m_cam.transform.position = new Vector3(0f, 0f, -10f);
        controller.m_wheelGameObj.gameObject.SetActive(false);

        UIManager ui = add<UIManager>("UIManager");
        buildUI(ui);

        add<GameClient>("GameClient");

        // SetActive(true) wakes a root's active scripts at once. Roots are therefore woken in the
        // order they were added, AudioMng first and GameClient last.
        foreach (GameObject go in roots)
        {
            go.SetActive(true);
        }
    }

    static void buildUI(UIManager ui)
    {
        // Nine goods sprites. Element i is named after ELaoHuJiElementType value i + 1, so value 0
        // gets none. The same list goes to the kitchen and storage panels below.
        List<Sprite> goodsSprites = makeList(9, i => sprite(((ELaoHuJiElementType)(i + 1)).ToString()));
        // get throws for a name UIManager's type lacks, and the cast fails for a field that is not
        // a Component. Each of the sixteen listed panels then starts inactive.
        Component[] panels = (Component[])Array.ConvertAll(new string[] { "m_mainUI", "m_gamePlayUI", "m_settingUI", "m_shopUI", "m_winRewardsUI", "m_loadingUI", "m_topMenuUI", "m_firstLoaingUI", "m_disConnectUI", "m_upGradeUI", "m_littleGameTipUI", "m_kinchenUI", "m_storageUI", "m_helpUI", "m_notEnoughCoinsUI", "m_producerUI" }, n => (Component)get(ui, n));
        foreach (Component panel in panels)
        {
            panel.gameObject.SetActive(false);
        }

        PlayGameUI play = (PlayGameUI)get(ui, "m_gamePlayUI");
        // A wrapper object holding GameSpinBtn is given the spin, stop and auto buttons and then
        // made their parent. It is created directly, so fill never runs on it.
        GameSpinBtn spin = new GameObject("SpinBtn", typeof(RectTransform), typeof(GameSpinBtn)).GetComponent<GameSpinBtn>();
        spin.transform.SetParent(play.transform, false);
        set(spin, "m_spinObj", play.m_spinBtn);
        set(spin, "m_stopObj", play.m_stopBtn);
        set(spin, "m_autoObj", play.m_autoBtn);
        foreach (Button b in new[] { play.m_spinBtn, play.m_stopBtn, play.m_autoBtn })
        {
            b.transform.SetParent(spin.transform, false);
        }
        play.m_pullBtn.m_startObj = play.m_spinBtn.gameObject;
        play.m_pullBtn.m_stopObj = play.m_stopBtn.gameObject;
        play.m_pullBtn.m_autoObj = play.m_autoBtn.gameObject;
        play.m_collectElmTemp.gameObject.SetActive(false);
        play.m_collectElmTemp.m_imgPrefab.gameObject.AddComponent<Animator>().enabled = false;

        ShopUI shop = (ShopUI)get(ui, "m_shopUI");
        shop.m_productIDList = new List<string> { "coins_10000", "coins_50000" };
        // Buy button i is named after product i, so index 0 gives Buy_coins_10000. The two lists
        // stay paired by index.
        shop.m_buyBtnList = makeList(2, i => child<Button>(shop.transform, "Buy_" + shop.m_productIDList[i]));

        ShowRewardsUI rewards = (ShowRewardsUI)get(ui, "m_winRewardsUI");
        // One RewardsItem per EWinRewardsType value, each named after its value, in the order
        // Enum.GetValues returns (sorted by the values' numbers).
        rewards.m_rewardsItems = Array.ConvertAll((GameDeclare.EWinRewardsType[])Enum.GetValues(typeof(GameDeclare.EWinRewardsType)), t => child<RewardsItem>(rewards.transform, t.ToString()));

        // the tip's buttons and the parts it switches on per state sit in the object of their state
        LittleGameTipUI tip = (LittleGameTipUI)get(ui, "m_littleGameTipUI");
        void into(GameObject state, params Component[] parts) { foreach (Component c in parts) c.transform.SetParent(state.transform, false); }
        into(tip.m_littleGameTipObj, tip.m_closeLittleGameCheckBtn, tip.m_freeSpinTipRoot.transform, tip.m_jackpotGameTipRoot.transform);
        into(tip.m_finishLittleGameTipObj, tip.m_closeFinishLittleGameBtn, tip.m_finishFreeTenTipObj.transform, tip.m_littleGameSpine);
        into(tip.m_backMainCancelLittleGameTipObj, tip.m_exitLittleGameBtn, tip.m_continueLittleGameBtn, tip.m_backMainFreeTenTipObj.transform, tip.m_backMainJackpotGameTipObj.transform);

        TopMenuUI top = (TopMenuUI)get(ui, "m_topMenuUI");
        set(top, "m_guestProtaitSprite", sprite("guestProtait"));

        UpGradeUI upGrade = (UpGradeUI)get(ui, "m_upGradeUI");
        child<Image>(((GameObject)get(upGrade, "m_unlockItemPrefab")).transform, "Icon");

        KinchenUI kinchen = (KinchenUI)get(ui, "m_kinchenUI");
        kinchen.m_goodsSprites = goodsSprites;
        KinchenGoods goods = kinchen.m_goodsRoot.m_gridGoodsTempObj;
        goods.m_openMakeBtn.onClick.AddListener(goods.openMakeUI);
        // The lock text sits under the lock object, and price, exp and the count object sit under
        // the unlock object. Deactivating either object therefore hides its whole group.
        goods.m_lockLevelText.transform.SetParent(goods.m_lockObj.transform, false);
        foreach (Component c in new Component[] { goods.m_priceText, goods.m_expText, goods.m_elmCountsObj.transform })
        {
            c.transform.SetParent(goods.m_unlockObj.transform, false);
        }
        goods.m_countText.transform.SetParent(goods.m_elmCountsObj.transform, false);
        kinchen.m_makeRoot.gameObject.SetActive(false);
        kinchen.m_makeRoot.m_fireIcon = sprite("fire");
        kinchen.m_makeRoot.m_makeNeedMatList = makeList(4, i => child<KinchenMakeMaterial>(kinchen.m_makeRoot.transform, "Material_" + i));
        child<Button>(kinchen.transform, "m_testSmoothBtn").onClick.AddListener(kinchen.testSmooth);

        StorageUI storage = (StorageUI)get(ui, "m_storageUI");
        storage.m_goodsSprites = goodsSprites;
        storage.m_goodsRoot.m_goodsSprites = goodsSprites;
        storage.m_sellRoot.gameObject.SetActive(false);
        GameObject storageGoods = storage.m_goodsRoot.m_goodsTemp;
        child<Image>(storageGoods.transform, "Icon");
        child<Text>(storageGoods.transform, "Count");
        child<Button>(storageGoods.transform, "SellBtn");

        HelpUI help = (HelpUI)get(ui, "m_helpUI");
        help.m_togglePrefab.group = help.m_toggleParentObj.AddComponent<ToggleGroup>();
        for (int i = 0; i < 3; i++)
        {
            child<Text>(help.m_simplePage.m_pageParent, "Page_" + i).text = "help " + (i + 1);
        }

        // the main screen's title and logo in both languages
        Transform main = ((MainUI)get(ui, "m_mainUI")).transform;
        MultiLanText title = child<MultiLanText>(main, "Title");
        title.m_textCmpList = new List<Text> { child<Text>(title.transform, "ch"), child<Text>(title.transform, "en") };
        title.m_textCmpList[0].text = "老虎机";
        title.m_textCmpList[1].text = "Slots";
        MultiLanImage logo = child<MultiLanImage>(main, "Logo");
        logo.m_imageCmpList = new List<Image> { child<Image>(logo.transform, "ch"), child<Image>(logo.transform, "en") };

        child<Button>(main, "m_openProducerBtn").onClick.AddListener(ui.openProducerUI);

        NotEnoughCoinsUI notEnough = (NotEnoughCoinsUI)get(ui, "m_notEnoughCoinsUI");
        child<Button>(notEnough.transform, "m_openShopBtn").onClick.AddListener(notEnough.openShopUI);

        ((Button)get(ui, "m_tempeTestBtn")).onClick.AddListener(ui.changeIP);
    }

    static GameObject rollerPrefab()
    {
        GameObject prefab = Engine.CreatePrefab("RollerGroup", typeof(RollerGroupII));
        RollerGroupII roller = fill(prefab.GetComponent<RollerGroupII>());
        roller.m_styleSpriteList = makeList(9, i => sprite(((ELaoHuJiWheelStyle)i).ToString()));
        // Cells run reel by reel: i / cm_rowCount is the reel and i % cm_rowCount is the row. With
        // cm_rowCount 3, i = 7 gives Cell_2_1.
        roller.m_cellList = makeList(RollerGroupII.cm_reelCount * RollerGroupII.cm_rowCount,
            i => child<SpriteRenderer>(prefab.transform, "Cell_" + i / RollerGroupII.cm_rowCount + "_" + i % RollerGroupII.cm_rowCount));
        return prefab;
    }

    /// <summary>every null object or component field gets a child of its name; names with Prefab get a prefab</summary>
    static T fill<T>(T c) where T : Component
    {
        // Walks from the runtime type up through its bases, stopping before MonoBehaviour, or at
        // null for a type not derived from it. DeclaredOnly reads each class's own fields, private
        // ones included, exactly once.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields Unity would serialize (public or [SerializeField]) that are still
                // null get filled; values already set are kept.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(c) != null) continue;
                // The match is case-sensitive: m_rollerPrefab and m_imgPrefab match, but a name
                // with a lowercase prefab does not. Fields that are neither GameObject nor
                // Component, such as lists or sprites, are skipped below.
                bool prefab = f.Name.Contains("Prefab");
                if (f.FieldType == typeof(GameObject))
                {
                    f.SetValue(c, prefab ? Engine.CreatePrefab(f.Name) : child<Transform>(c.transform, f.Name).gameObject);
                }
                else if (typeof(Component).IsAssignableFrom(f.FieldType))
                {
                    GameObject go = prefab ? Engine.CreatePrefab(f.Name) : child<Transform>(c.transform, f.Name).gameObject;
                    // Every object here starts with a RectTransform, so a Transform or
                    // RectTransform field gets that existing component rather than a second one.
                    Component value = go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType);
                    f.SetValue(c, value);
                    if (value is MonoBehaviour) fill(value);
                }
            }
        }
        return c;
    }

    static T child<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        // Reuses a component of type T that is already on the object, so child<Transform> returns
        // its RectTransform. Scripts are then filled in turn.
        T c = go.GetComponent<T>() ?? go.AddComponent<T>();
        return c is MonoBehaviour ? fill(c) : c;
    }

    static Sprite sprite(string name)
    {
        Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }

    static List<T> makeList<T>(int count, Func<int, T> make)
    {
        List<T> list = new List<T>();
        for (int i = 0; i < count; i++) list.Add(make(i));
        return list;
    }

    /// <summary>
    /// Looks the field up on the runtime type. Reflection there does not return private fields
    /// declared in a base class, and an unknown name makes GetField return null, so GetValue
    /// throws.
    /// </summary>
    static object get(object o, string field)
    {
        return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    }

    static void set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
    }
}
