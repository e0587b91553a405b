/*
 * Builds the twelve submission outlets in the shared game data and binds one UI row to each. It
 * also handles the player's choice to publish or submit the pending article. Awake fills
 * gameData.accounts and wires each row's background button to show the outlet's description, and
 * its state button to ClickContribute; Start then takes slot 0 as the player's own account.
 * RefreshContribute recomputes every row's fan count and button label from blacklist flags, the
 * pending article's per-outlet state and article-count unlock gates. Submitting to slot 0
 * publishes at once, while other slots store a review countdown in the article that
 * Article.AuditArticle later resolves.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// One submission outlet: its display name and description, the minimum quality it accepts
/// (require), the upper bound on review days (auditTime), its follower count, and whether it has
/// blacklisted the player. The totals below are written in AccountManager.ClickContribute's
/// own-account branch.
/// </summary>
public class Account
{
    public string name;
    string description;
    int require;
    int auditTime;
    /// <summary>
    /// Set to true by Article.AuditArticle when a piece is judged plagiarized, rewritten or
    /// multiply submitted; RefreshContribute then locks this outlet's button.
    /// </summary>
    public bool blackList = false;
    public int fans;
    public int totalArticles = 0;
    public long totalViews = 0;
    public int maxViews = 0;
    public Account(string name, string description, int require, int auditTime, int fans)
    {
        this.name = name;
        this.description = description;
        this.require = require;
        this.auditTime = auditTime;
        this.fans = fans;
    }

    public int GetAuditTime()
    {
        return auditTime;
    }

    public string GetDescription()
    {
        return description;
    }

    public int GetRequire()
    {
        return require;
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so fans rise by 10 to 99 per call.
    /// </summary>
    public void NextDay()
    {
        fans += Random.Range(10, 100);
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

public class AccountManager : MonoBehaviour
{
    public Text subscribes;
    public Text totalArticle;
    public Text avgViews;
    public Text maxViews;
    public OperateManager operateManager;
    /// <summary>
    /// Alias for accounts[0], assigned in Start; the own-account statistics panel reads from it.
    /// </summary>
    Account myAccount;
    public GameObject accountPanel;
    public GameObject EmptyPanel;
    /// <summary>
    /// Assigned by reference from operateManager.gameData.accounts, so fan counts, blacklist flags
    /// and totals changed through it are what other managers read.
    /// </summary>
    Account[] accounts;
    Button[] accountButtons;
    Text[] fansOfAccounts;
    Text[] nameOfAccounts;
    ArticleManager articleManager;
    /// <summary>
    /// One UI row per outlet, in the same order as accounts; each row needs children named state,
    /// fans, name and bg.
    /// </summary>
    public Transform[] allAccounts;
    private void Awake()
    {
        // Reads operateManager's fields during Awake, so operateManager must be assigned and its
        // articleManager and gameData non-null by then.
        articleManager = operateManager.articleManager;
        accounts = operateManager.gameData.accounts;
        // The gameData.accounts array must already exist with at least 12 slots. Each entry is
        // (name, description, minimum quality, maximum review days, starting fans). Slot 0 is the
        // player's own account, and slots 4 and 8 are where RefreshContribute's unlock gates
        // begin.
        accounts[0] = new Account("我的公众号", "自己的公众号\n\n收入由阅读量决定\n\n写出10万+阅读量作品后开启", 0, 3, 0);
        accounts[1] = new Account("有豪书", "100-300/篇\n\n审核时间三天\n\n希望文章紧贴热点\n\n严禁抄袭洗稿  严禁一稿多投", 100, 3, 1202790);
        accounts[2] = new Account("读书会", "300~3000元/篇\n\n严禁抄袭！严禁洗稿！\n\n若5天内没有收到回复\n\n您可对稿件自行处理", 300, 5, 5283753);
        accounts[3] = new Account("知生活", "要求文章反映社会生活  引人注目\n\n单篇稿费500~5000\n\n若五天内没有回复请自行处理", 500, 5, 8197620);
        accounts[4] = new Account("篝火", "稿费3000\n\n若一月内没有收到回复视为退稿\n\n作品数量达到15以上开启", 500, 31, 9379536);
        accounts[5] = new Account("好故事", "禁止一稿多投\n\n3500/篇\n\n悬疑 脑洞 奇幻故事来者不拒", 750, 31, 16387882);
        accounts[6] = new Account("阅读者", "单篇稿费5500\n\n我们邀请你成为生活的观察者\n\n审核时间一个月", 1500, 31, 27916880);
        accounts[7] = new Account("时代文摘", "7000/篇\n\n优秀的作者\n\n赶紧用稿件砸向我们吧", 2000, 31, 58312036);
        accounts[8] = new Account("终点", "文章买断  稿费由质量决定\n\n多以玄幻武侠风格为主\n\n作品数量达到25以上开启", 5000, 3, 57249159);
        accounts[9] = new Account("添香网", "网站女性读者偏多\n\n轻松有趣的内容更能吸引我们", 6000, 3, 68013893);
        accounts[10] = new Account("阅读网", "只要你质量够硬 我们的稿费就够厚\n\n好的作品甚至能改编为影视作品", 7000, 3, 78535939);
        accounts[11] = new Account("畅享原创", "要求首发原创\n\n必须是真实故事", 9000, 3, 90176256);

        // Row arrays are sized from allAccounts, so allAccounts must not be longer than accounts
        // or accounts[i] below goes out of range.
        accountButtons = new Button[allAccounts.Length];
        fansOfAccounts = new Text[allAccounts.Length];
        nameOfAccounts = new Text[allAccounts.Length];
        for (int i = 0; i < allAccounts.Length; i++)
        {
            accountButtons[i] = allAccounts[i].Find("state").GetComponent<Button>(); ;
            fansOfAccounts[i] = allAccounts[i].Find("fans").GetComponent<Text>();
            nameOfAccounts[i] = allAccounts[i].Find("name").GetComponent<Text>();
            nameOfAccounts[i].text = accounts[i].name;
            // Copy the loop variable: a for loop shares one i across iterations, so lambdas
            // capturing i directly would all see its final value.
            int index = i;
            allAccounts[i].Find("bg").GetComponent<Button>().onClick.AddListener(() =>
            {
                ClickShowAccountInfo(index);
            });
            accountButtons[i].onClick.AddListener(() =>
            {
                ClickContribute(index);
            });
        }
    }

    private void Start()
    {
        // accounts[0] is created in Awake, which Unity runs before Start, so the reference is
        // valid here.
        myAccount = accounts[0];
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickShowMyAccountPanel()
    {
        accountPanel.SetActive(true);
        // While the own account is locked, only the empty placeholder panel is shown.
        if (operateManager.CheckUnlockMyAccout())
        {
            EmptyPanel.SetActive(false);

            subscribes.text = "订阅数：" + myAccount.fans.ToString("N0");
            int totArticle = myAccount.totalArticles;
            int avg = 0;
            // Guards against dividing by zero before anything is published. Integer division
            // truncates, so 250,000 total views over 3 articles shows 83,333.
            if (totArticle != 0)
            {
                avg = (int)(myAccount.totalViews / totArticle);
            }
            totalArticle.text = "已发作品数：" + totArticle.ToString("N0");
            avgViews.text = "平均阅读量：" + avg.ToString("N0");
            maxViews.text = "最高阅读量：" + myAccount.maxViews.ToString("N0");
        }
        else
        {
            EmptyPanel.SetActive(true);
        }
    }

    public void ClickShowAccountInfo(int index)
    {
        string tips = accounts[index].GetDescription();
        operateManager.ShowTips(tips);
    }

    /// <summary>
    /// Recomputes every row from current state, so call it whenever the pending article, blacklist
    /// flags or total article count may have changed. It reads articleManager.tempArticle, which
    /// must be non-null.
    /// </summary>
    public void RefreshContribute()
    {
        int totalArticles = operateManager.gameData.totalArticles;
        Article tempArticle = articleManager.tempArticle;
        for (int i = 0; i < fansOfAccounts.Length; i++)
        {
            fansOfAccounts[i].text = accounts[i].fans.ToString("N0");
        }

        for (int i = 0; i < accountButtons.Length; i++)
        {
            // Label precedence is blacklisted first, then already submitted, then the unlock gate
            // for the slot's tier, and otherwise open.
            if (accounts[i].blackList)
            {
                accountButtons[i].interactable = false;
                accountButtons[i].transform.Find("Text").GetComponent<Text>().text = "被拉黑";
            }
            else if (tempArticle.Accounts[i] >= 0 || tempArticle.Accounts[i] == -100)
            {
                // Per Article.Accounts, 0 or more means under review or published and -100 means
                // resolved, so either way the piece cannot go to this outlet again. Any other
                // value falls through to the open states.
                accountButtons[i].interactable = false;
                accountButtons[i].transform.Find("Text").GetComponent<Text>().text = "已投";
            }
            else
            {
                accountButtons[i].interactable = true;
                // Slot 0 opens through operateManager.CheckUnlockMyAccout. Slots 8 and up need 25
                // in gameData.totalArticles, slots 4 to 7 need 15, and slots 1 to 3 have no gate.
                if (i == 0)
                {
                    if (operateManager.CheckUnlockMyAccout())
                    {
                        accountButtons[i].transform.Find("Text").GetComponent<Text>().text = "发布";
                    }
                    else
                    {
                        accountButtons[i].transform.Find("Text").GetComponent<Text>().text = "未解锁";
                        accountButtons[i].interactable = false;
                    }
                }
                else if (i >= 8)
                {
                    if (totalArticles >= 25)
                    {
                        accountButtons[i].interactable = true;
                        accountButtons[i].transform.Find("Text").GetComponent<Text>().text = "投稿";
                    }
                    else
                    {
                        accountButtons[i].transform.Find("Text").GetComponent<Text>().text = "未解锁";
                        accountButtons[i].interactable = false;
                    }
                }
                else if (i >= 4)
                {
                    if (totalArticles >= 15)
                    {
                        accountButtons[i].interactable = true;
                        accountButtons[i].transform.Find("Text").GetComponent<Text>().text = "投稿";
                    }
                    else
                    {
                        accountButtons[i].transform.Find("Text").GetComponent<Text>().text = "未解锁";
                        accountButtons[i].interactable = false;
                    }
                }
                else
                {
                    accountButtons[i].transform.Find("Text").GetComponent<Text>().text = "投稿";
                }

            }
        }
    }

    public void ClickContribute(int index)
    {
        Article tempArticle = articleManager.tempArticle;
        EmailManager emailManager = articleManager.emailManager;

        // The button is disabled and relabeled immediately, before any outcome, so a second click
        // cannot resubmit.
        accountButtons[index].interactable = false;
        accountButtons[index].transform.Find("Text").GetComponent<Text>().text = "已投";

        if (index == 0)
        {
            // Expected views are fans × quality / 1,000,000. For example, quality 500,000 with
            // 200,000 fans gives 100,000 views; ad income is half, 50,000, capped at 500,000 and
            // paid only above 100. With 0 fans, views and income are both 0.
            double temp = tempArticle.quality / 1000000f;
            int tempAttracFans = (int)(accounts[index].fans * temp); // calculate the number of new fans 
            // SubmitArticle also sets views to this figure, which the totals below read. It marks
            // the article published, so any outlet whose review finishes later treats it as a
            // multiple submission.
            tempArticle.SubmitArticle(accounts[index].name, tempAttracFans);
            int adMoney = tempAttracFans / 2;
            if (adMoney > 500000)
            {
                adMoney = 500000;
            }
            if (adMoney > 100)
            {
                operateManager.ChangeMoney(adMoney);
                string titleTemp = tempArticle.title + " 广告费已到账";
                string dateTemp = operateManager.GetDate();
                string contentTemp = "\n\n  文章 " + tempArticle.title + "赚取的\n\n  " + adMoney + "元的广告费已转至您的账户";
                emailManager.CreateEmail("广告商", titleTemp, dateTemp, contentTemp, true, true);
            }
            accounts[index].totalArticles++;
            accounts[index].totalViews += tempArticle.views;
            if (tempArticle.views > accounts[index].maxViews)
            {
                accounts[index].maxViews = tempArticle.views;
            }
         
        }
        else
        {
            // int Random.Range excludes the maximum, so the wait is 2 to auditTime days: 2 or 3
            // for a 3-day outlet, 2 to 31 for a 31-day one. Storing it in Accounts[index] starts
            // the countdown that Article.AuditArticle decrements.
            int days = UnityEngine.Random.Range(2, accounts[index].GetAuditTime() + 1);
            string title = "自动回复：【投稿】" + tempArticle.title + "+" + operateManager.gameData.penName;
            string date = operateManager.GetDate();
            string content = "";
            tempArticle.Accounts[index] = days;
            // Only outlet 1 sends an acknowledgment email on receipt.
            if (index == 1)
            {
                content = "\n\n  您的来稿我们已经收到\n\n  我们会在3天内回复您\n\n  请耐心等待：）\n\n                 " + accounts[index].name + "编辑";
                emailManager.CreateEmail(accounts[index].name, title, date, content, true, true);
            }
        }

       
    }

    /// <summary>
    /// Index 0 is skipped, so the player's own account gains no daily fans here.
    /// </summary>
    public void AddFansToAccounts()
    {
        for (int i = 1; i < accounts.Length; i++) //update number of fans at the beginning of each day
        {
            accounts[i].NextDay();
        }
    }
}
