/*
 * Keeps the player's article list and the article-creation form in step with the UI. The list
 * object is shared with the save data, and each article gets its own row in a scrolling panel. The
 * form gathers a title, up to three weighted themes, a style, allocated inspiration and two
 * toggles, then turns them into a quality score for the new article. A trend line updates every
 * two seconds from a random theme's influence, and themes are refreshed when the day-change flag
 * is set. Opening an article stores it as the current selection, so a delete always acts on the
 * last article shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArticleManager : MonoBehaviour
{
    public OperateManager operateManager;
    public GameObject prefabArticle;
    public Transform Product_Rect;
    public Transform CreatePanel;
    public InputField inputTitle;
    public GameObject ArticlePanel;
    /// <summary>
    /// Same object as gameData.listArticle, so adding or removing here changes the saved data
    /// directly.
    /// </summary>
    List<Article> listArticle;
    public GameObject EmptyPanel;
    /// <summary>
    /// Current selection set by ShowInfo and used by ClickDeleteArticle.
    /// </summary>
    public Article tempArticle;
    GameObject tempRectArticle;
    public Dropdown styleDropDown;
    public string chooseStyle;
    public Theme chooseTheme1;
    public Theme chooseTheme2;
    public Theme chooseTheme3;
    public Transform chooseGids;
    public Theme[] themeGids;
    public GameObject prefabTheme;
    public Transform themeGidsParent;
    public Slider inspirationSlider;
    public Text allocation;
    /// <summary>
    /// Inspiration assigned to the next article; only AllocateInspiration sets it.
    /// </summary>
    int allocateNum;
    public Toggle PlagiarizeToggle;
    public Toggle MakeUpToggle;
    public Button[] accountButtons;
    public EmailManager emailManager;
    public AccountManager accountManager;
    public RandomNameManager randomNameManager;
    public Text contentTips;
    void Awake()
    {
        // Runs in Awake so the list is bound before Start calls CheckEmpty;
        // operateManager.gameData must already exist by then.
        listArticle = operateManager.gameData.listArticle;
    }
    private void Start()
    {
        CheckEmpty();
        InitThemeGids();
        // Calls by method name every 2 seconds, so renaming showPopular silently stops the trend
        // text.
        InvokeRepeating("showPopular", 0, 2.0f);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Adds the article to the list and builds its row. With reverse set, the article goes first in
    /// both the list and the sibling order, so list order matches on-screen order.
    /// </summary>
    public void CreateArticle(string title, bool reverse, string style,string content,bool pagiarize,bool makeUp,int quality,bool stateOfPublish, string platform,int views,int[] Accounts,int attracFans)
    {
        Article article = new Article(title, style,content, pagiarize, makeUp, quality, stateOfPublish, platform, views, Accounts,attracFans);
        if (reverse)
        {
            listArticle.Insert(0, article);
        }
        else
        {
            listArticle.Add(article);
        }
        GameObject newArticle = Instantiate(prefabArticle,Product_Rect);
        // The first four rows fit; from the fifth on, the content area grows downward by 122 units
        // per article so the scroll view can reach it.
        if (listArticle.Count > 4)
        {
            RectTransform rect = Product_Rect.GetComponent<RectTransform>();
            rect.offsetMin = new Vector2(rect.offsetMin.x, rect.offsetMin.y - 122);
        }
        if (reverse)
        {
            newArticle.transform.SetSiblingIndex(0);
        }
        // Captures this call's article, so each row's button opens its own entry.
        newArticle.transform.Find("bg").GetComponent<Button>().onClick.AddListener(() =>
        {
            ShowInfo(article);
        });
        article.SetRect(newArticle.transform);
        article.UpdateTranfrom();
    }

    public void ClickCreateArticle()
    {
        string title = inputTitle.text;
        // Rejects an empty title before any state changes, so a failed attempt spends nothing.
        if (title == "")
        {
            operateManager.ShowTips("标题不能为空");
            return;
        }
        if (chooseTheme1.num+chooseTheme2.num+chooseTheme3.num<1)
        {
            operateManager.ShowTips("内容不能为空");
            return;
        }
        string content = "";
        // Builds the content text from the active chosen slots in sibling order, each followed by
        // a space.
        foreach (Theme chooseThem in chooseGids.GetComponentsInChildren<Theme>())
        {
            content += chooseThem.themeName + " ";
        }
        // Sums influence × count over the three slots. For example, one theme at 0.8 chosen twice
        // and one at 0.5 chosen once gives 1.6 + 0.5 = 2.1.
        float influence = chooseTheme1.influence * chooseTheme1.num + chooseTheme2.influence*chooseTheme2.num+ chooseTheme3.influence*chooseTheme3.num;
        // Averages writing ability and allocated inspiration, then scales by the theme weight and
        // truncates. With ability 10, allocation 20 and weight 2.1, this gives 15 × 2.1 = 31.
        int quality=(int)((operateManager.gameData.writingAbility*0.5+allocateNum*0.5)*influence);
        int views = 0;
        if (PlagiarizeToggle.isOn|| MakeUpToggle.isOn)
        {
            // Either toggle adds a flat 100; both together still add only 100.
            quality += 100;
        }
        // One entry per account, matching the twelve-element accounts array in GameData, with
        // every entry starting at -1.
        int[] Accounts = new int[12];
        for (int i = 0; i < Accounts.Length; i++)
        {
            Accounts[i] = -1;
        }
        CreateArticle(title, true, chooseStyle, content, PlagiarizeToggle.isOn, MakeUpToggle.isOn, quality, false,
            "无", views,Accounts,-1);
        CheckEmpty();
        operateManager.ChangInspiration(-allocateNum);
        inputTitle.text = null;
        operateManager.gameData.totalArticles++;
        operateManager.RefreshHonor();
        // Random.Range with ints excludes the maximum, so the gain is 1 to 7.
        int gain = Random.Range(1, 8);
        operateManager.gameData.writingAbility += gain;

        CreatePanel.gameObject.SetActive(false);

        Cheats(title);
    }

    public void ShowInfo(Article article)
    {
        // Reads the row from the article itself so it can be stored for a later delete.
        GameObject RectArticle = article.GetRect().gameObject;
        ArticlePanel.transform.Find("Frame/Name").GetComponent<Text>().text = "标题："+article.title;
        ArticlePanel.transform.Find("Frame/Content").GetComponent<Text>().text = "内容："+article.content;
        ArticlePanel.transform.Find("Frame/Style").GetComponent<Text>().text = "风格："+article.style;
        // The fans line is hidden only for the platform string 我的公众号.
        if (article.platform != "我的公众号")
        {
            ArticlePanel.transform.Find("Frame/Fans").gameObject.SetActive(true);
            ArticlePanel.transform.Find("Frame/Fans").GetComponent<Text>().text = "吸引粉丝数：："+article.attracFans;
        }
        else
        {
            ArticlePanel.transform.Find("Frame/Fans").gameObject.SetActive(false);
        }
        ArticlePanel.transform.Find("Frame/Views").GetComponent<Text>().text = "阅读量："+article.views;
        ArticlePanel.transform.Find("Frame/Platform").GetComponent<Text>().text = "发表平台："+article.platform;
        // The contribute control shows only for unpublished articles.
        if (article.stateOfPublish)
        {
            ArticlePanel.transform.Find("Frame/Contribute").gameObject.SetActive(false);
        }
        else
        {
            ArticlePanel.transform.Find("Frame/Contribute").gameObject.SetActive(true);
        }
        tempArticle = article;
        tempRectArticle = RectArticle;

        accountManager.RefreshContribute();
        ArticlePanel.SetActive(true);
    }

    public void CheckEmpty()
    {
        if (listArticle.Count==0)
        {
            EmptyPanel.SetActive(true);
        }
        else
        {
            EmptyPanel.SetActive(false);
        }
    }

    public void ClickDeleteArticle()
    {
        Destroy(tempRectArticle);
        listArticle.Remove(tempArticle);
        // Mirrors CreateArticle: after removal a count of 4 or more means there were 5 or more, so
        // one 122-unit extension is taken back.
        if (listArticle.Count >= 4)
        {
            RectTransform rect = Product_Rect.GetComponent<RectTransform>();
            rect.offsetMin = new Vector2(rect.offsetMin.x, rect.offsetMin.y + 122);
        }
        ArticlePanel.SetActive(false);
        CheckEmpty();
    }

    /// <summary>
    /// Adds one unit of a theme to the three chosen slots. Slot 1 holds up to 3, slot 2 up to 2 and
    /// slot 3 up to 1, which is why the total check stops at 6. A theme already in a slot raises
    /// that slot's count. A new theme takes the first slot whose name is null. Once a slot is at
    /// its limit, or all three slots hold other themes, the click does nothing.
    /// </summary>
    public void chooseTheme(Theme theme)
    {
        //先判断热点总数是否超出上限
        if (chooseTheme1.num+chooseTheme2.num+chooseTheme3.num==6)
        {
            return;
        }
        //判断栏位类型
        if (chooseTheme1.themeName == theme.themeName)
        {
            if (chooseTheme1.num < 3)
            {
                chooseTheme1.num++;
                chooseTheme1.transform.Find("Text").GetComponent<Text>().text = theme.themeName + " " + chooseTheme1.num;
            }
            else
            {
                return;
            }
        }
        else if(chooseTheme2.themeName == theme.themeName)
        {
            if (chooseTheme2.num < 2)
            {
                chooseTheme2.num++;
                chooseTheme2.transform.Find("Text").GetComponent<Text>().text = theme.themeName + " " + chooseTheme2.num;
            }
            else
            {
                return;
            }
        }
        else if (chooseTheme3.themeName == theme.themeName)
        {
            if (chooseTheme3.num < 1)
            {
                chooseTheme3.num++;
                chooseTheme3.transform.Find("Text").GetComponent<Text>().text = theme.themeName + " " + chooseTheme3.num;
            }
            else
            {
                return;
            }
        }
        else
        {
            if (chooseTheme1.themeName == null)
            {
                SetTheme(chooseTheme1, theme);
            }
            else if (chooseTheme2.themeName ==null)
            {
                SetTheme(chooseTheme2, theme);
            }
            else if (chooseTheme3.themeName == null)
            {
                SetTheme(chooseTheme3, theme);
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Removes one unit from a chosen slot; at zero the slot is cleared and hidden so chooseTheme
    /// can reuse it.
    /// </summary>
    public void ClickChooseTheme(Theme chooseTheme)
    {
        chooseTheme.num--;
        chooseTheme.transform.Find("Text").GetComponent<Text>().text = chooseTheme.themeName + " " + chooseTheme.num;
        if (chooseTheme.num<=0)
        {
            ClearTheme(chooseTheme);
        }
    }
    /// <summary>
    /// Empty-slot detection in chooseTheme depends on the cleared slot ending with a null
    /// themeName.
    /// </summary>
    public void ClearTheme(Theme chooseTheme)
    {
        chooseTheme.transform.Find("Text").GetComponent<Text>().text = null;
        chooseTheme.ClearData();
        chooseTheme.gameObject.SetActive(false);
    }

    /// <summary>
    /// Moving the slot to the end keeps the content text in ClickCreateArticle in the order themes
    /// were picked.
    /// </summary>
    void SetTheme(Theme chooseTheme, Theme theme)
    {
        chooseTheme.num++;
        chooseTheme.transform.Find("Text").GetComponent<Text>().text = theme.themeName + " " + chooseTheme.num;
        chooseTheme.themeName = theme.themeName;
        chooseTheme.influence = theme.influence;
        chooseTheme.transform.SetAsLastSibling();
        chooseTheme.gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets the form fields and all three slots before the panel is reused.
    /// </summary>
    public void OpenCreatePanel()
    {
        inputTitle.text = null;
        ClearTheme(chooseTheme1);
        ClearTheme(chooseTheme2);
        ClearTheme(chooseTheme3);
        inspirationSlider.value = 0;
        allocation.text = "0";
        styleDropDown.value = 0;
        chooseStyle = "正常";
        PlagiarizeToggle.isOn = false;
        MakeUpToggle.isOn = false;
    }
    /// <summary>
    /// Refreshes every theme's influence once per new day, then clears the flag so later ticks skip
    /// it. It then reports on one random theme. For example, 0.75 falls in the second branch and
    /// 0.4 in the third; values between 0.4 and 0.7 land in the last.
    /// </summary>
    void showPopular()
    {
        if (operateManager.isNewDay)
        {
            for (int i = 0; i < themeGids.Length; i++)
            {
                themeGids[i].Updateinfluence();
            }
            operateManager.isNewDay = false;
        }
        // The int overload excludes the maximum, so every index of themeGids can be picked.
        int ranNum = Random.Range(0, themeGids.Length);
        float influence = themeGids[ranNum].influence;
        if (influence >= 0.8)
        {
            contentTips.text = "趋势：" + themeGids[ranNum].themeName+"元素最近非常火热";
        }
        else if (influence >= 0.7)
        {
            contentTips.text = "趋势：" + themeGids[ranNum].themeName + "元素最近很受欢迎";
        }
        else if (influence <= 0.4)
        {
            contentTips.text = "趋势：" + themeGids[ranNum].themeName + "元素最近非常冷门";
        }
        else
        {
            contentTips.text = "趋势：" + themeGids[ranNum].themeName + "元素最近很一般";
        }
    }

    /// <summary>
    /// Maps dropdown indices 0 to 2; any other value leaves chooseStyle unchanged.
    /// </summary>
    public void ChooseStyle(int value)
    {
        switch (value)
        {
            case 0: chooseStyle = "正常"; break;
            case 1: chooseStyle = "严肃"; break;
            case 2: chooseStyle = "幽默"; break;
        }
    }
    /// <summary>
    /// Builds 20 theme buttons and then names them one by one with their influence range.
    /// showPopular and chooseTheme both rely on every element being filled.
    /// </summary>
    public void InitThemeGids()
    {
        themeGids = new Theme[20];
        for (int i = 0; i < 20; i++)
        {
            themeGids[i] = Instantiate(prefabTheme, themeGidsParent).GetComponent<Theme>();
            // A copy declared inside the loop, so each closure gets its own theme; capturing i
            // would leave every button reading the final value.
            Theme temp = themeGids[i];
            themeGids[i].gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                chooseTheme(temp);
            });
        }
        SetThemeGrid(themeGids[0], "真实", 0.4f,0.9f);
        SetThemeGrid(themeGids[1], "热点", 0.6f, 0.9f);
        SetThemeGrid(themeGids[2], "娱乐", 0.4f, 0.8f);
        SetThemeGrid(themeGids[3], "明星", 0.4f, 0.8f);
        SetThemeGrid(themeGids[4], "人物", 0.4f, 0.9f);
        SetThemeGrid(themeGids[5], "情感", 0.7f, 0.9f);
        SetThemeGrid(themeGids[6], "悬疑", 0.3f, 0.9f);
        SetThemeGrid(themeGids[7], "惊悚", 0.3f, 0.9f);
        SetThemeGrid(themeGids[8], "奇幻", 0.2f, 0.8f);
        SetThemeGrid(themeGids[9], "脑洞", 0.3f, 0.9f);
        SetThemeGrid(themeGids[10], "剧情", 0.5f, 0.9f);
        SetThemeGrid(themeGids[11], "喜剧", 0.6f, 0.9f);
        SetThemeGrid(themeGids[12], "动作", 0.3f, 0.8f);
        SetThemeGrid(themeGids[13], "武侠", 0.2f, 0.8f);
        SetThemeGrid(themeGids[14], "灾难", 0.2f, 0.8f);
        SetThemeGrid(themeGids[15], "评测", 0.2f, 0.8f);
        SetThemeGrid(themeGids[16], "书评", 0.5f, 0.9f);
        SetThemeGrid(themeGids[17], "影评", 0.5f, 0.9f);
        SetThemeGrid(themeGids[18], "心理", 0.2f, 0.8f);
        SetThemeGrid(themeGids[19], "历史", 0.1f, 0.8f);
    }


    void SetThemeGrid(Theme myTheme,string name,float min,float max)
    {
        myTheme.transform.Find("Text").GetComponent<Text>().text = name;
        myTheme.themeName = name;
        myTheme.minInfluence = min;
        myTheme.maxInfluence = max;
    }

    public void AllocateInspiration()
    {
        // Takes the slider's fraction of current inspiration, truncated. A value of 0.5 with 25
        // inspiration gives 12.
        allocateNum = (int)(inspirationSlider.value * operateManager.gameData.inspiration);
        allocation.text = ""+allocateNum;
    }

    public void ClickRandomName()
    {
        inputTitle.text = randomNameManager.GetArticleName();
    }
    public void ClickDeletAllArticle()
    {
        // Goes backwards so removals never shift entries not yet visited. The resize check runs
        // per item, matching one shrink for each row beyond the fourth.
        for (int i = listArticle.Count-1; i >= 0; i--)
        {
            Destroy(listArticle[i].GetRect().gameObject);
            listArticle.Remove(listArticle[i]);
            if (listArticle.Count >= 4)
            {
                RectTransform rect = Product_Rect.GetComponent<RectTransform>();
                rect.offsetMin = new Vector2(rect.offsetMin.x, rect.offsetMin.y + 122);
            }
        }
        CheckEmpty();
    }

    public void Cheats(string note)
    {
    }
}
