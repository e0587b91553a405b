// The Unity player's part for this game: builds scene 0 (home) and scene 1 (game) as their scene
// files and the Inspector would, and wires each button to the method it calls. No game logic.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Every root object that the scenes made, the kept ones among them.
    /// </summary>
    public static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Must run before the first SceneManager.LoadScene, which looks the build index up among the
    /// registered builders and throws for an index with none.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register(0, BuildHome);
        SceneManager.Register(1, BuildGame);
    }

    /// <summary>
    /// Every object made with no parent is appended to roots, which Host.Resolve searches; nothing
    /// here removes entries, so after a scene change the old roots stay listed but compare equal to
    /// null once destroyed.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        // Objects built inactive are passed over when the new scene is woken, since Player.Wake
        // stops at any inactive object, so scripts under them are not woken at load.
        go.SetActive(active);
        if (parent == null)
        {
            roots.Add(go);
        }
        return go;
    }

    /// <summary>
    /// Each call makes a new object holding just that component, so every script gets its own root
    /// or child object.
    /// </summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A null onClick leaves the button with no listeners; prefab rows use this, because
    /// Button.Clone gives each instance an empty onClick and the scripts add listeners on the
    /// instances.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction onClick, string label = null)
    {
        Button button = Add<Button>(name, parent);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        if (label != null)
        {
            // The caption is a child named "Text", which BuildGame later fetches with
            // transform.Find("Text") for the Mail and StopAnimation buttons.
            Label("Text", button.transform, label);
        }
        return button;
    }

    /// <summary>
    /// A hidden panel; its Close button hides it unless another action is given.
    /// </summary>
    static Transform Panel(string name, Transform parent, UnityAction close = null)
    {
        GameObject panel = Obj(name, parent, false);
        // The default closure hides exactly this panel; a given close action replaces it, so for
        // AnimalTipsPanel, InfoBox1 or InfoBox2 the Close button calls only the manager's method.
        Btn("Close", panel.transform, close ?? (() => panel.SetActive(false)));
        return panel.transform;
    }

    /// <summary>
    /// A button that opens a panel, then runs the refresh that the panel needs.
    /// </summary>
    static void Opener(string name, Transform parent, Transform panel, UnityAction refresh = null)
    {
        // The panel is made active before refresh runs, so the refresh works on an active panel;
        // the opener button itself gets no caption child.
        Btn(name, parent, () =>
        {
            panel.gameObject.SetActive(true);
            refresh?.Invoke();
        });
    }

    static Transform Row(string name, Transform parent, params string[] texts)
    {
        // Each text names an empty Label child, then a listener-less "bg" button comes last:
        // Row("Article", prefabs, "name", "state", "views") gives children name, state, views, bg,
        // which scripts fill by name after instantiating.
        Transform row = Obj(name, parent).transform;
        foreach (string text in texts)
        {
            Label(text, row);
        }
        Btn("bg", row, null);
        return row;
    }

    static void BuildHome()
    {
        // GlobalData sits on its own root; its two panels are empty hidden objects under the
        // canvas, assigned before the scene is woken.
        GlobalData global = Add<GlobalData>("Global Data", null);
        Transform canvas = Obj("Canvas", null).transform;
        global.advicePanel = Obj("AdvicePanel", canvas, false);
        global.companyPanel = Obj("CompanyPanel", canvas, false);
        // HomeScreenManager lives on the Canvas object itself.
        HomeScreenManager home = canvas.gameObject.AddComponent<HomeScreenManager>();
        home.pennamePanel = Panel("PennamePanel", canvas).gameObject;
        home.inputTitle = Add<InputField>("Input", home.pennamePanel.transform);
        // The pen-name panel's OK button calls StartGame, while the top-level Start button calls
        // ClickStartGame.
        Btn("OK", home.pennamePanel.transform, home.StartGame);
        // Panel returns its transform, so the tip label becomes Canvas/TipsPanel/Text beside that
        // panel's Close button.
        home.tips = Label("Text", Panel("TipsPanel", canvas));
        Btn("Start", canvas, home.ClickStartGame);
        Btn("Continue", canvas, home.ClickLoadGame);
        Btn("Exit", canvas, home.ClickExitGame);
    }

    static void BuildGame()
    {
        // Every field below is filled before any Awake runs, because SceneManager.LoadScene wakes
        // the new roots only after this builder returns; ThreeCManager.Awake, for one, reads
        // operateManager.gameData and instantiates goodPrefab into goodsRect. Managers are made
        // first, so they are woken before the Canvas and its scripts.
        OperateManager om = Add<OperateManager>("Operate Manager", null);
        ArticleManager am = Add<ArticleManager>("Article Manager", null);
        AccountManager acm = Add<AccountManager>("Account Manager", null);
        EmailManager em = Add<EmailManager>("Email Manager", null);
        FindInspirationManager fim = Add<FindInspirationManager>("Find Inspiration Manager", null);
        GoOutManager gom = Add<GoOutManager>("Go Out Manager", null);
        HouseManager hm = Add<HouseManager>("House Manager", null);
        PetManager pm = Add<PetManager>("Pet Manager", null);
        ThreeCManager tm = Add<ThreeCManager>("ThreeC Manager", null);
        PersonInfoManager pim = Add<PersonInfoManager>("Person Info Manager", null);
        AdManager adm = Add<AdManager>("Ad Manager", null);
        StoryManager sm = Add<StoryManager>("Story Manager", null);
        RandomNameManager rnm = Add<RandomNameManager>("Random Name Manager", null);
        PagingEffect pe = Add<PagingEffect>("Paging Effect", null);
        Transform canvas = Obj("Canvas", null).transform;

        // Prefabs wait under an inactive holder.
        Transform prefabs = Obj("Prefabs", null, false).transform;
        // Prefab rows are active themselves but sit under the inactive Prefabs root, so they are
        // neither woken nor shown, while their clones placed under an active parent are both.
        Transform article = Row("Article", prefabs, "name", "state", "views");
        Transform email = Row("Email", prefabs, "title", "addresser", "time");
        // The Theme prefab carries its Button on the same object, with a "Text" label child.
        Theme theme = Add<Theme>("Theme", prefabs);
        theme.gameObject.AddComponent<Button>();
        Label("Text", theme.transform);
        Transform tips = Obj("Tips", prefabs).transform;
        Label("Note", tips);
        Btn("Close", tips, null);
        Transform food = Row("Food", prefabs, "name", "price");
        // Food, Place, Good and OwnGood rows add a captioned "state" button after "bg"; the
        // Article row's "state" is a plain Label instead.
        Btn("state", food, null, "购买");
        Transform place = Row("Place", prefabs, "name", "price", "days");
        Btn("state", place, null, "出发");
        Transform good = Row("Good", prefabs, "name", "price");
        Btn("state", good, null, "购买");
        // Good rows also carry a hidden "index" Text.
        Add<Text>("index", good, false);
        Transform ownGood = Row("OwnGood", prefabs, "name", "price");
        Btn("state", ownGood, null, "出售");

        // Top bar
        Transform top = Obj("TopBar", canvas).transform;
        pim.nameText = Label("Name", top);
        pim.dayText = Label("Day", top);
        pim.moneyText = Label("Money", top);
        pim.BandInspiration = Label("Inspiration", top);
        om.honor = Label("Honor", top);
        am.contentTips = Label("Trend", top);
        Btn("Person", top, pim.ClickOpenPersonPanel);

        // Walking animal
        AnimalManager animal = Add<AnimalManager>("Animal", canvas);
        animal.gameObject.AddComponent<RawImage>();
        animal.gameObject.AddComponent<Button>().onClick.AddListener(animal.ClickShowAnimalTips);
        // Two empty Texture objects give the animal script non-null textures.
        animal.leftAnimal = new Texture();
        animal.rightAnimal = new Texture();
        animal.AnimalTips = Label("Text", Panel("AnimalTipsPanel", canvas, animal.ClickCloseAnimalTips));

        // Writing an article
        Transform create = Panel("CreatePanel", canvas);
        am.inputTitle = Add<InputField>("Title", create);
        Btn("RandomName", create, am.ClickRandomName);
        am.styleDropDown = Add<Dropdown>("Style", create);
        am.styleDropDown.onValueChanged.AddListener(am.ChooseStyle);
        am.chooseGids = Obj("Chosen", create).transform;
        // Three slots named Theme1 to Theme3 start hidden under Chosen and are handed to
        // chooseTheme1, chooseTheme2 and chooseTheme3 in that order.
        Theme[] slots = new Theme[3];
        for (int i = 0; i < 3; i++)
        {
            Theme slot = slots[i] = Add<Theme>("Theme" + (i + 1), am.chooseGids, false);
            // slot is declared inside the loop body, so each listener passes its own slot; the
            // object name used i + 1 at once, so i itself is never captured.
            slot.gameObject.AddComponent<Button>().onClick.AddListener(() => am.ClickChooseTheme(slot));
            Label("Text", slot.transform);
        }
        am.chooseTheme1 = slots[0];
        am.chooseTheme2 = slots[1];
        am.chooseTheme3 = slots[2];
        am.themeGidsParent = Obj("Themes", create).transform;
        am.inspirationSlider = Add<Slider>("Inspiration", create);
        // The slider's new value is dropped and AllocateInspiration is called with no argument.
        am.inspirationSlider.onValueChanged.AddListener(value => am.AllocateInspiration());
        // The allocation label starts at "0".
        am.allocation = Label("Allocation", create, "0");
        am.PlagiarizeToggle = Add<Toggle>("Plagiarize", create);
        am.MakeUpToggle = Add<Toggle>("MakeUp", create);
        Btn("Create", create, am.ClickCreateArticle);
        am.CreatePanel = create;

        // Articles list, one article, and submitting it
        Transform product = Panel("ProductPanel", canvas);
        am.Product_Rect = Obj("Content", product).transform;
        am.EmptyPanel = Obj("Empty", product);
        Btn("DeleteAll", product, am.ClickDeletAllArticle);
        Transform articlePanel = Panel("ArticlePanel", canvas);
        Transform frame = Obj("Frame", articlePanel).transform;
        foreach (string text in new[] { "Name", "Content", "Style", "Fans", "Views", "Platform" })
        {
            Label(text, frame);
        }
        Transform contribute = Panel("ContributePanel", canvas);
        // Contribute opens ContributePanel with no refresh step.
        Opener("Contribute", frame, contribute);
        Btn("Delete", articlePanel, am.ClickDeleteArticle);
        acm.allAccounts = new Transform[12];
        am.accountButtons = new Button[12];
        // acm.allAccounts[i] and am.accountButtons[i] come from the same row, so index i names one
        // account for both managers; rows run Account0 to Account11, each with a listener-less
        // "state" button.
        for (int i = 0; i < 12; i++)
        {
            Transform row = acm.allAccounts[i] = Row("Account" + i, contribute, "name", "fans");
            am.accountButtons[i] = Btn("state", row, null, "投稿");
        }

        // My account
        Transform account = Panel("AccountPanel", canvas);
        acm.subscribes = Label("Subscribes", account);
        acm.totalArticle = Label("TotalArticle", account);
        acm.avgViews = Label("AvgViews", account);
        acm.maxViews = Label("MaxViews", account);
        acm.EmptyPanel = Obj("Empty", account);
        Label("Text", acm.EmptyPanel.transform, "写出10万+阅读量作品后开启");

        // Mail
        Transform mail = Panel("EmailPanel", canvas);
        em.emial_Rect = Obj("Content", mail).transform;
        Btn("DeleteAll", mail, em.ClickDeleteAllEmail);
        Transform info = Panel("EmailInfo", canvas);
        Transform infoFrame = Obj("Frame", info).transform;
        foreach (string text in new[] { "Title", "Addresser", "Time", "Content" })
        {
            Label(text, infoFrame);
        }
        Btn("Delete", info, em.ClickDeleteEmail);

        // Finding inspiration
        Transform find = Panel("FindInspirationPanel", canvas);
        Btn("Reading", find, fim.ClickReadingBook);
        Btn("News", find, fim.ClickWatchNews);
        // Climb is kept as fim.promotion; the FindInspiration opener on the bottom bar calls
        // RefreshPromotion.
        fim.promotion = Btn("Climb", find, fim.ClickClimb);
        Btn("Sleep", find, fim.ClickSleep);
        Transform brother = Panel("BrotherHelp", canvas);
        fim.textBrotherHelp = Label("Text", brother);

        // Going out
        Transform goOut = Panel("GoOutPanel", canvas);
        Transform foods = Panel("FoodPanel", canvas);
        gom.foodsRect = Obj("Content", foods).transform;
        Transform travel = Panel("TravelPanel", canvas);
        gom.placesRect = Obj("Content", travel).transform;
        Opener("Food", goOut, foods, gom.RefreshFoodButtons);
        Opener("Travel", goOut, travel, gom.RefreshPlaceButtons);
        // KTV and Bar share ClickHaveFun, told apart by 0 and 1.
        Btn("KTV", goOut, () => gom.ClickHaveFun(0));
        Btn("Bar", goOut, () => gom.ClickHaveFun(1));
        gom.infoBoxText1 = Label("Text", Panel("InfoBox1", canvas, gom.ClickCloseinfoBox1));
        // SelectBox is a plain hidden object rather than a Panel, so it has no Close button.
        Transform select = Obj("SelectBox", canvas, false).transform;
        gom.selectBoxText = Label("Text", select);
        for (int i = 1; i <= 3; i++)
        {
            // A for loop's i is one variable shared by every closure, so without this copy all
            // three buttons would call ClickChoose(4), the value i holds when the loop ends;
            // choice is a new variable on each pass.
            int choice = i;
            Btn("Choose" + i, select, () => gom.ClickChoose(choice));
        }
        gom.infoBoxText2 = Label("Text", Panel("InfoBox2", canvas, gom.ClickCloseinfoBox2));

        // Houses, pets and gadgets
        Transform houses = Panel("HousePanel", canvas);
        hm.goodsRect = Obj("Goods", houses).transform;
        hm.ownGoodsRect = Obj("Owned", houses).transform;
        hm.ownNums = Label("OwnNums", houses);
        hm.capacity = Label("Capacity", houses);
        Transform pets = Panel("PetPanel", canvas);
        pm.goodsRect = Obj("Goods", pets).transform;
        pm.ownGoodsRect = Obj("Owned", pets).transform;
        pm.ownNums = Label("OwnNums", pets);
        Btn("AutoCollect", pets, pm.AutoCollect);
        Transform gadgets = Panel("GadgetPanel", canvas);
        tm.goodsRect = Obj("Goods", gadgets).transform;
        tm.ownGoodsRect = Obj("Owned", gadgets).transform;

        // Person panel
        Transform person = Panel("PersonPanel", canvas);
        pim.authorName = Label("Name", person);
        pim.writingAbility = Label("WritingAbility", person);
        pim.inspiration = Label("Inspiration", person);
        pim.totalArticles = Label("Articles", person);
        pim.fans = Label("Fans", person);
        pim.money = Label("Money", person);

        // Menu, ads and game over
        Transform menu = Panel("MenuPanel", canvas);
        Btn("Save", menu, om.Save);
        // Btn with a caption makes the "Text" child that Find fetches, handing the animal script
        // the StopAnimation button's caption.
        animal.menuText = Btn("StopAnimation", menu, animal.ClickStopAnimation, "关闭动画").transform.Find("Text").GetComponent<Text>();
        Transform ad = Panel("AdPanel", canvas);
        adm.adTips = Label("Text", ad, "观看广告获得奖励");
        Btn("WatchAD", ad, adm.ClickWatchAD);
        Btn("WatchADGetMoney", ad, adm.ClickWatchADGetMoney);
        Opener("AD", menu, ad);
        // GameOverPanel is built with Obj, not Panel, so it starts hidden without a Close button.
        GameObject gameOver = Obj("GameOverPanel", canvas, false);
        Label("Note", gameOver.transform);
        Btn("ReturnHome", gameOver.transform, om.ClickReturnHomeScreen);
        Btn("Revive", gameOver.transform, adm.ClickWatchADRevive);

        // Tips: the shared one and the stacked ones under UpCover
        om.tips = Label("Text", Panel("TipsPanel", canvas));
        om.upCoverTransform = Obj("UpCover", canvas).transform;

        // Bottom bar
        Transform bar = Obj("Bar", canvas).transform;
        Btn("NextDay", bar, om.NextDay);
        Opener("Write", bar, create, am.OpenCreatePanel);
        // Articles and Mail go through PagingEffect instead of Opener, passing the panel object to
        // open.
        Btn("Articles", bar, () => pe.ClickOpenPanel_Left(product.gameObject));
        em.unreadText = Btn("Mail", bar, () => pe.ClickOpenPanel_Right(mail.gameObject), "邮箱").transform.Find("Text").GetComponent<Text>();
        Btn("MyAccount", bar, acm.ClickShowMyAccountPanel);
        Opener("FindInspiration", bar, find, fim.RefreshPromotion);
        Opener("GoOut", bar, goOut);
        Opener("Houses", bar, houses, hm.RefreshButtons);
        Opener("Pets", bar, pets, pm.RefreshButtons);
        Opener("Gadgets", bar, gadgets, tm.RefreshButtons);
        Opener("Menu", bar, menu);

        // Inspector fields
        om.articleManager = am;
        om.emailManager = em;
        om.timeText = pim.dayText;
        om.personInfoManager = pim;
        om.threeCManager = tm;
        om.houseManager = hm;
        om.petManager = pm;
        om.IsAndroid = true;
        om.prefabTips = tips.gameObject;
        om.menuPanel = menu.gameObject;
        om.gameOverPanel = gameOver;
        om.animalManager = animal;
        om.storyManager = sm;
        om.findInspirationManager = fim;
        am.operateManager = om;
        am.prefabArticle = article.gameObject;
        am.ArticlePanel = articlePanel.gameObject;
        am.prefabTheme = theme.gameObject;
        am.emailManager = em;
        am.accountManager = acm;
        am.randomNameManager = rnm;
        acm.operateManager = om;
        acm.accountPanel = account.gameObject;
        em.operateManager = om;
        em.prefabEmail = email.gameObject;
        em.emailInfo = info.gameObject;
        em.EmailPanel = mail.gameObject;
        em.articleManager = am;
        fim.operateManager = om;
        fim.findInspirationPanel = find.gameObject;
        fim.BrotherHelp = brother.gameObject;
        gom.goOutPanel = goOut.gameObject;
        gom.operateManager = om;
        gom.foodPrefab = food.gameObject;
        gom.placePrefab = place.gameObject;
        gom.travelPanel = travel.gameObject;
        // Houses, pets and gadgets share one Good prefab, one OwnGood prefab and one
        // OperateManager through chained assignments.
        hm.goodPrefab = pm.goodPrefab = tm.goodPrefab = good.gameObject;
        hm.ownGoodPrefab = pm.ownGoodPrefab = tm.ownGoodPrefab = ownGood.gameObject;
        hm.operateManager = pm.operateManager = tm.operateManager = om;
        pim.operateManager = om;
        pim.personPanel = person.gameObject;
        animal.operateManager = om;
        adm.adTipsPanel = ad.gameObject;
        adm.gameOverPanel = gameOver;
        adm.operateManager = om;
        sm.operateManager = om;
        sm.emailManager = em;
    }
}
