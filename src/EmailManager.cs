/*
 * Manages the in-game mailbox. The list is shared with the save data, each message gets a
 * clickable row, and the unread count in the save data is kept equal to the number of unread
 * messages. Opening a message marks it read and stores it as the current selection, which
 * ClickDeleteEmail then removes. Scripted letters and the new-year gift are sent through
 * CreateEmail, always as unread and placed at the top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

public class EmailManager : MonoBehaviour
{
    public OperateManager operateManager;
    /// <summary>
    /// Same object as gameData.listEmail, so changes here are saved.
    /// </summary>
    List<Email> listEmail;
    public GameObject prefabEmail;
    public Transform emial_Rect;
    public GameObject emailInfo;
    public Text unreadText;
    public GameObject EmailPanel;
    public Account[] accounts;
    public ArticleManager articleManager;
    Email tempEmail;
    GameObject tempRectEmail;
    private void Awake()
    {
        listEmail = operateManager.gameData.listEmail;
    }
    void Start()
    {
        // Takes the accounts array reference in Start, after Awake has bound the list.
        accounts = operateManager.gameData.accounts;
    }

    void Update()
    {
        
    }

    public void CreateEmail(string addresser,string title,string time,string content,bool unread,bool reverse)
    {
        Email email = new Email(addresser, title, time, content, unread);
        if (reverse)
        {
            listEmail.Insert(0, email);
        }
        else
        {
            listEmail.Add(email);
        }
        GameObject newEmail = Instantiate(prefabEmail,emial_Rect);
        // Five rows fit; from the sixth on, the content area grows downward by 122 units per
        // message.
        if (listEmail.Count >= 6)
        {
            RectTransform rect = emial_Rect.GetComponent<RectTransform>();
            rect.offsetMin = new Vector2(rect.offsetMin.x, rect.offsetMin.y - 122);
        }
        if (reverse)
        {
            newEmail.transform.SetSiblingIndex(0);
        }
        newEmail.transform.Find("title").GetComponent<Text>().text= email.title;
        newEmail.transform.Find("addresser").GetComponent<Text>().text = email.addresser;
        newEmail.transform.Find("time").GetComponent<Text>().text = email.time;
        // Passes this message and its row, so opening it can unbold the right row.
        newEmail.transform.Find("bg").GetComponent<Button>().onClick.AddListener(()=>
        {
            ShowEmailInfo(email, newEmail);
        });
        email.SetRect(newEmail.transform);
        // Each unread message created adds one to the counter, so creating and deleting must stay
        // paired with RefreshUnread.
        if (email.unread)
        {
            newEmail.transform.Find("title").GetComponent<Text>().fontStyle=FontStyle.Bold;
            newEmail.transform.Find("addresser").GetComponent<Text>().fontStyle=FontStyle.Bold;
            newEmail.transform.Find("time").GetComponent<Text>().fontStyle = FontStyle.Bold;
            RefreshUnread(true);
        }
    }

    public void ShowEmailInfo(Email email,GameObject rectEmail)
    {
        emailInfo.transform.Find("Frame/Title").GetComponent<Text>().text = email.title ?? "";
        emailInfo.transform.Find("Frame/Addresser").GetComponent<Text>().text = "发件人：" + email.addresser;
        emailInfo.transform.Find("Frame/Time").GetComponent<Text>().text = "时间：" + email.time;
        emailInfo.transform.Find("Frame/Content").GetComponent<Text>().text = "内容：" + email.content;
        // Only the first opening decrements the counter, so reopening a message cannot push it
        // below the true count.
        if (email.unread)
        {
            email.unread = false;
            rectEmail.transform.Find("title").GetComponent<Text>().fontStyle = FontStyle.Normal;
            rectEmail.transform.Find("addresser").GetComponent<Text>().fontStyle = FontStyle.Normal;
            rectEmail.transform.Find("time").GetComponent<Text>().fontStyle = FontStyle.Normal;
            RefreshUnread(false);
            email.unread = false;
        }
        tempEmail = email;
        tempRectEmail = rectEmail;
        emailInfo.SetActive(true);
    }

    /// <summary>
    /// Adjusts the stored count by one and relabels the mailbox button. Zero shows the bare label,
    /// 1 to 99 show the number, and above 99 the label is capped, so 150 shows as 99⁺.
    /// </summary>
    public void RefreshUnread(bool add)
    {
        if (add)
        {
            operateManager.gameData.unread++;
        }
        else
        {
            operateManager.gameData.unread--;
        }
        int num = operateManager.gameData.unread;
        if (num==0)
        {
            unreadText.text = "邮箱";

        }else if (num>99)
        {
            unreadText.text = "邮箱(" + 99 + "⁺)";
        }
        else
        {
            unreadText.text = "邮箱（" + num + "）";
        }
    }

    /// <summary>
    /// The counter is not changed here, because a message reaches the selection only through
    /// ShowEmailInfo, which has already marked it read.
    /// </summary>
    public void ClickDeleteEmail()
    {
        Destroy(tempRectEmail);
        listEmail.Remove(tempEmail);
        // A count of 5 or more after removal means there were at least 6, matching the growth rule
        // in CreateEmail.
        if (listEmail.Count >= 5)
        {
            RectTransform rect = emial_Rect.GetComponent<RectTransform>();
            rect.offsetMin = new Vector2(rect.offsetMin.x, rect.offsetMin.y + 122);
        }
        emailInfo.SetActive(false);
    }
    public void ClickDeleteAllEmail()
    {
        // Backwards loop keeps indices valid while removing, and each unread message lowers the
        // counter before it goes.
        for (int i = listEmail.Count-1; i >=0; i--)
        {
            if (listEmail[i].unread)
            {
                RefreshUnread(false);
            }
            Destroy(listEmail[i].GetRect().gameObject);
            listEmail.Remove(listEmail[i]);
            if (listEmail.Count >= 5)
            {
                RectTransform rect = emial_Rect.GetComponent<RectTransform>();
                rect.offsetMin = new Vector2(rect.offsetMin.x, rect.offsetMin.y + 122);
            }
        }
    }

    public void CreateWelcomEmail()
    {
        // Clearing the flag limits the welcome letter to once per save.
        if (operateManager.gameData.FirstTime)
        {
            CreateEmail("哥哥", "欢迎来到创作的世界", operateManager.GetDate(), "\n\n  知道你要靠自己\n\n  但我还是打了笔钱到你账户\n\n  尽情享受创作的快乐吧\n\n                 支持你的哥哥", true, true);
            operateManager.gameData.FirstTime = false;
        }
        
    }

    /// <summary>
    /// Indices 1 to 4 each send one scripted letter; any other index sends nothing.
    /// </summary>
    public void AutoEmail(int index)
    {
        if (index==1)
        {
            CreateEmail("哥哥", "很高兴你坚持了2个月", operateManager.GetDate(), "\n\n  没想到你真的靠自己坚持了下来\n\n  看来你真不需要我提供资金了\n\n  亿万家产我只能自己享受\n\n  只是为什么我有种空虚感", true, true);
        }
        if (index==2)
        {
            CreateEmail("朋友", "邀请函", operateManager.GetDate(), "\n\n  Hi  好久不见\n\n  听说你去追求梦想了\n\n  要不要一起去酒吧聚一聚呀\n\n                好久不见的朋友", true, true);
        }
        if (index==3)
        {
            CreateEmail("哥哥", "你能写出10万+文章吗", operateManager.GetDate(), "\n\n  你能坚持3个月\n\n  这很好\n\n  但能写出10万+阅读量的文章\n\n  才能证明你的能力", true, true);
        }
        if (index==4)
        {
            CreateEmail("哥哥", "你买得起房吗？", operateManager.GetDate(), "\n\n  老弟  别挣扎了\n\n  你写了那么多文章\n\n  但是买得起任何一套房吗？\n\n                 你的哥哥", true, true);
        }
    }

    public void First30W()
    {
        CreateEmail("哥哥", "你做到了！", operateManager.GetDate(), "\n\n  你竟然没有靠家里的宣传\n\n  就写出了30万+阅读量的文章\n\n  这让总是依靠家里帮忙的我情何以堪", true, true);
    }

    public void NewYearGift()
    {
        int year = operateManager.gameData.year;
        // Even and odd years get different text, but both add 6000 money.
        if (year % 2 == 0)
        {
            CreateEmail("哥哥", "新年快乐", operateManager.GetDate(), "\n\n  这是你独立生活的第" + year + "年\n\n  我给你的新年红包应该到账了吧\n\n  不用谢我\n\n  我心理还是很支持你的\n\n                支持你的哥哥", true, true);
        }
        else
        {
            CreateEmail("哥哥", "新年快乐", operateManager.GetDate(), "\n\n  你离开家" + year + "年了\n\n  有空多回家看看吧\n\n  像往常一样 还是给你包了红包\n\n                支持你的哥哥", true, true);
        }
        operateManager.ChangeMoney(6000);
        operateManager.CreateTips("获得新年红包\n\n金钱+6000");
    }
}
