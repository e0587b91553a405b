/*
 * Runs the go-out screen, where the player spends money on food, travel or a night out and gains
 * inspiration. Awake fills fixed food and destination tables and spawns one prefab row for each
 * entry, wiring each row's buy button and info button to that entry's index. Purchases go through
 * operateManager to change money, days and inspiration, then re-check which buy buttons the player
 * can still afford. The night out is a chain of panels: ClickHaveFun picks a scene and rolls
 * payMoney, ClickCloseinfoBox1 shows the cost, ClickChoose settles the bill, and
 * ClickCloseinfoBox2 closes the panel and advances a day.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Timers;

public class GoOutManager : MonoBehaviour
{
    //用于存储当前的食物和地区单位
    Good[] foods = new Good[7];
    Good[] places = new Good[8];

    public Text infoBoxText1; // 玩乐选择框
    public Text selectBoxText; // 玩乐的选择结果

    public Text infoBoxText2; // 玩乐后钱和灵感+了多少
    public GameObject goOutPanel; // 出门消费界面
    public OperateManager operateManager;
    /// <summary>
    /// Per-person cost rolled by ClickHaveFun and read by ClickCloseinfoBox1 and ClickChoose; it
    /// keeps its last value between outings and starts at 0.
    /// </summary>
    int payMoney;

    // 吃喝玩乐界面的数据
    public Transform foodsRect;
    public GameObject foodPrefab;
    public Transform placesRect;
    public GameObject placePrefab;
    public GameObject travelPanel; // 旅游界面
    private void Awake()
    {
        // Building the rows here fills listFoodButtons and listPlaceButtons, which the Refresh
        // methods index in the same order as foods and places.
        InitFoods();
        InitPlaces();
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitFoods()
    {
        foods[0] = new Good("可乐", 5, "肥宅快乐水");
        foods[1] = new Good("奶茶", 20, "多种口味 顺滑香醇");
        foods[2] = new Good("螺蛳粉", 25, "古法熬制高汤\n\n集酸、辣、鲜、香、烫于一身\n\n不一样的味蕾体验");
        foods[3] = new Good("亚参叻沙汤", 51, "酸辣的鱼浸在面条汤中\n\n光是闻一闻汤味就已挡不住引诱");
        foods[4] = new Good("那不勒斯披萨", 115, "海盐 高档面粉\n\n三种类型的新鲜西红柿 手卷面饼\n\n并严格使用木碳火炉烘烤");
        foods[5] = new Good("日本寿司", 158, "寿司的美味不仅体现在食材上\n\n更体现在形与色上\n\n每一贯寿司都是一款精美的艺术品");
        foods[6] = new Good("北京烤鸭", 235, "在炉中慢慢翻转烘烤\n\n烤出香甜而光泽明显的脆皮\n\n配以葱段和酱料 令人爱不释口");

        // Row i, its two listeners and listFoodButtons[i] all belong to foods[i];
        // RefreshFoodButtons relies on this shared order.
        for (int i = 0; i < foods.Length; i++)
        {
            GameObject foodItem = Instantiate(foodPrefab, foodsRect);
            foodItem.transform.Find("name").GetComponent<Text>().text = foods[i].goodName;
            foodItem.transform.Find("price").GetComponent<Text>().text = foods[i].price.ToString();
            // A fresh local is captured on each pass; capturing i itself would leave every
            // listener seeing the loop's final value.
            int index = i;
            foodItem.transform.Find("state").GetComponent<Button>().onClick.AddListener(delegate { ClickBuyFood(index); });
            foodItem.transform.Find("bg").GetComponent<Button>().onClick.AddListener(delegate { ShowFoodInfo(index); });
            listFoodButtons.Add(foodItem.transform.Find("state").GetComponent<Button>());
        }
    }

    public void ShowFoodInfo(int foodType)
    {
        operateManager.ShowTips(foods[foodType].description);
    }

    public void ShowPlaceInfo(int placeType)
    {
        operateManager.ShowTips(places[placeType].description);
    }

    public void InitPlaces()
    {
        places[0] = new Good("泰国", 2000, "泰国古风 泼水节狂欢 天然海滩\n\n各种酒吧、夜店让你一嗨到天明", 7, 200, 300);
        places[1] = new Good("新加坡", 4000, "滨海湾花园 鱼尾狮公园\n\n圣淘沙名胜世界\n\n狂欢旅途 美食吃不停", 7, 350, 450);
        places[2] = new Good("马来西亚", 4000, "双子塔 云顶高原\n\n邂逅美丽的萤火之光\n\n偶遇海底世界\n\n追逐童年的乐趣", 7, 350, 450);
        places[3] = new Good("日本", 5000, "露天温泉 粉色樱花\n\n动漫梦幻之旅\n\n映入眼帘的富士白雪映朝阳", 7, 450, 550);
        places[4] = new Good("马尔代夫", 20000, "神仙珊瑚岛 环礁浮潜\n\n滑梯酒店 舒适SPA\n\n独立泳池 私人管家", 7, 1250, 2100);
        places[5] = new Good("新西兰", 30000, "雪山 温泉 湖泊\n\n冰川 峡湾 星空\n\n萤火虫洞 霍比特人村\n\n再无遗憾", 12, 2600, 3250);
        places[6] = new Good("美国", 40000, "浮潜天堂塞班岛\n\n自由女神像 迪士尼乐园 帝国大厦\n\n还有那人类的造梦机器好莱坞", 14, 3550, 4500);
        places[7] = new Good("法国", 50000, "卢浮宫 埃菲尔铁塔\n\n塞纳河游船 科尔马老城漫步\n\n尽享法兰西的浪漫", 15, 4500, 5550);

        for (int i = 0; i < places.Length; i++)
        {
            GameObject placeItem = Instantiate(placePrefab, placesRect);
            placeItem.transform.Find("name").GetComponent<Text>().text = places[i].goodName;
            // N0 adds group separators and no decimals, so 20000 shows as 20,000 in cultures that
            // group with commas; food prices are shown unformatted.
            placeItem.transform.Find("price").GetComponent<Text>().text = places[i].price.ToString("N0");
            placeItem.transform.Find("days").GetComponent<Text>().text = places[i].spendDays.ToString();
            int index = i;
            placeItem.transform.Find("state").GetComponent<Button>().onClick.AddListener(delegate { ClickGoTravel(index); });
            placeItem.transform.Find("bg").GetComponent<Button>().onClick.AddListener(delegate { ShowPlaceInfo(index); });
            listPlaceButtons.Add(placeItem.transform.Find("state").GetComponent<Button>());
        }
    }

    public void ClickGoTravel(int index)
    {
        // Money drops by the full price and the day count moves by spendDays, e.g. 2000 and 7 days
        // for places[0].
        operateManager.ChangeMoney(-places[index].price);
        operateManager.ChangeDay(places[index].spendDays);
        goOutPanel.SetActive(false);
        travelPanel.SetActive(false);
        // Unity's integer Random.Range excludes the maximum, so places[0] yields 200 to 299
        // inspiration.
        int addInspiration = Random.Range(places[index].minEarnInspiration, places[index].maxEarnInspiration);
        operateManager.ShowTips("灵感+" + addInspiration);
        operateManager.ChangInspiration(addInspiration);

        // Money has changed, so re-check which destinations are still affordable.
        RefreshPlaceButtons();
    }

    public void ClickBuyFood(int index)
    {
        int costMoney = foods[index].price;
        operateManager.ChangeMoney(-costMoney);
        // Inspiration runs from 0 up to just under half the price; cola at 5 gives 5/2 = 2, so 0
        // or 1, and the 235 dish gives 0 to 116.
        int addInspiration = Random.Range(0, costMoney / 2);
        operateManager.ChangInspiration(addInspiration);
        operateManager.ShowTips("灵感+" + addInspiration);
        RefreshFoodButtons();
    }

    public void ClickHaveFun(int choice)
    {
        // Choice 0 rolls a cost of 100 to 499 and choice 1 rolls 200 to 999; any other value opens
        // the box with the previous text and cost.
        switch (choice)
        {
            case 0:
                infoBoxText1.text = "没有任何烦恼\n\n你与朋友们尽情的享受着\n\n这场KTV的狂欢";
                payMoney = Random.Range(100, 500);
                break;
            case 1:
                infoBoxText1.text = "酒精与狂舞的交织\n\n你与朋友们尽情的享受着\n\n这场酒吧的狂欢";
                payMoney = Random.Range(200, 1000);
                break;
        }
        // The Text's parent is the visible box, so toggling it shows or hides the whole dialog.
        infoBoxText1.transform.parent.gameObject.SetActive(true);
    }
    public void ClickCloseinfoBox1()
    {
        infoBoxText1.transform.parent.gameObject.SetActive(false);
        selectBoxText.transform.parent.gameObject.SetActive(true);
        selectBoxText.text = "本次消费人均"+payMoney+"元\n你打算";
    }
    public void ClickCloseinfoBox2()
    {
        goOutPanel.SetActive(false);
        infoBoxText2.transform.parent.gameObject.SetActive(false);
        // Closing the result box ends the outing and advances the game one day through
        // operateManager.
        operateManager.NextDay();
    }
    public void ClickChoose(int choice)
    {
        // Choice 1 pays for everyone: with payMoney 300, money falls by 1500 and inspiration rises
        // by 600. Choice 2 pays one share: money falls by 300 and inspiration rises by 150, with
        // integer division so 299 gives 149.
        switch (choice)
        {
            case 1:
                selectBoxText.transform.parent.gameObject.SetActive(false);
                infoBoxText2.transform.parent.gameObject.SetActive(true);
                operateManager.ChangeMoney(-payMoney * 5);
                infoBoxText2.text = "你大手一挥\n支付了全场的账单\n朋友们都对你刮目相看\n\n金钱减少" + (payMoney * 5);
                int addInsipration1 = payMoney * 2;
                operateManager.ChangInspiration(addInsipration1);
                operateManager.CreateTips("灵感+" + addInsipration1);
                break;
            case 2:
                selectBoxText.transform.parent.gameObject.SetActive(false);
                infoBoxText2.transform.parent.gameObject.SetActive(true);
                operateManager.ChangeMoney(-payMoney);
                infoBoxText2.text = "你乖乖的付了自己的那部分钱\n结束了这次聚会\n\n金钱减少" + payMoney;
                int addInsipration2 = payMoney / 2;
                operateManager.ChangInspiration(addInsipration2);
                operateManager.CreateTips("灵感+" + addInsipration2);
                break;
            case 3:
                selectBoxText.transform.parent.gameObject.SetActive(false);
                infoBoxText2.transform.parent.gameObject.SetActive(true);
                // The float Random.Range includes both ends, so this succeeds on about half the
                // rolls; success costs nothing and gives inspiration equal to payMoney, failure
                // charges payMoney and gives half.
                if (Random.Range(0, 1.0f) > 0.5)
                {
                    infoBoxText2.text = "你熟练的发动了逃单的技能\n一分钱都没有付\n\n只是你开始发现朋友看你的眼神\n似乎有点奇怪";
                    int addInsipration3 = payMoney;
                    operateManager.ChangInspiration(addInsipration3);
                    operateManager.CreateTips("灵感+" + addInsipration3);
                }
                else
                {
                    operateManager.ChangeMoney(-payMoney);
                    infoBoxText2.text = "朋友们早就熟知你的为人\n所以你的计划没有得逞\n只能乖乖付了自己的那部分\n\n金钱减少" + payMoney;
                    int addInsipration3 = payMoney / 2;
                    operateManager.ChangInspiration(addInsipration3);
                    operateManager.CreateTips("灵感+" + addInsipration3);
                }
                break;
            // Any other choice leaves the selection box open and changes nothing.
            default:
                break;
        }

    }

    /// <summary>
    /// Filled by InitFoods in foods order, so index i must stay aligned with foods[i].
    /// </summary>
    List<Button> listFoodButtons = new List<Button>();

    public void RefreshFoodButtons()//用于刷新吃饭界面的点击状态
    {
        // A buy button is enabled only when money is at least the price; with 50 money, foods
        // priced up to 25 stay clickable and those from 51 up are disabled.
        long money = operateManager.gameData.money;
        for (int i = 0; i < foods.Length; i++)
        {
            if (money >= foods[i].price)
            {
                listFoodButtons[i].interactable = true;
            }
            else
            {
                listFoodButtons[i].interactable = false;
            }
        }
    }

    /// <summary>
    /// Filled by InitPlaces in places order, aligned with places[i].
    /// </summary>
    List<Button> listPlaceButtons = new List<Button>();

    public void RefreshPlaceButtons()//用于刷新旅游界面的点击状态
    {
        // Same rule for destinations: with 4500 money, the entries priced 2000, 4000 and 4000 are
        // enabled and the rest disabled.
        long money = operateManager.gameData.money;
        for (int i = 0; i < places.Length; i++)
        {
            if (money >= places[i].price)
            {
                listPlaceButtons[i].interactable = true;
            }
            else
            {
                listPlaceButtons[i].interactable = false;
            }
        }
    }
}
