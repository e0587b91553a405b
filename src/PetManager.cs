/*
 * Builds a shop of eight pets when the object wakes, and lets the player buy pets into a list
 * shared with the game data, collect inspiration from them and lose them. InitGoods fills the
 * goods array and creates one shop entry per good, storing each entry's buy button in listButtons
 * at the same index, which RefreshButtons relies on. Buying goes from ClickBuy to CreateOwnGood,
 * which adds an OwnGood to the shared list, spawns its row and may grow the owned-goods panel;
 * PetAccident undoes all three. Collect buttons are created disabled, and collecting, singly or
 * through AutoCollect, disables them again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PetManager : MonoBehaviour
{
    public Transform goodsRect;
    public GameObject goodPrefab;
    public Transform ownGoodsRect;
    public GameObject ownGoodPrefab;
    public OperateManager operateManager;

    /// <summary>
    /// Indexed by good type; the other methods read names, prices, inspiration and life time from
    /// here, so a type stored in an OwnGood must be between 0 and 7.
    /// </summary>
    Good[] goods = new Good[8];
    List<OwnGood> listOwnPet;

    /// <summary>
    /// Filled in the same order as goods, so listButtons[i] is the buy button for goods[i].
    /// </summary>
    List<Button> listButtons = new List<Button>();
    public Text ownNums;

    void Awake()
    {
        // Takes a reference to the game data's list, not a copy, so every add and remove in this
        // class also changes the game data. operateManager.gameData must already be set when this
        // Awake runs.
        listOwnPet = operateManager.gameData.listOwnPet;
        InitGoods();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitGoods()
    {
        goods[0] = new Good("金鱼", 10, "便宜但不好养活", 62, 80);
        goods[1] = new Good("草龟", 20, "一只普通的草龟", 90, 50);
        goods[2] = new Good("泰迪犬", 2000, "一种敏捷、聪明、优雅的宠物犬", 73, 200);
        goods[3] = new Good("卷毛比雄犬", 3000, "一种娇小、强健的白色粉扑型宠物犬\n\n具有欢快的性格", 90, 300);
        goods[4] = new Good("雪纳瑞", 4000, "草堆般的大胡子 憨厚的长脸孔\n\n一双满溢热情及盼望的大眼睛\n\n深受各国犬迷的喜爱", 90, 400);
        goods[5] = new Good("英国短毛猫", 5000, "喜欢英短不需要理由\n\n只要看到它圆圆的包子脸、肉乎乎的身材\n\n摸到那柔软的绒毛就已经沦陷", 100, 500);
        goods[6] = new Good("加菲猫", 8000, "往往性格很独立、不爱吵闹\n\n是很文静、亲切、可爱的猫咪", 109, 800);
        goods[7] = new Good("神兽", 68000, "听说你喜欢饲养上百只宠物？\n\n神兽出没  一个顶十", 926, 6800);

        for (int i = 0; i < goods.Length; i++)
        {
            GameObject go = Instantiate(goodPrefab, goodsRect);
            go.transform.Find("name").GetComponent<Text>().text = goods[i].goodName;
            // "N0" groups digits by the current culture, so 68000 shows as 68,000 where commas
            // group thousands.
            go.transform.Find("price").GetComponent<Text>().text = goods[i].price.ToString("N0");
            // Copies the loop counter so each listener keeps its own index; capturing i directly
            // would give every listener the value i has after the loop ends, 8.
            int index = i;
            go.transform.Find("state").GetComponent<Button>().onClick.AddListener(() => { ClickBuy(index); });
            go.transform.Find("bg").GetComponent<Button>().onClick.AddListener(() => { ShowGoodInfo(index); });
            listButtons.Add(go.transform.Find("state").GetComponent<Button>());

            // Only the fourth and eighth entries show the index label, reading 1/2 and 2/2.
            if (i == 3)
            {
                Text index3 = go.transform.Find("index").GetComponent<Text>();
                index3.text = "1/2";
                index3.gameObject.SetActive(true);
            }
            if (i == 7)
            {
                Text index7 = go.transform.Find("index").GetComponent<Text>();
                index7.text = "2/2";
                index7.gameObject.SetActive(true);
            }
        }
    }

    public void ShowGoodInfo(int goodType)
    {
        operateManager.ShowTips(goods[goodType].description + "\n\n可获灵感数：" + goods[goodType].inspiration);
    }

    public void ShowOwnGoodInfo(int goodType, OwnGood ownGood)
    {
        operateManager.ShowTips(goods[goodType].description + "\n\n饲养时间：" + ownGood.ownDays + "天");
    }

    public void ClickBuy(int goodType)
    {
        // Only capacity is checked here; RefreshButtons leaves a buy button enabled only while
        // money is at least that good's price.
        if (listOwnPet.Count < operateManager.gameData.capacity)
        {
            operateManager.ChangeMoney(-goods[goodType].price);
            // A fresh purchase stores the price paid as sellPrice and starts at zero owned days.
            CreateOwnGood(goodType, goods[goodType].price, 0);
            // Re-evaluates every buy button against the money left after the purchase.
            RefreshButtons();
        }
        else
        {
            operateManager.CreateTips("容量不足 请购买更多房屋");
        }

    }

    public void CreateOwnGood(int goodType, int sellPrice, int ownDays)
    {
        OwnGood newPet = new OwnGood(goodType, sellPrice, ownDays);
        listOwnPet.Add(newPet);

        GameObject petObj = Instantiate(ownGoodPrefab, ownGoodsRect);
        petObj.transform.Find("name").GetComponent<Text>().text = goods[goodType].goodName;
        petObj.transform.Find("bg").GetComponent<Button>().onClick.AddListener(() => { ShowOwnGoodInfo(goodType, newPet); });
        petObj.transform.Find("state").GetComponent<Button>().onClick.AddListener(() => { ClickCollect(newPet); });
        petObj.transform.Find("state").Find("Text").GetComponent<Text>().text = "收集";
        newPet.SetRect(petObj.transform);
        newPet.RefreshText();
        Button petBt = petObj.transform.Find("state").GetComponent<Button>();
        // Starts disabled, so a newly created pet cannot be collected at once.
        petBt.interactable = false;
        newPet.SetCollectButton(petBt);

        // The panel grows downward by 122 for each pet past the sixth: the seventh lowers
        // offsetMin.y by 122, the eighth by 244 in total.
        if (listOwnPet.Count > 6)
        {
            RectTransform rect = ownGoodsRect.GetComponent<RectTransform>();
            rect.offsetMin = new Vector2(rect.offsetMin.x, rect.offsetMin.y - 122);
        }

        RefreshOwnNums();
    }

    public void RefreshOwnNums()
    {
        ownNums.text = "拥有数量：" + listOwnPet.Count;
    }

    public void ClickCollect(OwnGood ownGood)
    {
        // Each collect gives the good's full inspiration value.
        int inspirationGet = goods[ownGood.goodType].inspiration;
        operateManager.ChangInspiration(inspirationGet);

        ownGood.GetCollectButton().interactable = false;

        operateManager.ShowTips("获得" + inspirationGet + "灵感");
    }

    public int GetLifeTime(int goodType)
    {
        return goods[goodType].lifeTime;
    }

    public void PetAccident(OwnGood ownGood, string note)
    {
        Destroy(ownGood.GetRect().gameObject);
        // Removing before the count check means the check sees the remaining pets: going from 7
        // pets to 6 still gives back 122.
        listOwnPet.Remove(ownGood);
        // Gives back the 122 that the pet's row added beyond six.
        if (listOwnPet.Count >= 6)
        {
            RectTransform rect = ownGoodsRect.GetComponent<RectTransform>();
            rect.offsetMin = new Vector2(rect.offsetMin.x, rect.offsetMin.y + 122);
        }
        RefreshOwnNums();
    }

    public void RefreshButtons()
    {
        long money = operateManager.gameData.money;
        // Walks goods by index, so InitGoods must already have put one button per good in
        // listButtons.
        for (int i = 0; i < goods.Length; i++)
        {
            if (money >= goods[i].price)
            {
                listButtons[i].interactable = true;
            }
            else
            {
                listButtons[i].interactable = false;
            }
        }
    }

    public void AutoCollect()
    {
        int inspirationGet = 0;
        foreach (OwnGood ownGood in listOwnPet)
        {
            // Only pets whose collect button is enabled count, and each is disabled as it is
            // counted, so a second call straight after finds nothing. Example: ready pets worth 80
            // and 50 give one change of 130 and one tip.
            if (ownGood.GetCollectButton().interactable == true)
            {
                inspirationGet += goods[ownGood.goodType].inspiration;
                ownGood.GetCollectButton().interactable = false;
            }
        }
        if (inspirationGet > 0)
        {
            operateManager.ChangInspiration(inspirationGet);
            operateManager.ShowTips("获得" + inspirationGet + "灵感");
        }
        else
        {
            operateManager.ShowTips("没有宠物可以收集灵感");
        }
    }
}
