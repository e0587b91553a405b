/*
 * Holds one piece of writing and its status with each outlet, and resolves outlet reviews. The
 * Accounts array, parallel to the outlet list, carries a countdown set by
 * AccountManager.ClickContribute. AuditArticle decrements each running countdown, and when one
 * reaches zero it sends a reply through the scene's Email Manager. The reply is a blacklisting for
 * plagiarism, rewriting or an already published piece; a fee plus fans and view bonuses for work
 * meeting the outlet's minimum quality; or a rejection. SubmitArticle records a publication and
 * redraws the UI row that SetRect supplied.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class Article
{
    public string title;
    public string style;
    public string content;
    public bool pagiarize;
    public bool makeUp;
    /// <summary>
    /// Compared against Account.GetRequire, and divided by 1,000,000 to scale an outlet's fans into
    /// views.
    /// </summary>
    public int quality;
    public bool stateOfPublish;
    public string platform;
    public int views;
    public int[] Accounts; // relation between articles and platform  -100 means removed,  0 means publish, >0 means days need to wait 
    Transform transArticle;
    /// <summary>
    /// Player fans gained from an accepted outlet submission, set in AuditArticle.
    /// </summary>
    public int attracFans = -1;

    public Article(string title, string style, string content, bool pagiarize, bool makeUp, int quality, bool stateOfPublish, string platform, int views, int[] Accounts, int attracFans)
    {
        this.title = title;
        this.style = style;
        this.content = content;
        this.pagiarize = pagiarize;
        this.makeUp = makeUp;
        this.quality = quality;
        this.stateOfPublish = stateOfPublish;
        this.platform = platform;
        this.views = views;
        this.Accounts = Accounts;
        this.attracFans = attracFans;
    }

    /// <summary>
    /// Each call counts every running review down by one. Slot 0 is skipped because the player's
    /// own account publishes immediately.
    /// </summary>
    public void AuditArticle()
    {
        for (int i = 1; i < Accounts.Length; i++)
        {
            if (Accounts[i] >= 0)
            {
                Accounts[i]--;

                // Each outlet resolves once: every path below ends with Accounts[i] = -100, which
                // the >= 0 test above then ignores.
                if (Accounts[i] == 0)
                {
                    EmailManager emailManager = GameObject.Find("Email Manager").GetComponent<EmailManager>();
                    // An account that blacklisted the player silently drops the piece.
                    if (emailManager.accounts[i].blackList)
                    {
                        Accounts[i] = -100;
                        continue;
                    }

                    // stateOfPublish becomes true once any outlet or the player's own account has
                    // published the piece. Slots are checked in index order, so if two reviews end
                    // in the same call, the lower index can accept and the higher one then
                    // blacklists for multiple submission.
                    if (!stateOfPublish)
                    {
                        // Plagiarism is checked before rewriting, and both before quality, so such
                        // a piece is blacklisted whatever its quality.
                        if (pagiarize)
                        {
                            string title = this.title + "+涉嫌抄袭";
                            string date = emailManager.operateManager.GetDate();
                            string content = "\n\n  很遗憾的投稿您  您的作品\n\n  " + this.title + "涉嫌抄袭\n\n  您已被我们公众号拉黑\n\n  稿子永不录用";
                            emailManager.CreateEmail(emailManager.accounts[i].name, title, date, content, true, true);
                            emailManager.accounts[i].blackList = true;
                        }
                        else if (makeUp)
                        {
                            string title = this.title + "+涉嫌洗稿";
                            string date = emailManager.operateManager.GetDate();
                            string content = "\n\n  经仔细审核  我们发现您的作品\n\n  " + this.title + "涉嫌洗稿\n\n  您已被我们公众号拉黑\n\n  稿子永不录用";
                            emailManager.CreateEmail(emailManager.accounts[i].name, title, date, content, true, true);
                            emailManager.accounts[i].blackList = true;
                        }
                        else if (quality >= emailManager.accounts[i].GetRequire())
                        {
                            // Outlet 1 pays 300 above quality 300, 200 above 200, else 100.
                            // Outlets 2 and 3 pay 2000 per whole thousand above quality 1000,
                            // capped at 3000 and 5000: quality 1500 gives 2000, and 2500 gives
                            // 4000, cut to 3000 at outlet 2. At 1000 or below they pay quality
                            // rounded down to hundreds, so 850 gives 800. Outlets 4 to 7 pay fixed
                            // sums, and higher outlets pay twice the quality.
                            int money = 0;
                            switch (i)
                            {
                                case 1:
                                    if (quality > 300)
                                    {
                                        money = 300;
                                    }
                                    else if(quality > 200)
                                    {
                                        money = 200;
                                    }
                                    else
                                    {
                                        money = 100;
                                    }
                                    break;
                                case 2:
                                    if (quality > 1000)
                                    {
                                        int temp = quality / 1000;
                                        money = 1000 * temp * 2;
                                        if (money >= 3000)
                                        {
                                            money = 3000;
                                        }
                                    }
                                    else
                                    {
                                        int temp = quality / 100;
                                            money = 100 * temp;
                                    }
                                    break;
                                case 3:
                                    if (quality > 1000)
                                    {
                                        int temp = quality / 1000;
                                        money = 1000 * temp * 2;
                                        if (money >= 5000)
                                        {
                                            money = 5000;
                                        }
                                    }
                                    else
                                    {
                                        int temp = quality / 100;
                                            money = 100 * temp;
                                    }
                                    break;
                                case 4:
                                    money = 3000;
                                    break;
                                case 5:
                                    money = 3500;
                                    break;
                                case 6:
                                    money = 5500;
                                    break;
                                case 7:
                                    money = 7000;
                                    break;
                                default:
                                    money = quality * 2;
                                    break;
                            }

                            

                            // Overall cap: quality 60,000 under the default rule gives 120,000,
                            // cut to 100,000.
                            if (money > 100000)
                            {
                                money = 100000;
                            }

                            emailManager.operateManager.ChangeMoney(money);
                            string title = this.title + "+成功发布";
                            string date = emailManager.operateManager.GetDate();
                            string content = "\n\n  您的作品\n\n  " + this.title + "\n\n  审核通过并成功发布\n\n  稿费" + money + "已转账至您的账户\n\n                  " + emailManager.accounts[i].name + "编辑";
                            emailManager.CreateEmail(emailManager.accounts[i].name, title, date, content, true, true);
                            // Views are outlet fans × quality / 1,000,000, and the player gains 1%
                            // to 9% of that as fans. For example, 5,283,753 fans at quality 2000
                            // give 10,567 views, and a draw near 0.05 adds about 528 fans.
                            double qualityRate = quality / 1000000f;
                            int tempAttracFans = (int)(emailManager.accounts[i].fans * qualityRate); // calculate the number of new fans 
                            attracFans = (int)(tempAttracFans * UnityEngine.Random.Range(0.01f, 0.09f));
                            emailManager.operateManager.ChangeFans(attracFans);
                            // Must precede the milestone checks, because it sets views to
                            // tempAttracFans, which the 300,000 and 1,000,000 tests read.
                            SubmitArticle(emailManager.accounts[i].name, tempAttracFans);

                            // These flags are set once and stay set; the first 300,000 also
                            // triggers emailManager.First30W.
                            if (tempAttracFans >= 100000 && !emailManager.operateManager.gameData.unlock10W)
                            {
                                emailManager.operateManager.gameData.unlock10W = true;
                            }
                            if (views >= 300000 && !emailManager.operateManager.gameData.unlock30W)
                            {
                                emailManager.operateManager.gameData.unlock30W = true;
                                emailManager.First30W();
                            }
                            // Only the highest bonus tier applies: 10,000 for a million views,
                            // 3000 for 300,000, and 1000 for 100,000 (tempAttracFans equals views
                            // here).
                            if (views >= 1000000)
                            {
                                string t = this.title + " 阅读量突破100万+";
                                string c = "\n\n  不敢相信！  您的作品\n\n  阅读量突破100万+\n\n  成为了百万大神 获得\n\n  " + 10000 + "元额外奖励";
                                emailManager.operateManager.ChangeMoney(10000);
                                emailManager.CreateEmail(emailManager.accounts[i].name, t, date, c, true, true);
                            }
                            else if (views >= 300000)
                            {
                                string t = this.title + " 阅读量突破30万+";
                                string c = "\n\n  太厉害啦  您的作品\n\n  阅读量突破30万+\n\n  我们给您发放了\n\n  " + 3000 + "元额外奖励";
                                emailManager.operateManager.ChangeMoney(3000);
                                emailManager.CreateEmail(emailManager.accounts[i].name, t, date, c, true, true);
                            }
                            else if (tempAttracFans >= 100000)
                            {
                                string t = this.title + " 阅读量突破10万+";
                                string c = "\n\n  恭喜  您的作品\n\n  阅读量突破10万+\n\n  我们给您发放了\n\n  " + 1000 + "元额外奖励";
                                emailManager.operateManager.ChangeMoney(1000);
                                emailManager.CreateEmail(emailManager.accounts[i].name, t, date, c, true, true);
                            }
                        }
                        else
                        {
                            string title = "回复：" + this.title + "+审核未通过";
                            string date = emailManager.operateManager.GetDate();
                            string content = "\n\n  您好  谢谢您的来稿\n\n  但是此次并没有通过\n\n  创作不易，请继续坚持：）\n\n                  " + emailManager.accounts[i].name + "编辑";
                            emailManager.CreateEmail(emailManager.accounts[i].name, title, date, content, true, true);
                        }
                    }
                    else
                    {
                        string title = this.title + "一稿多投";
                        string date = emailManager.operateManager.GetDate();
                        string content = "\n\n  经审核  我们发现您的作品\n\n  " + this.title + " 一稿多投\n\n  您已被我们公众号拉黑\n\n  稿子永不录用\n\n                  " + emailManager.accounts[i].name;
                        emailManager.CreateEmail(emailManager.accounts[i].name, title, date, content, true, true);
                        emailManager.accounts[i].blackList = true;
                    }
                    // Closes this outlet's review; RefreshContribute shows -100 as already
                    // submitted.
                    Accounts[i] = -100;
                }
            }
        }
        
    }

    public void SetRect(Transform rectArticle)
    {
        transArticle = rectArticle;
    }

    public Transform GetRect()
    {
        return transArticle;
    }

    /// <summary>
    /// Needs SetRect first, and the row must have name, state and views children. Views of 100,000
    /// and up show as a tier label, so 450,000 shows as 30万+.
    /// </summary>
    public void UpdateTranfrom()
    {
        transArticle.Find("name").GetComponent<Text>().text = title;
        transArticle.Find("state").GetComponent<Text>().text = stateOfPublish?"已发表":"未发表";
        if (views >= 1000000)
        {
            transArticle.Find("views").GetComponent<Text>().text = "100万+";
        }
        else if (views >= 300000)
        {
            transArticle.Find("views").GetComponent<Text>().text = "30万+";
        }
        else if (views >= 100000)
        {
            transArticle.Find("views").GetComponent<Text>().text = "10万+";
        }
        else
        {
            transArticle.Find("views").GetComponent<Text>().text = views.ToString();
        }
    }

    /// <summary>
    /// Called both for the player's own account, where viewsTemp is the expected views, and for
    /// accepted outlet submissions.
    /// </summary>
    public void SubmitArticle(string platformName, int viewsTemp)
    {
        stateOfPublish = true;
        views = viewsTemp;
        platform = platformName;
        UpdateTranfrom();
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

}
