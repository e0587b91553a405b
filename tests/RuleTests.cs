/*
 * Tests the game rules on a new game that the constructor starts for each test. Each test sets
 * GameData fields directly, then clicks NextDay, writes an article or calls the manager. It then
 * checks the top bar texts, the newest mails and account flags.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: calendar, honor, reviews, account locks, caps and formats.
/// </summary>
public class RuleTests : Play
{
    public RuleTests()
    {
        NewGame();
    }

    [Theory]
    [InlineData(1, 30, "1年1月31日")]
    [InlineData(1, 31, "1年2月1日")]
    [InlineData(2, 28, "1年3月1日")]
    [InlineData(4, 30, "1年5月1日")]
    [InlineData(12, 31, "2年1月1日")]
    public void CalendarTurnsAtMonthEnds(int month, int day, string next)
    {
        // Example: month 2 and day 28 roll over to 3月1日, so February has 28 days here. Month 12
        // and day 31 move the year from 1 to 2.
        Data.month = month;
        Data.day = day;
        Click("Canvas/Bar/NextDay");
        Assert.Equal(next, Text("Canvas/TopBar/Day"));
    }

    [Theory]
    [InlineData(20, "初出茅庐")]
    [InlineData(21, "初窥门径")]
    [InlineData(51, "略有小成")]
    [InlineData(101, "出类拔萃")]
    [InlineData(201, "青出于蓝")]
    [InlineData(301, "融会贯通")]
    public void HonorFollowsArticleCount(int articles, string honor)
    {
        // The count is set one below the target so that the single Write brings it to the target.
        // With this, 20 articles still give the first honor and 21 gives the next.
        Data.totalArticles = articles - 1;
        Write("稿", 0);
        Assert.Equal(honor, Text("Canvas/TopBar/Honor"));
    }

    [Theory]
    [InlineData(1, 150, 100)]
    [InlineData(1, 250, 200)]
    [InlineData(1, 301, 300)]
    [InlineData(2, 999, 900)]
    [InlineData(2, 1500, 2000)]
    [InlineData(3, 12000, 5000)]
    [InlineData(4, 600, 3000)]
    [InlineData(8, 6000, 12000)]
    [InlineData(11, 60000, 100000)]
    public void AcceptedArticlePaysTheAccountsFee(int account, int quality, int fee)
    {
        // Both the account and the quality pick the fee. For account 1, quality 150 pays 100 and
        // quality 301 pays 300. For account 2, quality 1500 pays 2000.
        AddArticle(quality).Accounts[account] = 1;
        Click("Canvas/Bar/NextDay");
        Assert.Contains(Mails, m => m.StartsWith("稿+成功发布") && m.Contains("稿费" + fee + "已转账"));
    }

    [Fact]
    public void ReviewsRefuseRejectAndBlacklist()
    {
        // A quality of 50 is rejected, but the account is not blacklisted.
        AddArticle(50).Accounts[1] = 1;
        Click("Canvas/Bar/NextDay");
        Assert.StartsWith("回复：稿+审核未通过", Mails[0]);
        Assert.False(Data.accounts[1].blackList);

        // Plagiarism and makeUp articles each get their account blacklisted.
        AddArticle(5000, plagiarize: true).Accounts[2] = 1;
        Click("Canvas/Bar/NextDay");
        Assert.StartsWith("稿+涉嫌抄袭", Mails[0]);
        AddArticle(5000, makeUp: true).Accounts[3] = 1;
        Click("Canvas/Bar/NextDay");
        Assert.StartsWith("稿+涉嫌洗稿", Mails[0]);
        Assert.True(Data.accounts[2].blackList && Data.accounts[3].blackList);

        // Sending to the blacklisted account 2 adds no mail, and the slot is set to -100.
        int mails = Data.listEmail.Count;
        Article dropped = AddArticle(5000);
        dropped.Accounts[2] = 1;
        Click("Canvas/Bar/NextDay");
        Assert.Equal(mails, Data.listEmail.Count);
        Assert.Equal(-100, dropped.Accounts[2]);

        // The same article goes to account 1 with value 1 and to account 4 with value 2. After the
        // first day its platform is set. On the second day the multiple submission is reported and
        // account 4 is blacklisted.
        Article twice = AddArticle(5000);
        twice.Accounts[1] = 1;
        twice.Accounts[4] = 2;
        Click("Canvas/Bar/NextDay");
        Assert.Equal("有豪书", twice.platform);
        Click("Canvas/Bar/NextDay");
        Assert.StartsWith("稿一稿多投", Mails[0]);
        Assert.True(Data.accounts[4].blackList);
    }

    [Theory]
    [InlineData(90000, "阅读量突破10万+", 1000)]
    [InlineData(300000, "阅读量突破30万+", 3000)]
    [InlineData(900000, "阅读量突破100万+", 10000)]
    public void ManyViewsUnlockAndPayBonus(int quality, string mail, int bonus)
    {
        AddArticle(quality).Accounts[1] = 1;
        Click("Canvas/Bar/NextDay");
        Assert.StartsWith("稿 " + mail, Mails[0]);
        // The bonus is added on top of an otherwise fixed total, so it is paid exactly once.
        Assert.Equal(3000 - 80 + 300 + bonus, Data.money);
        Assert.True(Data.unlock10W);
        // unlock30W and the extra mail appear only from quality 300000 upward.
        Assert.Equal(quality >= 300000, Data.unlock30W);
        Assert.Equal(quality >= 300000, Mails.Any(m => m.StartsWith("你做到了！")));
    }

    [Fact]
    public void AccountsUnlockWithArticleCountsAndOwnAccount()
    {
        Data.totalArticles = 14;
        // At 14 articles account 3 is open and account 4 is locked. At 15, account 4 opens.
        Open(AddArticle(10));
        Assert.Equal("未解锁", Text("Canvas/ContributePanel/Account0/state/Text"));
        Assert.Equal("投稿", Text("Canvas/ContributePanel/Account3/state/Text"));
        Assert.Equal("未解锁", Text("Canvas/ContributePanel/Account4/state/Text"));
        Data.totalArticles = 15;
        Data.unlock10W = true;
        Data.accounts[5].blackList = true;
        // The panel is opened again so that its texts show the changed data.
        Open(Data.listArticle[0]);
        Assert.Equal("发布", Text("Canvas/ContributePanel/Account0/state/Text"));
        Assert.Equal("投稿", Text("Canvas/ContributePanel/Account4/state/Text"));
        Assert.Equal("被拉黑", Text("Canvas/ContributePanel/Account5/state/Text"));
        Assert.Equal("未解锁", Text("Canvas/ContributePanel/Account8/state/Text"));
        // Account 8 stays locked at 15 articles and opens at 25.
        Data.totalArticles = 25;
        Open(Data.listArticle[0]);
        Assert.Equal("投稿", Text("Canvas/ContributePanel/Account8/state/Text"));
    }

    [Theory]
    [InlineData(9999, "存款：9,999")]
    [InlineData(15999, "存款：1万")]
    [InlineData(250000000, "存款：2亿")]
    [InlineData(99999999999999, "存款：99,999亿")]
    public void MoneyIsShownInWanAndYiAndCapped(long money, string shown)
    {
        // ChangeMoney takes a change amount, so the current money is subtracted first. Example:
        // 15999 shows as 1万, rounded down. The largest value shows as 99,999亿. BrotherHelp shows
        // only above 100000000.
        Om.ChangeMoney(money - Data.money);
        Assert.Equal(shown, Text("Canvas/TopBar/Money"));
        Assert.Equal(money > 100000000, Shown("Canvas/BrotherHelp"));
    }

    [Theory]
    [InlineData(9999, "灵感：9,999")]
    [InlineData(10000, "灵感：10000")]
    [InlineData(200000, "灵感：9万+")]
    public void InspirationIsShownAndCapped(int inspiration, string shown)
    {
        // This also takes a change amount. 9999 gets a separator but 10000 does not. 200000 is
        // stored as 99999 and shown as 9万+.
        Om.ChangInspiration(inspiration - Data.inspiration);
        Assert.Equal(shown, Text("Canvas/TopBar/Inspiration"));
        Assert.Equal(System.Math.Min(inspiration, 99999), Data.inspiration);
    }
}
