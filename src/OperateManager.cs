/*
 * Runs the main game session: it either starts a new game or restores one from an encrypted JSON
 * save, moves the in-game calendar forward a day at a time, and applies the daily money, article,
 * goods, house and pet updates through the other managers. All game state lives in gameData. Save
 * and AutoSave serialize it with LitJson, encrypt it and write it to one file, and Load reads it
 * back field by field, rebuilding lists through the managers' Create methods. NextDay is the
 * central step; ChangeDay repeats it, and each day ends with random events and the game-over
 * check. OwnGood holds one owned item.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// Scene component that owns gameData and is the entry point other managers and UI buttons call to
/// change money, fans, inspiration and the date.
/// </summary>
public class OperateManager : MonoBehaviour
{
    public ArticleManager articleManager;
    public EmailManager emailManager;
    public Text tips;
    public Text timeText;
    public PersonInfoManager personInfoManager;
    public ThreeCManager threeCManager;
    public HouseManager houseManager;
    public PetManager petManager;
    public bool IsAndroid;
    public GameObject prefabTips;
    public Transform upCoverTransform;
    public GameObject menuPanel;
    public GameObject gameOverPanel;
    public AnimalManager animalManager;
    public StoryManager storyManager;
    public Text honor;
    /// <summary>
    /// True only while ChangeDay is looping, so NextDay holds back its pet popups and ChangeDay
    /// shows one summary at the end.
    /// </summary>
    public bool isMoreDay;
    /// <summary>
    /// Pets whose collect button was enabled since the last report; reset to zero when reported.
    /// </summary>
    private int collectNums;
    /// <summary>
    /// Pets passed to PetAccident since the last report; reset to zero when reported.
    /// </summary>
    private int deathNums;
    public bool isNewDay;
    public FindInspirationManager findInspirationManager;
    public GameData gameData = new GameData();
    /// <summary>
    /// Passphrase for save encryption; EncryptString and DecryptString hash it with MD5 to make the
    /// cipher key, so the same string must be used for writing and reading a save.
    /// </summary>
    private string key = "SAVE_ENCRYPTION_KEY_PLACEHOLDER";

    void Awake()
    {
        // The screen stays on while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        isNewDay = true;
    }
    void Start ()
    {
        // Without a Global Data object neither branch runs and only the info bar is refreshed.
        if (GameObject.Find("Global Data") != null)
        {
            if (GameObject.Find("Global Data").GetComponent<GlobalData>().isLoad)
            {
                Load();
                // Clearing the flag after loading means a later start of this scene does not
                // reload the save unless the flag is set again.
                GameObject.Find("Global Data").GetComponent<GlobalData>().isLoad = false;
            }
            else
            {
                // New-game path: sets up the starting house and story, takes the pen name from
                // Global Data and sets the title from the current article count.
                houseManager.CreateStartHouse();
                storyManager.BeginStory();
                gameData.penName = GameObject.Find("Global Data").GetComponent<GlobalData>().penName;
                RefreshHonor();
            }
        }
        // Runs on both paths so the name, date, money and inspiration shown match what was just
        // loaded or created.
        personInfoManager.RefreshPersonInfo("all");
    }
    void Update ()
    {

    }
    public void Save()
    {
        // The slot name and file path are fixed, so each save overwrites the previous one.
        gameData.name = "存档一";
        string path;
        // Android writes to the persistent data folder and other platforms write to the data
        // folder; Load chooses the path the same way, so IsAndroid must match between saving and
        // loading.
        if(IsAndroid)
        {
            path = Application.persistentDataPath + "/gameData.json";
        }
        else
        {
            path = Application.dataPath + "/gameData.json";
        }
        // The whole gameData object is serialized, then encrypted and Base64 encoded; StreamWriter
        // replaces any earlier file content.
        string str = JsonMapper.ToJson(gameData);
        StreamWriter sw = new StreamWriter(path);
        sw.Write(EncryptString(str, key));
        sw.Close();
        menuPanel.SetActive(false);
        ShowTips("存档成功");
    }
    /// <summary>
    /// 加载游戏信息
    /// </summary>
    public void Load()
    {
        string path;
        if(IsAndroid)
        {
            path = Application.persistentDataPath + "/gameData.json";
        }
        else
        {
            path = Application.dataPath + "/gameData.json";
        }
        // With no save file nothing changes and gameData keeps its current values.
        if (File.Exists(path))
        {
            string json = DecryptString(File.ReadAllText(path), key);
            // A save that cannot be decrypted is read as no save.
            if (json == "")
            {
                return;
            }
            JsonData jd = JsonMapper.ToObject(json);
            //全局开关
            gameData.isAnimalStop = (bool)jd["isAnimalStop"];
            // Refreshed right after the flag is read so the animal menu matches it.
            animalManager.RefreshMenuInfo();
            //玩家个人信息
            gameData.penName = jd["penName"].ToString();
            // money and totalViews go through ToString and long.Parse rather than a cast, which
            // reads the number whichever numeric kind LitJson gave it.
            gameData.money = long.Parse(jd["money"].ToString());
            gameData.year = (int)jd["year"];
            gameData.month = (int)jd["month"];
            gameData.day = (int)jd["day"];
            // Called after the date and money are assigned so the info bar shows the loaded
            // values.
            personInfoManager.RefreshPersonInfo("all");
            //写作素质
            gameData.writingAbility = (int)jd["writingAbility"];
            //金手指
            gameData.inspiration = (int)jd["inspiration"];
            //吸粉信息
            gameData.totalArticles = (int)jd["totalArticles"];
            gameData.fans = (int)jd["fans"];
            // The title depends on totalArticles, so this call must follow that assignment.
            RefreshHonor();
            //公众号信息
            for (int i = 0; i < jd["accounts"].Count; i++)
            {
                // Writes into existing entries of gameData.accounts by index, so that list must
                // already hold at least as many accounts as the save has.
                gameData.accounts[i].blackList = (bool)jd["accounts"][i]["blackList"];
                gameData.accounts[i].fans = (int)jd["accounts"][i]["fans"];
                gameData.accounts[i].totalArticles = (int)jd["accounts"][i]["totalArticles"];
                gameData.accounts[i].totalViews = long.Parse(jd["accounts"][i]["totalViews"].ToString());
                gameData.accounts[i].maxViews = (int)jd["accounts"][i]["maxViews"];
            }
            //文章信息
            for (int i = 0; i < jd["listArticle"].Count; i++)
            {
                // Articles, emails and owned items are not put into gameData lists here; each one
                // is rebuilt through its manager's Create method from the saved fields.
                string title = jd["listArticle"][i]["title"].ToString();
                string style = jd["listArticle"][i]["style"].ToString();
                string content = jd["listArticle"][i]["content"].ToString();
                string platform = jd["listArticle"][i]["platform"].ToString();
                bool pagiarize = (bool)jd["listArticle"][i]["pagiarize"];
                bool makeUp = (bool)jd["listArticle"][i]["makeUp"];
                int quality = (int)jd["listArticle"][i]["quality"];
                bool stateOfPublish = (bool)jd["listArticle"][i]["stateOfPublish"];
                int views = (int)jd["listArticle"][i]["views"];
                int attracFans = (int)jd["listArticle"][i]["attracFans"];
                // The saved Accounts array is copied element by element into an int array for
                // CreateArticle.
                int accountNums = jd["listArticle"][i]["Accounts"].Count;
                int[] Accounts = new int[accountNums];
                for (int j = 0; j < accountNums; j++)
                {
                    Accounts[j] = (int)jd["listArticle"][i]["Accounts"][j];
                }
                articleManager.CreateArticle(title, false, style, content, pagiarize, makeUp, quality, stateOfPublish, platform, views, Accounts, attracFans);
            }
            //邮箱信息
            for (int i = 0; i < jd["listEmail"].Count; i++)
            {
                string addresser = jd["listEmail"][i]["addresser"].ToString();
                string title = jd["listEmail"][i]["title"].ToString();
                string time = jd["listEmail"][i]["time"].ToString();
                string content = jd["listEmail"][i]["content"].ToString();
                bool unread = (bool)jd["listEmail"][i]["unread"];
                emailManager.CreateEmail(addresser, title, time, content, unread, false);
            }
            //3c信息
            for (int i = 0; i < jd["listOwnGood"].Count; i++)
            {
                int goodType = (int)jd["listOwnGood"][i]["goodType"];
                int sellPrice = (int)jd["listOwnGood"][i]["sellPrice"];
                int ownDays = (int)jd["listOwnGood"][i]["ownDays"];
                // Three-C goods, houses and pets share the saved shape of goodType, sellPrice and
                // ownDays and differ only in the manager that recreates them.
                threeCManager.CreateOwnGood(goodType, sellPrice, ownDays);
            }
            //房产信息
            for (int i = 0; i < jd["listOwnHouse"].Count; i++)
            {
                int goodType = (int)jd["listOwnHouse"][i]["goodType"];
                int sellPrice = (int)jd["listOwnHouse"][i]["sellPrice"];
                int ownDays = (int)jd["listOwnHouse"][i]["ownDays"];
                houseManager.CreateOwnGood(goodType, sellPrice, ownDays);
            }
            //宠物信息
            for(int i = 0;i < jd["listOwnPet"].Count;i ++)
            {
                int goodType = (int)jd["listOwnPet"][i]["goodType"];
                int sellPrice = (int)jd["listOwnPet"][i]["sellPrice"];
                int ownDays = (int)jd["listOwnPet"][i]["ownDays"];
                petManager.CreateOwnGood(goodType, sellPrice, ownDays);
            }
            //字数扩容
            if (jd["capacity"]==null)
            {
                gameData.unlock10W = true;
            }
            else
            {
                gameData.capacity = (int)jd["capacity"];
                gameData.unlock10W = (bool)jd["unlock10W"];
                gameData.unlock30W = (bool)jd["unlock30W"];
                gameData.unlockMilion = (bool)jd["unlockMilion"];
            }
            // Runs after every article has been recreated.
            articleManager.CheckEmpty();
        }
    }
    /// <summary>
    /// 加密
    /// </summary>
    public static string EncryptString(string str, string key)
    {
        // Hashes the UTF-8 key with MD5 to get a 16-byte TripleDES key, encrypts the UTF-8 text in
        // ECB mode with PKCS7 padding and returns Base64. The same text and key always give the
        // same output. Padding rounds up to 8-byte blocks, so a 20-byte input becomes 24 bytes,
        // which is 32 Base64 characters.
        byte[] outputBytes;
        UTF8Encoding utf8 = new UTF8Encoding();
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] keyArray = md5.ComputeHash(utf8.GetBytes(key));
        TripleDESCryptoServiceProvider tDes = new TripleDESCryptoServiceProvider();
        tDes.Key = keyArray;
        tDes.Mode = CipherMode.ECB;
        tDes.Padding = PaddingMode.PKCS7;
        byte[] sourceBytes = utf8.GetBytes(str);
        try
        {
            outputBytes = tDes.CreateEncryptor().TransformFinalBlock(sourceBytes, 0, sourceBytes.Length);
        }
        finally
        {
            // Clears both providers even when encryption throws.
            tDes.Clear();
            md5.Clear();
        }
        return Convert.ToBase64String(outputBytes);
    }
    /// <summary>
    /// 解密
    /// </summary>
    public static string DecryptString(string str,string key)
    {
        // Reverses EncryptString using the same MD5-derived key, mode and padding.
        byte[] outputBytes = null;
        UTF8Encoding utf8 = new UTF8Encoding();
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] keyArray = md5.ComputeHash(utf8.GetBytes(key));
        TripleDESCryptoServiceProvider tDes = new TripleDESCryptoServiceProvider();
        tDes.Key = keyArray;
        tDes.Mode = CipherMode.ECB;
        tDes.Padding = PaddingMode.PKCS7;
        try
        {
            // Bad Base64, a different key or damaged data make FromBase64String or
            // TransformFinalBlock throw. The catch logs the error and returns an empty string,
            // which Load treats as no save, and the finally block still clears both providers.
            byte[] sourceBytes = Convert.FromBase64String(str);
            outputBytes = tDes.CreateDecryptor().TransformFinalBlock(sourceBytes, 0, sourceBytes.Length);
        }
        catch(Exception e)
        {
            Debug.LogError("DecryptString failed. return empty string." +e.Message);
            return "";
        }
        finally
        {
            tDes.Clear();
            md5.Clear();
        }
        return utf8.GetString(outputBytes);
    }
    /// <summary>
    /// 返回一定格式的提示
    /// </summary>
    public void ShowTips(string note)
    {
        // Reuses one tip box: it enables the text's parent and replaces the text, so a second call
        // overwrites the first message.
        tips.transform.parent.gameObject.SetActive(true);
        tips.text = note;
    }
    /// <summary>
    /// 关闭顶层提示
    /// </summary>
    public void ClickDelete(GameObject temp)
    {
        // Close action for the popups that CreateTips makes.
        Destroy(temp);
    }
    public void CreateTips(string note)
    {
        // Unlike ShowTips, each call makes a new popup under upCoverTransform, so several can be
        // open at once. The prefab needs children named Note with a Text and Close with a Button.
        // The listener captures this instance, so each button removes only its own popup.
        GameObject newTips = Instantiate(prefabTips, upCoverTransform);
        newTips.transform.Find("Note").GetComponent<Text>().text = note;
        newTips.transform.Find("Close").GetComponent<Button>().onClick.AddListener(()=> {
            ClickDelete(newTips);
        });
        newTips.SetActive(true);
    }

    /// <summary>
    /// 进入下一天
    /// </summary>
    public void NextDay()
    {
        // The date moves first, so the refreshed date and all later updates belong to the new day;
        // living cost is a fixed 80 per day.
        NextDate();
        personInfoManager.RefreshPersonInfo("day");
        ChangeMoney(-80);//吃饭
        foreach (Article i in gameData.listArticle)
        {
            i.AuditArticle();
        }
        foreach (OwnGood i in gameData.listOwnGood)
        {
            i.NextDay_threeC();
        }
        foreach (OwnGood i in gameData.listOwnHouse)
        {
            i.NextDay_House();
        }
        // Walks the pet list from the end so that an entry removed during the loop does not shift
        // any pet not yet visited.
        for (int i = gameData.listOwnPet.Count - 1; i >= 0; i--)
        {
            OwnGood temp = gameData.listOwnPet[i];
            temp.NextDay();
            int lifeTime = petManager.GetLifeTime(temp.goodType);
            // A pet whose days owned reach its type's lifetime dies naturally and gets no accident
            // or collect roll that day.
            if (temp.ownDays >= lifeTime)
            {
                petManager.PetAccident(temp, "自然的离开了这个世界");
                deathNums++;
            }
            else
            {
                bool die = false;
                if (temp.goodType == 0 || temp.goodType == 1)
                {
                    // Random.Range with ints excludes the upper bound, so this draws 1 to 24: a 1
                    // in 24 chance, about 4.2 percent, and only for pet types 0 and 1.
                    if (UnityEngine.Random.Range(1, 25) == 1)//4%
                    {
                        petManager.PetAccident(temp, "意外的离开了这个世界");
                        deathNums++;
                        die = true;
                    }
                }
                // Draws 1 to 19, so a 1 in 19 chance, about 5.3 percent; a pet that just died by
                // accident is skipped.
                if (UnityEngine.Random.Range(1, 20) == 1 && !die)//5%概率激活按钮
                {
                    collectNums++;
                    temp.GetCollectButton().interactable = true;
                }
            }
        }
        // When advancing a single day, the counts are shown and reset at once. During ChangeDay
        // they keep growing, and ChangeDay reports them after its loop.
        if (!isMoreDay)
        {
            if (collectNums != 0)
            {
                CreateTips(collectNums + "只宠物可以收集灵感了");
                collectNums = 0;
            }
            if (deathNums != 0)
            {
                CreateTips(deathNums + "只宠物离开了这个世界");
                deathNums = 0;
            }
        }
        articleManager.accountManager.AddFansToAccounts();
        // Autosave runs only while money is positive, so a day that ends at zero or in debt is not
        // written.
        if (gameData.money > 0)
        {
            AutoSave();
        }
        isNewDay = true;
        // January 1 from year 2 onward triggers the gift; the first day of year 1 never does.
        if (gameData.year > 1 && gameData.month == 1 && gameData.day == 1)
        {
            emailManager.NewYearGift();
        }
        // Random events and the game-over and story-email check come last, after the day's money
        // and fans updates.
        RandomStory();
        CheckGameOver();
    }
    /// <summary>
    /// 改变金钱
    /// </summary>
    public void ChangeMoney(long payMoney)
    {
        // Money is capped at 9,999,999,999,999 with no lower limit; a negative balance is what
        // CheckGameOver treats as game over. The unlockMilion flag is set the first time money
        // exceeds 100,000,000. For example, 99,999,990 plus 20 gives 100,000,010, which calls
        // AchiveMillion once.
        gameData.money += payMoney;
        if (gameData.money >= 9999999999999)
        {
            gameData.money = 9999999999999;
        }
        personInfoManager.RefreshPersonInfo("money");
        if (gameData.money > 100000000 && !gameData.unlockMilion)
        {
            gameData.unlockMilion = true;
            findInspirationManager.AchiveMillion();
        }
    }
    /// <summary>
    /// 快速进入第几天
    /// </summary>
    public void ChangeDay(int day)
    {
        // Runs NextDay the given number of times with isMoreDay set, so pet popups collect into
        // one summary here. Each pass still autosaves, rolls events and can open the game-over
        // panel. Zero or a negative count runs no days.
        isMoreDay = true;
        for (int i = 0; i < day; i++)
        {
            NextDay();
        }
        isMoreDay = false;
        if (collectNums != 0)
        {
            // The collect summary uses a fixed message without the count; the death summary
            // includes it.
            CreateTips("多只宠物可以收集灵感了");
            collectNums = 0;
        }
        if (deathNums != 0)
        {
            CreateTips(deathNums + "只宠物离开了这个世界");
            deathNums = 0;
        }
    }
    /// <summary>
    /// 改变个人影响力（粉丝）
    /// </summary>
    public void ChangeFans(int fans)
    {
        // When unlock10W is set, the same amount is also added to the first account.
        gameData.fans += fans;
        if (CheckUnlockMyAccout())
        {
            gameData.accounts[0].fans += fans;
        }
    }
    /// <summary>
    /// 改变灵感
    /// </summary>
    public void ChangInspiration(int inspirantion)
    {
        // Capped at 99,999 with no lower bound.
        gameData.inspiration += inspirantion;
        if (gameData.inspiration >= 99999)
        {
            gameData.inspiration = 99999;
        }
        personInfoManager.RefreshPersonInfo("inspiration");
    }
    /// <summary>
    /// 个人公众号是否已解锁
    /// </summary>
    public bool CheckUnlockMyAccout()
    {
        // The personal account counts as unlocked exactly when unlock10W is set.
        return gameData.unlock10W;
    }
    /// <summary>
    /// 在GameOverPanel点击回到主页
    /// </summary>
    public void ClickReturnHomeScreen()
    {
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// 检查剧情通知以及游戏是否结束
    /// </summary>
    public void CheckGameOver()
    {
        // Negative money opens the game-over panel, but the date checks below still run.
        if (gameData.money < 0)
        {
            gameOverPanel.transform.Find("Note").GetComponent<Text>().text = "你花光了所有的钱\n\n并没有实现经济独立\n\n只好回去继承亿万家产";
            gameOverPanel.SetActive(true);
        }
        // Story emails are tied to exact year-1 dates in GetDate's format, so each fires on the
        // day the calendar reaches it; dates in later years never match.
        if (GetDate() == "1年3月1日")
        {
            emailManager.AutoEmail(1);
        }
        else if (GetDate() == "1年1月15日")
        {
            emailManager.AutoEmail(2);
        }
        else if (GetDate() == "1年4月2日")
        {
            emailManager.AutoEmail(3);
        }
        else if (GetDate() == "1年8月5日")
        {
            emailManager.AutoEmail(4);
        }
        else if (GetDate()== "1年5月5日")
        {
            emailManager.CreateEmail("朋友","要一起去旅行吗？", GetDate(),"\n\n  嘿  别老是待在家里写稿了\n\n  跟我们一起去旅行吧\n\n  你也能找找灵感不是吗？\n\n                 你的朋友",true,true);
        }
    }
    /// <summary>
    /// 获取当前日期
    /// </summary>
    public string GetDate()
    {
        // Unpadded year, month and day, e.g. year 1, month 3, day 1 gives 1年3月1日, the form
        // CheckGameOver compares against.
        return gameData.year + "年" + gameData.month + "月" + gameData.day + "日";
    }
    /// <summary>
    /// 下一天
    /// </summary>
    private void NextDate()
    {
        // Month lengths are fixed and there are no leap years, so February always has 28 days. For
        // example, 2/28 becomes day 29, which is over 28, so it rolls to 3/1. 12/31 rolls to month
        // 13 and then to 1/1 of the next year.
        gameData.day++;
        if (gameData.month == 2)
        {
            if (gameData.day > 28)
            {
                gameData.day = 1;
                gameData.month++;
            }
        }
        else if (gameData.month == 4 || gameData.month == 6 || gameData.month == 9 || gameData.month == 11)
        {
            if (gameData.day > 30)
            {
                gameData.day = 1;
                gameData.month++;
            }
        }
        else
        {
            if (gameData.day > 31)
            {
                gameData.day = 1;
                gameData.month++;
            }
        }
        if (gameData.month > 12)
        {
            gameData.month = 1;
            gameData.year++;
        }
    }
    /// <summary>
    /// 刷新称号
    /// </summary>
    public void RefreshHonor()
    {
        // Strict greater-than thresholds, so 50 articles stays in the 21 to 50 band and 51 moves
        // up a title.
        int nums = gameData.totalArticles;
        if (nums > 300)
        {
            honor.text = "融会贯通";
        }
        else if (nums > 200)
        {
            honor.text = "青出于蓝";
        }
        else if (nums > 100)
        {
            honor.text = "出类拔萃";
        }
        else if (nums > 50)
        {
            honor.text = "略有小成";
        }
        else if (nums > 20)
        {
            honor.text = "初窥门径";
        }
        else
        {
            honor.text = "初出茅庐";
        }
    }
    /// <summary>
    /// Same write as Save, but silent and without closing the menu; NextDay calls it.
    /// </summary>
    public void AutoSave()
    {
        gameData.name = "存档一";
        string path;
        if (IsAndroid)
        {
            path = Application.persistentDataPath + "/gameData.json";
        }
        else
        {
            path = Application.dataPath + "/gameData.json";
        }
        string str = JsonMapper.ToJson(gameData);
        StreamWriter sw = new StreamWriter(path);
        sw.Write(EncryptString(str, key));
        sw.Close();
        
    }
    private void RandomStory()
    {
        // No random events happen in January. One draw from 1 to 189 decides the day, so at most
        // one of the events below can happen.
        if (gameData.month > 1)
        {
            //发现灵感
            int num = UnityEngine.Random.Range(1, 190);
            // Three of the 189 values give 100 to 799 inspiration.
            if (num == 1 || num == 100 || num == 180)
            {
                int inspiration = UnityEngine.Random.Range(100, 800);
                string noun = articleManager.randomNameManager.GetNoun();
                string str = "你发现了新的" + noun + "\n\n灵感+" + inspiration;
                ChangInspiration(inspiration);
                CreateTips(str);
            }
            //30w+改编剧本费
            if (num == 2 && gameData.unlock30W)
            {
                // Value 2 pays 10,000 to 19,999, but only once unlock30W is set.
                int money = UnityEngine.Random.Range(10000, 20000);
                string str = "你的作品被改编成了热门影视剧\n\n金钱+" + money;
                ChangeMoney(money);
                CreateTips(str);
            }
            //公众号灵感
            if (num == 3 && gameData.accounts[0].totalArticles > 1)
            {
                // Value 3 adds 10,000 to 49,999 fans straight to the first account when it has
                // more than one article.
                int fans = UnityEngine.Random.Range(10000, 50000);
                string str = "你的公众号文章被多个新媒体转发\n\n公众号粉丝+" + fans;
                gameData.accounts[0].fans += fans;
                CreateTips(str);
            }
            //个人粉丝
            if (num == 15 || num == 32)
            {
                if (gameData.totalArticles>5)
                {
                    // Values 15 and 32 apply only above 5 articles. Fans run from 1000 up to, but
                    // not including, 1000 times the article count, and the money bonus is fans
                    // divided by 6, truncated. With 10 articles and 6,005 fans the reward is
                    // 1,000. Fans go straight into gameData.fans, so unlike ChangeFans the first
                    // account is not updated.
                    int fans = UnityEngine.Random.Range(1000, 1000*gameData.totalArticles);
                    int reward = fans/6;
                    string str = "你的文章被多个大V转发\n\n个人粉丝数+" + fans + "\n\n额外收入+"+reward;
                    gameData.fans += fans;
                    ChangeMoney(reward);
                    CreateTips(str);
                }
            }
        }
    }
}
/// <summary>
/// Data for one owned good, house or pet: its type, current sell price and days owned, plus the UI
/// row and collect button the owning manager attaches.
/// </summary>
public class OwnGood
{
    public int goodType;
    public int sellPrice;
    public int ownDays;
    /// <summary>
    /// RefreshText looks up this row's child named price, so SetRect must be called before any
    /// NextDay method.
    /// </summary>
    private Transform ownGoodTranform;
    private Button collectButton;
    public OwnGood(int goodType,int sellPrice,int ownDays)
    {
        this.goodType = goodType;
        this.sellPrice = sellPrice;
        this.ownDays = ownDays;
    }
    /// <summary>
    /// 进入下一天 更新购入时间
    /// </summary>
    public void NextDay()
    {
        ownDays++;
        RefreshText();
    }
    /// <summary>
    /// 进入下一天 更新购入时间+店铺价格浮动
    /// </summary>
    public void NextDay_House()
    {
        ownDays++;
        // Type 0 keeps its price; other houses change by -100 to 2,999 per day, so they mostly
        // rise.
        if (goodType != 0)
        {
            sellPrice += UnityEngine.Random.Range(-100, 3000);
        }
        RefreshText();
    }
    /// <summary>
    /// 进入下一天->3C 更新购入时间
    /// </summary>
    public void NextDay_threeC()
    {
        ownDays++;
        // Type 0 moves by -500 to 499 per day and is clamped at zero.
        if (goodType == 0)
        {
            sellPrice += UnityEngine.Random.Range(-500, 500);
            if (sellPrice < 0)
            {
                sellPrice = 0;
            }
        }
        else if(sellPrice > 0)
        {
            // Other types lose 10 to 49 per day while positive. One drop can go below zero, e.g.
            // 30 minus 45 gives -15, and the next day the else branch sets it to 0.
            sellPrice -= UnityEngine.Random.Range(10, 50);
        }
        else
        {
            sellPrice = 0;
        }
        RefreshText();
    }
    public void SetRect(Transform temp)
    {
        ownGoodTranform = temp;
    }
    public Transform GetRect()
    {
        return ownGoodTranform;
    }
    public void SetCollectButton(Button temp)
    {
        collectButton = temp;
    }
    public Button GetCollectButton()
    {
        return collectButton;
    }
    public void RefreshText()
    {
        // Formats the price with the current culture's group separators, e.g. 12345 as 12,345.
        ownGoodTranform.Find("price").GetComponent<Text>().text = sellPrice.ToString("N0");
    }
    void Start()
    {

    }
    void Update()
    {

    }
}
