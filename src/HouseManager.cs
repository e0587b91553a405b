/*
 * Runs the house shop. Awake binds to the saved list of owned houses and builds eight shop
 * entries, each with a buy button and an info button. Buying charges the price, adds an owned
 * entry whose sell price is 85% of the cost, and adds capacity to the game data. Selling reverses
 * that. RefreshButtons then enables only the buy buttons the current money can cover.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HouseManager : MonoBehaviour
{
    public Transform goodsRect;
    public GameObject goodPrefab;
    public Transform ownGoodsRect;
    public GameObject ownGoodPrefab;
    public OperateManager operateManager;

    /// <summary>
    /// Points at gameData.listOwnHouse itself, so every Add and Remove here changes the game data
    /// directly.
    /// </summary>
    List<OwnGood> listOwnHouse;
    Good[] goods = new Good[8];

    /// <summary>
    /// Buy buttons, kept in the same index order as goods; RefreshButtons depends on that pairing.
    /// </summary>
    List<Button> listButtons = new List<Button>();

    public Text ownNums;
    public Text capacity;

    void Awake()
    {
        listOwnHouse = operateManager.gameData.listOwnHouse;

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
        goods[0]=new Good("出租房",998,"廉价的出租房\n\n挤一挤还是有空间的\n\n只是不会涨价",2);
        goods[1]=new Good("单身公寓",120000,"普通楼房 1室1厅",2);
        goods[2]=new Good("科韵新城",530000,"普通商品房 1室2厅",3);
        goods[3]=new Good("忆西湖",810000,"品牌地产  低密居所\n\n3室2厅",5);
        goods[4]=new Good("奥北弗农小镇",1250000,"国际化社区 特色别墅",5);
        goods[5]=new Good("熙万天寰",3500000,"花园洋房 公园地产",6);
        goods[6]=new Good("金都上城郡",8000000,"纯别墅社区\n\n坐瞰首都800年底蕴",7);
        goods[7]=new Good("龙隅湖墅",10000000,"合院户型 5室3厅6卫1厨",8);

        for(int i=0;i<goods.Length;++i)
        {
            GameObject goodObj=Instantiate(goodPrefab,goodsRect);
            goodObj.transform.Find("name").GetComponent<Text>().text=goods[i].goodName;
            goodObj.transform.Find("price").GetComponent<Text>().text=goods[i].price.ToString("N0");
            // The lambdas need a copy made each pass, because the loop's i is shared; without it
            // every listener would see 8 and index past the array.
            int j=i;
            goodObj.transform.Find("state").GetComponent<Button>().onClick.AddListener(()=>ClickBuy(j));
            goodObj.transform.Find("bg").GetComponent<Button>().onClick.AddListener(()=>ShowGoodInfo(j));
            listButtons.Add(goodObj.transform.Find("state").GetComponent<Button>());

            // The fourth and eighth entries show page markers "1/2" and "2/2".
            if(i==3)
            {
                var indexObj=goodObj.transform.Find("index").GetComponent<Text>();
                indexObj.text="1/2";
                indexObj.gameObject.SetActive(true);
            }
            if(i==7)
            {
                var indexObj=goodObj.transform.Find("index").GetComponent<Text>();
                indexObj.text="2/2";
                indexObj.gameObject.SetActive(true);
                
            }
        }
    }

    public void ShowGoodInfo(int goodType)
    {
        operateManager.ShowTips(goods[goodType].description+"\n\n容量："+goods[goodType].capacity);
    }

    public void ShowOwnGoodInfo(int goodType,OwnGood ownGood)
    {
        operateManager.ShowTips(goods[goodType].description+"\n\n持有时间："+ownGood.ownDays+"天");
    }

    public void ClickBuy(int goodType)
    {
        // Caps owned houses at 30.
        if(listOwnHouse.Count<30)
        {
            operateManager.ChangeMoney(-goods[goodType].price);
            // The sell price is truncated to an int, for example 998 * 0.85 = 848.3 becomes 848.
            CreateOwnGood(goodType,(int)(goods[goodType].price*0.85),0);

            if(goodType!=0)
            {
                // Integer division first: 530000 gives 53*8=424 to 53*12=636, and the int
                // Random.Range excludes the max, so 424..635. Index 0 is skipped here.
                int value=Random.Range(goods[goodType].price/10000*8,goods[goodType].price/10000*12);
                operateManager.gameData.writingAbility+=value;
                operateManager.ShowTips("写作能力+"+value);
            }

            RefreshButtons();
        }
        else
        {
            operateManager.CreateTips("房屋数量已达上限");
        }
    }

    public void CreateOwnGood(int goodType,int sellPrice,int ownDays)
    {
        OwnGood og=new OwnGood(goodType,sellPrice,ownDays);
        listOwnHouse.Add(og);
        GameObject newOg=Instantiate(ownGoodPrefab,ownGoodsRect);
        newOg.transform.Find("name").GetComponent<Text>().text=goods[goodType].goodName;
        // Captures og, so these buttons keep acting on this exact entry.
        newOg.transform.Find("bg").GetComponent<Button>().onClick.AddListener(()=>ShowOwnGoodInfo(goodType,og));
        newOg.transform.Find("state").GetComponent<Button>().onClick.AddListener(()=>ClickSell(og));
        og.SetRect(newOg.transform);
        og.RefreshText();
        
        // Each house past the sixth lowers the container's bottom edge by another 122 units so the
        // list can grow.
        if(listOwnHouse.Count>6)ownGoodsRect.GetComponent<RectTransform>().offsetMin=new Vector2(ownGoodsRect.GetComponent<RectTransform>().offsetMin.x,ownGoodsRect.GetComponent<RectTransform>().offsetMin.y-122);

        operateManager.gameData.capacity+=goods[goodType].capacity;

        RefreshOwnNums();
    }

    public void RefreshOwnNums()
    {
        capacity.text="容量："+operateManager.gameData.capacity;
        ownNums.text="拥有数量："+listOwnHouse.Count;
    }

    public void ClickSell(OwnGood ownGood)
    {
        // Selling is refused while only one house is owned.
        if(listOwnHouse.Count==1)
        {
            operateManager.ShowTips("把房子全卖了  是打算流落街头吗");
            return;
        }

        // The UI object, money, list entry and capacity are all undone here, the reverse of
        // CreateOwnGood.
        Destroy(ownGood.GetRect().gameObject);
        operateManager.ChangeMoney(ownGood.sellPrice);
        
        listOwnHouse.Remove(ownGood);

        operateManager.gameData.capacity-=goods[ownGood.goodType].capacity;

        RefreshOwnNums();

        RefreshButtons();
    }

    public void RefreshButtons()
    {
        long money=operateManager.gameData.money;

        for(int i=0;i<goods.Length;++i)
        {
            // For example, with money 500000 only the first two entries (998 and 120000) become
            // clickable.
            if(money>=goods[i].price)
            {
                listButtons[i].interactable=true;
            }
            else
            {
                listButtons[i].interactable=false;
            }
        }
    }

    public void CreateStartHouse()
    {
        // The price is refunded right after, so the starter rental costs nothing but still has its
        // 848 sell price and its capacity.
        ClickBuy(0);
        operateManager.ChangeMoney(goods[0].price);
    }
}
