/*
 * Drives a wandering pet sprite on the UI. Each frame, unless gameData.isAnimalStop is set, it
 * slides the sprite one unit sideways and swaps its texture at the edges. Tapping the pet pauses
 * it and shows a random tip, where the first two entries pay a small inspiration or money reward;
 * closing the tip resumes motion. A menu toggle flips isAnimalStop and hides or restores the
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class AnimalManager : MonoBehaviour
{
    bool isLeft;
    /// <summary>
    /// Indices 0 and 1 are reward slots whose text ClickShowAnimalTips replaces; the rest are shown
    /// as written.
    /// </summary>
    List<string> tips = new List<string>();
    /// <summary>
    /// Anchored position captured in Awake, restored whenever the animation is switched back on.
    /// </summary>
    Vector2  oldPostion;
    int speed = 1;
    public Texture leftAnimal;
    public Texture rightAnimal;
    public Text menuText;
    public Text AnimalTips;
    public OperateManager operateManager;
    private void Awake()
    {
        oldPostion = gameObject.GetComponent<RectTransform>().anchoredPosition;
        tips.Add("你真幸运  灵感+");
        tips.Add("你真幸运  金钱+");
        tips.Add("没有灵感了？我好慌");
        tips.Add("你买得起房了吗？");
        tips.Add("写稿累了？\n\n跟朋友们去酒吧KTV尽情欢乐吧！");
        tips.Add("我们来比比谁养的金鱼活最久？");
        tips.Add("杂志可获得的稿费更丰厚\n\n但审核时间也更长");
        tips.Add("时不时可以从宠物身上获取灵感");
        tips.Add("拥有了宠物之后就不可出售\n\n请好好对待您的宠物");
        tips.Add("你写出10万+阅读量的文章了吗？");
        tips.Add("100万+文章是神一般的存在");
        tips.Add("我超想要一台笔记本电脑");
        tips.Add("龙隅湖墅只能够在梦中购买");
        tips.Add("你把全世界都环游一遍了吗？");
        tips.Add("公众号订阅数太少？\n\n先投稿给别的公众号\n\n吸引更多粉丝");
        tips.Add("文章内容比例按照3 2 1分配");
        tips.Add("存款和灵感被挡住了？\n\n点击头像查看");
    }

    // Start is called before the first frame update
    void Start()
    {
        GoLeft();
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!operateManager.gameData.isAnimalStop)
        {
            OpenAnimation();
        }
    }
    public void GoLeft()
    {
        isLeft = true;
        gameObject.GetComponent<RawImage>().texture = leftAnimal;

    }

    public void GoRight()
    {
        isLeft = false;
        gameObject.GetComponent<RawImage>().texture = rightAnimal;
    }


    /// <summary>
    /// Moves one speed step per call and turns at the edges. The edge test runs before the step, so
    /// heading right the turn fires at x 599 and the sprite still reaches 600. Heading left, it
    /// fires at -601 and reaches -602, then heads back.
    /// </summary>
    public void OpenAnimation()
    {
        Vector2 pos;
        if (isLeft)
        {
            pos = gameObject.GetComponent<RectTransform>().anchoredPosition;
            if (pos.x >= 600-speed)
            {
                GoRight();
            }
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x + speed, pos.y);
        }
        else
        {
            pos = gameObject.GetComponent<RectTransform>().anchoredPosition;
            if (pos.x <= -600-speed)
            {
                GoLeft();
            }
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x - speed, pos.y);
        }
    }

    public void ClickStopAnimation()
    {
        operateManager.gameData.isAnimalStop = !operateManager.gameData.isAnimalStop;
        RefreshMenuInfo();
    }

    public void RefreshMenuInfo()
    {
        // Deactivating the object also halts its Update, since Unity does not update inactive
        // objects.
        if (operateManager.gameData.isAnimalStop)
        {
            gameObject.SetActive(false);
            menuText.text = "开启动画";
            
        }
        else
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition = oldPostion;
            gameObject.SetActive(true);
            menuText.text = "关闭动画";
        }
    }

    public void ClickShowAnimalTips()
    {
        // Setting isAnimalStop freezes movement while the tip is open; ClickCloseAnimalTips clears
        // it.
        operateManager.gameData.isAnimalStop = true;
        AnimalTips.transform.parent.gameObject.SetActive(true);
        // int Range excludes the maximum, so n covers every tip index. Rewards are inspiration 100
        // to 199 or money 800 to 1499.
        int n = Random.Range(0, tips.Count);
        if (n == 0)
        {
            int insp = Random.Range(100, 200);
            AnimalTips.text = "你真幸运\n\n灵感+" + insp;
            operateManager.ChangInspiration(insp);
        }
        else if (n == 1)
        {
            int money = Random.Range(800, 1500);
            AnimalTips.text = "你真幸运\n\n金钱+" + money;
            operateManager.ChangeMoney(money);
        }
        else
        {
            AnimalTips.text = tips[n];
        }
    }

    public void ClickCloseAnimalTips()
    {
        operateManager.gameData.isAnimalStop = false;
        AnimalTips.transform.parent.gameObject.SetActive(false);
    }
}
