/*
 * Shows the player's name, date, money and inspiration in the info bar and fills a detail panel,
 * reading everything from operateManager.gameData. RefreshPersonInfo updates one part chosen by
 * key, "all" updates every part, and the detail panel is filled each time it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersonInfoManager : MonoBehaviour
{
    public OperateManager operateManager;
    public Text nameText;
    public Text dayText;
    public Text moneyText;
    public GameObject personPanel;
    public Text authorName;
    public Text writingAbility;
    public Text inspiration;
    public Text totalArticles;
    public Text fans;
    public Text money;
    public Text BandInspiration;//头像上面的部分

    void Start()
    {

    }
    void Update()
    {

    }
    /// <summary>
    /// 刷新关键信息
    /// </summary>
    public void RefreshPersonInfo(string item)
    {
        // Keys are name, day, money, inspiration and all; any other key does nothing.
        switch (item)
        {
            case "name":
                nameText.text = operateManager.gameData.penName ?? "";
                break;
            case "day":
                dayText.text = operateManager.GetDate();
                break;
            case "money":
                long enMoney = operateManager.gameData.money;
                // Large sums are shown in whole units of 100,000,000 or 10,000, truncated:
                // 250,000,000 shows as 2亿 and 123,456 as 12万. Negative balances fall to the last
                // branch and show in full.
                if (enMoney >= 100000000)
                {
                    enMoney = enMoney / 100000000;
                    moneyText.text = "存款：" + enMoney.ToString("N0") + "亿";
                }
                else if (enMoney >= 10000)
                {
                    enMoney = enMoney / 10000;
                    moneyText.text = "存款：" + enMoney.ToString("N0") + "万";
                }
                else
                {
                    moneyText.text = "存款：" + operateManager.gameData.money.ToString("N0");
                }
                break;
            case "inspiration":
                int enInspiration = operateManager.gameData.inspiration;
                // Above 90,000 a fixed label is shown. From 10,000 up the plain number is shown
                // without separators, e.g. 45678; below that separators are used.
                if (enInspiration > 90000)
                {
                    BandInspiration.text = "灵感：9万+";
                }
                else if (enInspiration > 9999)
                {
                    BandInspiration.text = "灵感：" + operateManager.gameData.inspiration.ToString();
                }
                else
                {
                    BandInspiration.text = "灵感：" + operateManager.gameData.inspiration.ToString("N0");
                }
                break;
            case "all":
                nameText.text = operateManager.gameData.penName ?? "";
                dayText.text = operateManager.GetDate();
                // Name and date are set directly, then the money and inspiration cases are reused
                // by calling this method again.
                RefreshPersonInfo("money");
                RefreshPersonInfo("inspiration");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 点击打开详细信息panel
    /// </summary>
    public void ClickOpenPersonPanel()
    {
        // Values are written once per open, so the panel does not follow later changes while it
        // stays open.
        personPanel.SetActive(true);
        authorName.text = "姓名：" + operateManager.gameData.penName;
        writingAbility.text = "写作能力：" + operateManager.gameData.writingAbility.ToString("N0");
        inspiration.text = "灵感：" + operateManager.gameData.inspiration.ToString("N0");
        money.text = "存款：" + operateManager.gameData.money.ToString("N0");
        totalArticles.text = "作品数：" + operateManager.gameData.totalArticles.ToString("N0");
        fans.text = "个人粉丝数：" + operateManager.gameData.fans.ToString("N0");
    }
}
