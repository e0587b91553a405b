/*
 * Handles the daily activities panel. Reading or sleeping gives a random inspiration or
 * writing-ability gain, shows a tip and advances the day. Promotion spends money for followers on
 * the first account without advancing the day. A separate popup shows messages from the brother
 * character, and early money help is granted only in the first five months of year 1 when savings
 * are under 1000.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindInspirationManager : MonoBehaviour
{
    public OperateManager operateManager;
    public GameObject findInspirationPanel;
    public Button promotion;
    public GameObject BrotherHelp;
    public Text textBrotherHelp;
    void Start()
    {
    }

    void Update()
    {
        
    }

    public void ClickReadingBook()
    {
        // The int overload gives 50 to 99, so only rolls of 90 to 99 show the first message.
        int gain = Random.Range(50, 100);
        if (gain>=90)
        {
            operateManager.ShowTips("不知不觉 一天时间过去了\n\n你越来越沉迷于阅读\n\n灵感+" + gain);
        }
        else
        {
            operateManager.ShowTips("你阅读了一整天  有了新的感悟\n\n灵感+" + gain);
        }
        operateManager.ChangInspiration(gain);
        findInspirationPanel.SetActive(false);
        operateManager.NextDay();
    }

    public void ClickWatchNews()
    {
        // Help is possible only before month 6 of year 1; after that the refusal text always
        // shows.
        if (operateManager.gameData.year==1&&operateManager.gameData.month<6)
        {
            if (operateManager.gameData.money >= 1000)
            {
                textBrotherHelp.text = "你的存款里还有钱\n\n不要太贪心了\n\n你不是说要靠自己的吗";
                BrotherHelp.SetActive(true);

            }
            else
            {
                // Grants 100 to 499.
                int gain = Random.Range(100, 500);
                textBrotherHelp.text = "我就知道你撑不了多久\n\n这点钱你拿去吧\n\n(金钱+" + gain + ")";
                BrotherHelp.SetActive(true);
                operateManager.ChangeMoney(gain);
            }
        }
        else
        {
            textBrotherHelp.text = "别硬撑了\n\n老老实实跟我回家吧\n\n我不会帮助你了";
            BrotherHelp.SetActive(true);
        }
     }

    public void AchiveMillion()
    {
        textBrotherHelp.text = "我承认 你做到了\n你靠自己成为了亿万富翁 我不如你\n你实习了自己的价值 祝贺你！";
        BrotherHelp.SetActive(true);
    }
    public void ClickClimb()
    {
        // Gives 100 to 299 followers to accounts[0] for a fixed cost of 500. Nothing here checks
        // the balance, so RefreshPromotion's button state is what keeps the player from going
        // below 500.
        int gain = Random.Range(100, 300);
        
        operateManager.ChangeMoney(-500);
        operateManager.gameData.accounts[0].fans+=gain;
        operateManager.ShowTips("你花费了500元\n\n去推广自己的公众号\n\n公众号粉丝+" + gain);
        findInspirationPanel.SetActive(false);
    }

    public void RefreshPromotion()
    {
        // Enables promotion only when the account is unlocked and at least 500 money is available.
        if (operateManager.CheckUnlockMyAccout()&&operateManager.gameData.money>=500)
        {
            promotion.interactable = true;
        }
        else
        {
            promotion.interactable = false;
        }
    }
    public void ClickSleep()
    {
        // Gives 1 to 14; rolls of 8 or more show the first message.
        int gain = Random.Range(1, 15);
        operateManager.gameData.writingAbility += gain;
        if (gain >= 8)
        {
            operateManager.ShowTips("仿佛如有神助\n\n你的学习能力渐入佳境......\n\n写作能力+" + gain);

        }
        else
        {
            operateManager.ShowTips("你决定要努力学习\n\nZzzzzzz......\n\n写作能力+" + gain);
        }
        findInspirationPanel.SetActive(false);
        operateManager.NextDay();
    }
}
