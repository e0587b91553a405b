/*
 * Plays the game through its UI, one test per feature: each test starts a game, drives named scene
 * objects with Click, Type and Wait, and then checks the shown texts and the shared Data fields.
 * Several tests set Data fields directly, such as money, date, unlock flags and fans, to reach
 * states that would take many days of play. Expected amounts are worked out from fixed prices,
 * with the meal cost of 80 taken off on each new day. Where the game rolls random numbers, the
 * checks use ranges.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, pressing the scene's buttons as a player would.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void StartScreensCloseOnTime()
    {
        // Both start panels are open at once but close on separate timers: the company panel
        // between 1.9 and 2.1 seconds, the advice panel after 2.1 but by 5.1 seconds.
        Assert.True(Shown("Canvas/CompanyPanel") && Shown("Canvas/AdvicePanel"));
        Wait(1.9);
        Assert.True(Shown("Canvas/CompanyPanel"));
        Wait(0.2);
        Assert.False(Shown("Canvas/CompanyPanel"));
        Assert.True(Shown("Canvas/AdvicePanel"));
        Wait(3);
        Assert.False(Shown("Canvas/AdvicePanel"));
    }

    [Fact]
    public void NewGameNeedsPenNameAndStartsWithMoneyHouseAndMail()
    {
        Click("Canvas/Start");
        // Confirming an empty pen name shows a tip and does not start the game, so the second OK
        // below is the one that starts it.
        Click("Canvas/PennamePanel/OK");
        Assert.Equal("笔名不能为空", Text("Canvas/TipsPanel/Text"));
        Type("Canvas/PennamePanel/Input", "小明");
        Click("Canvas/PennamePanel/OK");
        Assert.Equal("小明", Text("Canvas/TopBar/Name"));
        // A new game starts with 3000, shown with a thousands separator, one rented house and one
        // unread mail.
        Assert.Equal("存款：3,000", Text("Canvas/TopBar/Money"));
        Assert.Equal("出租房", Text("Canvas/HousePanel/Owned/0/name"));
        Assert.Equal("哥哥", Text("Canvas/EmailPanel/Content/0/addresser"));
        Assert.Equal("邮箱（1）", Text("Canvas/Bar/Mail/Text"));
    }

    [Fact]
    public void ContinueBringsBackTheSavedGame()
    {
        // With no save yet, Continue only shows a tip, so a game has to be started and saved
        // before it can be continued.
        Click("Canvas/Continue");
        Assert.Equal("存档为空", Text("Canvas/TipsPanel/Text"));
        NewGame();
        Write("旧稿", 0);
        Open(Data.listArticle[0]);
        Click("Canvas/ArticlePanel/Frame/Contribute");
        Click("Canvas/ContributePanel/Account1/state");
        Click("Canvas/Bar/Gadgets");
        Click("Canvas/GadgetPanel/Goods/4/state");
        Click("Canvas/Bar/Pets");
        Click("Canvas/PetPanel/Goods/0/state");
        Click("Canvas/Bar/Menu");
        Click("Canvas/MenuPanel/StopAnimation");
        // These flags have no button in this flow, so they are set directly to check that the save
        // keeps them.
        Data.accounts[2].blackList = true;
        Data.unlock30W = true;
        Click("Canvas/Bar/NextDay");
        Click("Canvas/Bar/Mail");
        Click("Canvas/EmailPanel/Content/0/bg");
        Click("Canvas/Bar/Menu");
        Click("Canvas/MenuPanel/Save");
        // Captured after the save so that the reloaded countdown for the submission can be
        // compared to it.
        int pending = Data.listArticle[0].Accounts[1];
        Om.ClickReturnHomeScreen();
        Click("Canvas/Continue");
        Wait(0.1);
        // 1910 = 3000 − 1000 for the earphones − 80 for one day's meal − 10 for the goldfish.
        Assert.Equal(1910, Data.money);
        Assert.Equal("1年1月2日", Text("Canvas/TopBar/Day"));
        Assert.Equal("出租房", Text("Canvas/HousePanel/Owned/0/name"));
        Assert.Equal(pending, Data.listArticle[0].Accounts[1]);
        // The short wait above gives the reloaded panels time to fill before these texts are read.
        Assert.Equal("旧稿", Text("Canvas/ProductPanel/Content/0/name"));
        Assert.Equal("邮箱（1）", Text("Canvas/Bar/Mail/Text"));
        Assert.Equal("降噪耳机", Text("Canvas/GadgetPanel/Owned/0/name"));
        Assert.Equal("金鱼", Text("Canvas/PetPanel/Owned/0/name"));
        Assert.False(Shown("Canvas/Animal"));
        Assert.True(Data.accounts[2].blackList && Data.unlock30W);
    }

    [Fact]
    public void ExitQuitsTheApplication()
    {
        bool quit = false;
        // The handler is removed again right after the click so it does not stay on the static
        // quitting event for later tests.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Click("Canvas/Exit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void SaveWritesAnEncryptedFile()
    {
        NewGame();
        Click("Canvas/Bar/Menu");
        Click("Canvas/MenuPanel/Save");
        Assert.Equal("存档成功", Text("Canvas/TipsPanel/Text"));
        Assert.False(Shown("Canvas/MenuPanel"));
        string file = File.ReadAllText(SavePath);
        // The plain field name must not be readable in the file, while decrypting it with the key
        // and parsing it as JSON gives back the pen name.
        Assert.DoesNotContain("penName", file);
        Assert.Equal("小明", LitJson.JsonMapper.ToObject(OperateManager.DecryptString(file, "SAVE_ENCRYPTION_KEY_PLACEHOLDER"))["penName"].ToString());
    }

    [Fact]
    public void WritingAnArticleUsesThemesInspirationAndToggles()
    {
        NewGame();
        Wait(0.1);
        Click("Canvas/Bar/Write");
        // Create is refused first for an empty title and then for empty content; content only
        // comes from the chosen themes.
        Click("Canvas/CreatePanel/Create");
        Assert.Equal("标题不能为空", Text("Canvas/TipsPanel/Text"));
        Type("Canvas/CreatePanel/Title", "雨夜");
        Click("Canvas/CreatePanel/Create");
        Assert.Equal("内容不能为空", Text("Canvas/TipsPanel/Text"));
        // The array is read before the clicks so the expected quality uses the same influence
        // values the game uses.
        Theme[] themes = Om.articleManager.themeGids;
        // The clicks pick theme 5 twice, theme 6 and theme 7, then remove the third chosen slot,
        // which leaves theme 5 counted twice ("情感 2") and theme 6 once.
        Click("Canvas/CreatePanel/Themes/5");
        Click("Canvas/CreatePanel/Themes/6");
        Click("Canvas/CreatePanel/Themes/5");
        Click("Canvas/CreatePanel/Themes/7");
        Click("Canvas/CreatePanel/Chosen/Theme3");
        Assert.Equal("情感 2", Text("Canvas/CreatePanel/Chosen/Theme1/Text"));
        Type("Canvas/CreatePanel/Style", "2");
        Type("Canvas/CreatePanel/Inspiration", "1");
        // Style and Inspiration set the allocation to 20, the whole starting inspiration, so the
        // top bar drops to 0 after writing.
        Assert.Equal("20", Text("Canvas/CreatePanel/Allocation"));
        Type("Canvas/CreatePanel/MakeUp", "true");
        Click("Canvas/CreatePanel/Create");
        Article article = Data.listArticle[0];
        // The expected quality is (int)(15 × (2 × influence5 + influence6)) + 100, where 15 = 10 ×
        // 0.5 + 20 × 0.5.
        Assert.Equal((int)((10 * 0.5 + 20 * 0.5) * (themes[5].influence * 2 + themes[6].influence)) + 100, article.quality);
        Assert.Equal("情感 悬疑 ", article.content);
        Assert.Equal("幽默", article.style);
        Assert.True(article.makeUp);
        Assert.Equal("灵感：0", Text("Canvas/TopBar/Inspiration"));
        Assert.Equal(1, Data.totalArticles);
        // Writing one article raises writing ability from 10 to somewhere between 11 and 17.
        Assert.InRange(Data.writingAbility, 11, 17);
        Assert.False(Shown("Canvas/CreatePanel"));
        Click("Canvas/Bar/Write");
        // Reopening the writer must reset the allocation and the chosen theme slots left over from
        // the last article.
        Assert.Equal("0", Text("Canvas/CreatePanel/Allocation"));
        Assert.False(Shown("Canvas/CreatePanel/Chosen/Theme1"));
    }

    [Fact]
    public void RandomTitleFillsTheInput()
    {
        NewGame();
        Click("Canvas/Bar/Write");
        Click("Canvas/CreatePanel/RandomName");
        // The random title is read straight from the input field, so Create must store that same
        // text as the article title.
        string title = Get("Canvas/CreatePanel/Title").GetComponent<InputField>().text;
        Assert.NotEqual("", title);
        Click("Canvas/CreatePanel/Themes/0");
        Click("Canvas/CreatePanel/Create");
        Assert.Equal(title, Data.listArticle[0].title);
    }

    [Fact]
    public void TrendHintRerollsOnlyOnANewDay()
    {
        NewGame();
        Wait(0.1);
        Assert.Matches("^趋势：(.+)元素最近(非常火热|很受欢迎|非常冷门|很一般)$", Text("Canvas/TopBar/Trend"));
        // The influences are copied into an array so a later reroll cannot change the snapshot.
        float[] before = Om.articleManager.themeGids.Select(t => t.influence).ToArray();
        Wait(4.1);
        // Waiting alone, even past four seconds, must not reroll the trend; only a new day
        // followed by a short wait does.
        Assert.Equal(before, Om.articleManager.themeGids.Select(t => t.influence));
        Click("Canvas/Bar/NextDay");
        Wait(2.1);
        Assert.NotEqual(before, Om.articleManager.themeGids.Select(t => t.influence));
    }

    [Fact]
    public void ArticlesCanBeOpenedAndDeleted()
    {
        NewGame();
        // Each new article goes to index 0, so after two writes "一" sits at index 1.
        Write("一", 0);
        Write("二", 1);
        Open(Data.listArticle[1]);
        Assert.Equal("标题：一", Text("Canvas/ArticlePanel/Frame/Name"));
        Click("Canvas/ArticlePanel/Delete");
        // After the delete, the remaining article "二" moves up to row 0 of the list.
        Assert.Equal("二", Text("Canvas/ProductPanel/Content/0/name"));
        Assert.Single(Data.listArticle);
        Assert.False(Shown("Canvas/ProductPanel/Empty"));
        Click("Canvas/ProductPanel/DeleteAll");
        Assert.Empty(Data.listArticle);
        Assert.True(Shown("Canvas/ProductPanel/Empty"));
    }

    [Fact]
    public void SubmittedArticleGetsItsReplyAndFee()
    {
        NewGame();
        Article article = AddArticle(250);
        Open(article);
        Click("Canvas/ArticlePanel/Frame/Contribute");
        Assert.Equal("未解锁", Text("Canvas/ContributePanel/Account0/state/Text"));
        Click("Canvas/ContributePanel/Account1/state");
        Assert.Equal("已投", Text("Canvas/ContributePanel/Account1/state/Text"));
        // The reply delay is rolled as 2 or 3 days, and the article stays unpublished until the
        // last of them.
        int days = article.Accounts[1];
        Assert.InRange(days, 2, 3);
        for (int i = 1; i < days; i++)
        {
            Click("Canvas/Bar/NextDay");
        }
        Assert.False(article.stateOfPublish);
        Click("Canvas/Bar/NextDay");
        // Each day costs 80, and the accepted submission pays 200, e.g. 3 days: 3000 − 240 + 200 =
        // 2960.
        Assert.Equal(3000 - 80 * days + 200, Data.money);
        Assert.Contains("稿+成功发布", Mails[0]);
        Assert.Equal("已发表", Text("Canvas/ProductPanel/Content/0/state"));

        Data.unlock10W = true;
        // Posting on account 0 needs the unlock flag, and its views come from the fans: with
        // 1,000,000 fans this article gets 500,000.
        Data.accounts[0].fans = 1000000;
        Article own = AddArticle(500000);
        Open(own);
        Click("Canvas/ArticlePanel/Frame/Contribute");
        Click("Canvas/ContributePanel/Account0/state");
        Assert.Equal(500000, own.views);
        // The list caps the view label at "30万+" even though there are 500,000 views.
        Assert.Equal("30万+", Text("Canvas/ProductPanel/Content/0/views"));
        Assert.StartsWith("稿 广告费已到账", Mails[0]);
        // The ad fee on 500,000 views adds 250,000 on top of the earlier balance, half a unit per
        // view.
        Assert.Equal(3000 - 80 * days + 200 + 250000, Data.money);
        Open(own);
        // A new article that was never submitted shows zero views and no platform.
        Open(AddArticle(1));
        Assert.Equal("阅读量：0", Text("Canvas/ArticlePanel/Frame/Views"));
        Assert.Equal("发表平台：无", Text("Canvas/ArticlePanel/Frame/Platform"));
    }

    [Fact]
    public void AccountTipAndMyAccountPanel()
    {
        NewGame();
        Open(AddArticle(10));
        Click("Canvas/ArticlePanel/Frame/Contribute");
        Click("Canvas/ContributePanel/Account2/bg");
        // Clicking an account's background shows its tip instead of submitting.
        Assert.StartsWith("300~3000元/篇", Text("Canvas/TipsPanel/Text"));
        Click("Canvas/Bar/MyAccount");
        Assert.True(Shown("Canvas/AccountPanel/Empty"));
        Data.unlock10W = true;
        Data.accounts[0].fans = 12345;
        Data.accounts[0].totalArticles = 2;
        Data.accounts[0].totalViews = 3001;
        Click("Canvas/Bar/MyAccount");
        Assert.False(Shown("Canvas/AccountPanel/Empty"));
        Assert.Equal("订阅数：12,345", Text("Canvas/AccountPanel/Subscribes"));
        // The average is total views over articles with whole-number division: 3001 / 2 = 1500.
        Assert.Equal("平均阅读量：1,500", Text("Canvas/AccountPanel/AvgViews"));
    }

    [Fact]
    public void MailIsReadAndDeleted()
    {
        NewGame();
        // Adding two mails with AutoEmail raises the unread count from 1 to 2 (shown as 邮箱（2）).
        Om.emailManager.AutoEmail(2);
        Assert.Equal("邮箱（2）", Text("Canvas/Bar/Mail/Text"));
        Click("Canvas/Bar/Mail");
        Click("Canvas/EmailPanel/Content/0/bg");
        Assert.Equal("发件人：朋友", Text("Canvas/EmailInfo/Frame/Addresser"));
        // After it is read, the mail title is no longer styled as unread.
        Assert.Equal(FontStyle.Normal, Get("Canvas/EmailPanel/Content/0/title").GetComponent<Text>().fontStyle);
        Click("Canvas/EmailPanel/Content/0/bg");
        Assert.Equal("邮箱（1）", Text("Canvas/Bar/Mail/Text"));
        Click("Canvas/EmailInfo/Delete");
        // Deleting the open mail moves the starting mail from the brother up to row 0.
        Assert.Equal("哥哥", Text("Canvas/EmailPanel/Content/0/addresser"));
        Click("Canvas/EmailPanel/DeleteAll");
        Assert.Equal(0, Get("Canvas/EmailPanel/Content").transform.childCount);
        Assert.Equal("邮箱", Text("Canvas/Bar/Mail/Text"));
        Assert.Empty(Data.listEmail);
    }

    [Fact]
    public void NextDayMovesDateTakesMealAndSaves()
    {
        NewGame();
        Click("Canvas/Bar/NextDay");
        Assert.Equal("1年1月2日", Text("Canvas/TopBar/Day"));
        // One day takes the meal of 80: 3000 → 2920, and the day change also writes the save file.
        Assert.Equal("存款：2,920", Text("Canvas/TopBar/Money"));
        Assert.True(File.Exists(SavePath));
        Data.month = 12;
        Data.day = 31;
        Click("Canvas/Bar/NextDay");
        Assert.Equal("2年1月1日", Text("Canvas/TopBar/Day"));
        // Going past 12/31 starts year 2 with a new-year gift of 6000 besides the meal.
        Assert.Equal(2920 - 80 + 6000, Data.money);
        Assert.Contains(Mails, m => m.StartsWith("新年快乐"));
        Assert.Equal("获得新年红包\n\n金钱+6000", Text("Canvas/UpCover/0/Note"));
        Data.year = 1;
        Data.month = 2;
        Data.day = 28;
        Click("Canvas/Bar/NextDay");
        // The day after 2/28 sends the mail about lasting two months.
        Assert.StartsWith("很高兴你坚持了2个月", Mails[0]);
        Data.money = 50;
        // With 50 left, the next day's meal of 80 cannot be paid, so the game-over panel opens.
        Click("Canvas/Bar/NextDay");
        Assert.True(Shown("Canvas/GameOverPanel"));
        Assert.StartsWith("你花光了所有的钱", Text("Canvas/GameOverPanel/Note"));
    }

    [Fact]
    public void FindingInspiration()
    {
        NewGame();
        Click("Canvas/Bar/FindInspiration");
        Click("Canvas/FindInspirationPanel/Reading");
        // Reading adds 50 to 99 inspiration to the starting 20 and uses up a day.
        Assert.InRange(Data.inspiration, 70, 119);
        Assert.Equal("1年1月2日", Text("Canvas/TopBar/Day"));
        Click("Canvas/Bar/FindInspiration");
        Click("Canvas/FindInspirationPanel/Sleep");
        // Sleeping raises writing ability to between 11 and 24 and also uses up a day.
        Assert.InRange(Data.writingAbility, 11, 24);
        Assert.Equal("1年1月3日", Text("Canvas/TopBar/Day"));
        Click("Canvas/Bar/FindInspiration");
        Click("Canvas/FindInspirationPanel/News");
        // News refuses to give money while savings are high; at 900 the brother gives 100 to 499.
        Assert.StartsWith("你的存款里还有钱", Text("Canvas/BrotherHelp/Text"));
        Data.money = 900;
        Click("Canvas/FindInspirationPanel/News");
        Assert.InRange(Data.money, 1000, 1399);
        Data.month = 6;
        Data.money = 0;
        Click("Canvas/FindInspirationPanel/News");
        // In month 6 the brother refuses to help even with no money left.
        Assert.StartsWith("别硬撑了", Text("Canvas/BrotherHelp/Text"));
        Assert.Equal(0, Data.money);
        // Climbing stays non-interactable until account 0 is unlocked; once it is, the climb costs
        // all 500 and brings 100 to 299 fans.
        Assert.Contains("not interactable", Click("Canvas/FindInspirationPanel/Climb"));
        Data.unlock10W = true;
        Data.money = 500;
        Click("Canvas/Bar/FindInspiration");
        Click("Canvas/FindInspirationPanel/Climb");
        Assert.Equal(0, Data.money);
        Assert.InRange(Data.accounts[0].fans, 100, 299);
    }

    [Fact]
    public void GoingOutCostsMoneyAndGivesInspiration()
    {
        NewGame();
        Click("Canvas/Bar/GoOut");
        Data.money = 300;
        Click("Canvas/GoOutPanel/Food");
        Click("Canvas/FoodPanel/Content/6/state");
        // Food item 6 costs 235 (300 → 65), adds up to 116 inspiration, and then cannot be bought
        // again.
        Assert.Equal(65, Data.money);
        Assert.InRange(Data.inspiration, 20, 136);
        Assert.Contains("not interactable", Click("Canvas/FoodPanel/Content/6/state"));
        Data.money = 3000;
        Click("Canvas/GoOutPanel/Travel");
        Click("Canvas/TravelPanel/Content/0/state");
        Assert.Equal("1年1月8日", Text("Canvas/TopBar/Day"));
        // Travel item 0 costs 2000 and moves the date 7 days ahead, with a meal charged for each
        // day.
        Assert.Equal(3000 - 2000 - 7 * 80, Data.money);
        Assert.False(Shown("Canvas/GoOutPanel"));
        foreach (int choice in new[] { 1, 2 })
        {
            long money = Data.money = 10000;
            Click("Canvas/Bar/GoOut");
            Click("Canvas/GoOutPanel/Bar");
            Click("Canvas/InfoBox1/Close");
            // The per-person share is the number between '均' and '元' in the select box text.
            int share = int.Parse(Text("Canvas/SelectBox/Text").Split('均', '元')[1]);
            Assert.InRange(share, 200, 999);
            Click("Canvas/SelectBox/Choose" + choice);
            // Choice 1 pays five shares and choice 2 pays one; closing the second info box then
            // takes one meal of 80.
            Assert.Equal(money - (choice == 1 ? 5 * share : share), Data.money);
            Click("Canvas/InfoBox2/Close");
            Assert.Equal(money - (choice == 1 ? 5 * share : share) - 80, Data.money);
        }
        Click("Canvas/Bar/GoOut");
        Click("Canvas/GoOutPanel/KTV");
        Click("Canvas/InfoBox1/Close");
        Click("Canvas/SelectBox/Choose3");
        // Choice 3 has two possible results, so the expected text is picked from the one that came
        // up.
        Assert.Contains(Text("Canvas/InfoBox2/Text").Contains("逃单") ? "一分钱都没有付" : "金钱减少", Text("Canvas/InfoBox2/Text"));
    }

    [Fact]
    public void HousesAreBoughtAndSold()
    {
        NewGame();
        Data.money = 200000;
        Click("Canvas/Bar/Houses");
        Click("Canvas/HousePanel/Goods/1/state");
        // House 1 costs 120,000, raises writing ability to between 106 and 153, and brings
        // capacity from 2 to 4.
        Assert.Equal(80000, Data.money);
        Assert.InRange(Data.writingAbility, 106, 153);
        Assert.Equal("容量：4", Text("Canvas/HousePanel/Capacity"));
        Assert.Equal("拥有数量：2", Text("Canvas/HousePanel/OwnNums"));
        Assert.Contains("not interactable", Click("Canvas/HousePanel/Goods/1/state"));
        Click("Canvas/HousePanel/Owned/1/state");
        // Selling it back returns 102,000, 85 percent of the price.
        Assert.Equal(80000 + 102000, Data.money);
        Click("Canvas/HousePanel/Owned/0/state");
        // Selling the last house is refused with a tip, and capacity stays at 2.
        Assert.Equal("把房子全卖了  是打算流落街头吗", Text("Canvas/TipsPanel/Text"));
        Assert.Equal("容量：2", Text("Canvas/HousePanel/Capacity"));
    }

    [Fact]
    public void PetsFitTheCapacityGiveInspirationAndLeave()
    {
        NewGame();
        Click("Canvas/Bar/Pets");
        Click("Canvas/PetPanel/Goods/0/state");
        Click("Canvas/PetPanel/Goods/1/state");
        Click("Canvas/PetPanel/Goods/0/state");
        // Two pets fill the rental's capacity, so the third buy only shows a pop-up and no money
        // is taken.
        Assert.Equal("容量不足 请购买更多房屋", Text("Canvas/UpCover/0/Note"));
        Assert.Equal("拥有数量：2", Text("Canvas/PetPanel/OwnNums"));
        Assert.Equal(2970, Data.money);
        Click("Canvas/PetPanel/AutoCollect");
        Assert.Equal("没有宠物可以收集灵感", Text("Canvas/TipsPanel/Text"));
        // Collect buttons are made interactable by hand so collection can be tested without
        // waiting for them.
        Data.listOwnPet[1].GetCollectButton().interactable = true;
        Click("Canvas/PetPanel/Owned/1/state");
        Assert.Equal(70, Data.inspiration);
        Data.listOwnPet[0].GetCollectButton().interactable = true;
        Data.listOwnPet[1].GetCollectButton().interactable = true;
        Click("Canvas/PetPanel/AutoCollect");
        // Pet 1 gives 50 (20 → 70) and the auto-collect adds 130, so pet 0 gives 80.
        Assert.Equal(200, Data.inspiration);
        Data.listOwnPet[0].ownDays = 61;
        Data.listOwnPet[1].ownDays = 10;
        Click("Canvas/Bar/NextDay");
        // At the day change, the pet owned 61 days leaves and the one owned 10 days stays.
        Assert.Equal("草龟", Text("Canvas/PetPanel/Owned/0/name"));
        Assert.Equal("拥有数量：1", Text("Canvas/PetPanel/OwnNums"));
    }

    [Fact]
    public void GadgetsAreBoughtAgeAndSold()
    {
        NewGame();
        Click("Canvas/Bar/Gadgets");
        // Gadget 1 cannot be bought from a new game's 3000, while gadget 4 costs 1000.
        Assert.Contains("not interactable", Click("Canvas/GadgetPanel/Goods/1/state"));
        Click("Canvas/GadgetPanel/Goods/4/state");
        Assert.Equal(2000, Data.money);
        Assert.Equal("降噪耳机", Text("Canvas/GadgetPanel/Owned/0/name"));
        Assert.Equal("1,000", Text("Canvas/GadgetPanel/Owned/0/price"));
        Click("Canvas/Bar/NextDay");
        OwnGood earphones = Data.listOwnGood[0];
        // After one day the sell price falls 1 to 5 percent from 1000, and the shown price follows
        // it.
        Assert.InRange(earphones.sellPrice, 951, 990);
        Assert.Equal(earphones.sellPrice.ToString("N0"), Text("Canvas/GadgetPanel/Owned/0/price"));
        long money = Data.money;
        Click("Canvas/GadgetPanel/Owned/0/state");
        Assert.Equal(money + earphones.sellPrice, Data.money);
        Assert.Empty(Data.listOwnGood);
        Assert.Equal(0, Get("Canvas/GadgetPanel/Owned").transform.childCount);
        Data.money = 7000;
        for (int i = 0; i < 7; i++)
        {
            Click("Canvas/GadgetPanel/Goods/4/state");
        }
        // With seven owned gadgets the owned list grows down to an offset of −122.
        Assert.Equal(-122, ((RectTransform)Get("Canvas/GadgetPanel/Owned").transform).offsetMin.y);
    }

    [Fact]
    public void PersonPanelAndTopBarShowTheFigures()
    {
        NewGame("笔名");
        Data.writingAbility = 1234;
        Click("Canvas/TopBar/Person");
        Assert.Equal("姓名：笔名", Text("Canvas/PersonPanel/Name"));
        Assert.Equal("写作能力：1,234", Text("Canvas/PersonPanel/WritingAbility"));
        Assert.Equal("存款：3,000", Text("Canvas/PersonPanel/Money"));
        Assert.Equal("1年1月1日", Text("Canvas/TopBar/Day"));
    }

    [Fact]
    public void AnimalWalksTurnsStopsAndTips()
    {
        NewGame();
        RectTransform animal = (RectTransform)Get("Canvas/Animal").transform;
        RawImage image = Get("Canvas/Animal").GetComponent<RawImage>();
        float x = animal.anchoredPosition.x;
        Wait(1);
        // The animal walks 60 units a second; within the next 10 seconds its texture changes and
        // it stays left of 600.
        Assert.Equal(x + 60, animal.anchoredPosition.x);
        Texture facing = image.texture;
        Wait(10);
        Assert.NotSame(facing, image.texture);
        Assert.True(animal.anchoredPosition.x < 600);
        Click("Canvas/Bar/Menu");
        Click("Canvas/MenuPanel/StopAnimation");
        Assert.False(Shown("Canvas/Animal"));
        Assert.Equal("开启动画", Text("Canvas/MenuPanel/StopAnimation/Text"));
        Click("Canvas/MenuPanel/StopAnimation");
        // Turning the animation back on puts the animal at x = 0.
        Assert.Equal(0, animal.anchoredPosition.x);
        // The animal is clicked until money or inspiration changes, up to 40 times; each click
        // pauses it until the tip is closed.
        for (int i = 0; i < 40 && Data.money == 3000 && Data.inspiration == 20; i++)
        {
            Click("Canvas/Animal");
            Assert.True(Data.isAnimalStop);
            Click("Canvas/AnimalTipsPanel/Close");
        }
        Assert.Matches("^你真幸运\n\n(灵感|金钱)\\+\\d+$", Text("Canvas/AnimalTipsPanel/Text"));
        Assert.False(Data.isAnimalStop);
    }

    [Fact]
    public void PagedPanelsSlideBack()
    {
        NewGame();
        Click("Canvas/Bar/Articles");
        // Articles slides in from the left and Mail from the right, each starting 1080 off and
        // reaching 0 within 0.25 seconds.
        Assert.Equal(-1080, ((RectTransform)Get("Canvas/ProductPanel").transform).anchoredPosition.x);
        Wait(0.25);
        Assert.Equal(0, ((RectTransform)Get("Canvas/ProductPanel").transform).anchoredPosition.x);
        Click("Canvas/Bar/Mail");
        Assert.Equal(1080, ((RectTransform)Get("Canvas/EmailPanel").transform).anchoredPosition.x);
        Wait(0.25);
        Assert.Equal(0, ((RectTransform)Get("Canvas/EmailPanel").transform).anchoredPosition.x);
    }

    [Fact]
    public void AdsRewardOnceAndRevive()
    {
        NewGame();
        Click("Canvas/Bar/Menu");
        Click("Canvas/MenuPanel/AD");
        Click("Canvas/AdPanel/WatchAD");
        // The inspiration ad adds 800 to the starting 20.
        Assert.Equal(820, Data.inspiration);
        Assert.Equal("灵感+800", Text("Canvas/UpCover/0/Note"));
        Click("Canvas/Bar/Menu");
        Click("Canvas/MenuPanel/AD");
        Click("Canvas/AdPanel/WatchADGetMoney");
        Assert.Equal(3000, Data.money);
        // The money ad that follows in the same game pays nothing and shows a pop-up.
        Assert.StartsWith("观看广告无法观看", Text("Canvas/UpCover/1/Note"));

        Om.ClickReturnHomeScreen();
        NewGame();
        Data.money = 10;
        Click("Canvas/Bar/NextDay");
        Click("Canvas/GameOverPanel/Revive");
        Assert.False(Shown("Canvas/GameOverPanel"));
        // Reviving from game over sets money back to 3000.
        Assert.Equal("存款：3,000", Text("Canvas/TopBar/Money"));
        Om.ClickReturnHomeScreen();
        NewGame();
        Click("Canvas/Bar/Menu");
        Click("Canvas/MenuPanel/AD");
        Click("Canvas/AdPanel/WatchADGetMoney");
        // In a fresh game the money ad pays 3000 on top of the starting 3000.
        Assert.Equal(6000, Data.money);
    }

    [Fact]
    public void GameOverReturnsHomeForANewGame()
    {
        NewGame();
        Data.money = 0;
        Click("Canvas/Bar/NextDay");
        Click("Canvas/GameOverPanel/ReturnHome");
        // Returning home after game over shows Start again, and a new game begins from day one
        // with 3000.
        Assert.True(Shown("Canvas/Start"));
        NewGame("再来");
        Assert.Equal("再来", Text("Canvas/TopBar/Name"));
        Assert.Equal("1年1月1日", Text("Canvas/TopBar/Day"));
        Assert.Equal(3000, Data.money);
    }

    [Fact]
    public void PopUpTipsCloseOneByOne()
    {
        NewGame();
        Om.CreateTips("一");
        Om.CreateTips("二");
        Click("Canvas/UpCover/0/Close");
        // Pop-ups stack under UpCover, so closing the first brings the second up to index 0.
        Assert.Equal("二", Text("Canvas/UpCover/0/Note"));
        Click("Canvas/UpCover/0/Close");
        Assert.Equal(0, Get("Canvas/UpCover").transform.childCount);
        Om.ShowTips("提示");
        Click("Canvas/TipsPanel/Close");
        Assert.False(Shown("Canvas/TipsPanel"));
    }
}
