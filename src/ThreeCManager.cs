/*
 * Runs the gadget shop: five fixed goods shown as instantiated shop rows, and owned gadgets kept
 * in the save data's list with a row each. Awake takes that list from operateManager.gameData and
 * builds the shop, so operateManager, both prefabs and goodsRect must be set before it. Buying
 * charges the price and adds an owned gadget; selling removes its row and entry and pays its
 * sellPrice. RefreshButtons then enables buy buttons by current money.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThreeCManager : MonoBehaviour
{
    public Transform goodsRect;
    public GameObject goodPrefab;
    public Transform ownGoodsRect;
    public GameObject ownGoodPrefab;
    public OperateManager operateManager;

    /// <summary>
    /// Indexed by goodType: row i's buttons and an OwnGood's goodType both point back into this
    /// array.
    /// </summary>
    Good[] goods = new Good[5];
    List<OwnGood> listOwnGood;

    List<Button> listButtons = new List<Button>();

    void Awake()
    {
        // The list held by gameData, so buying and selling change the saved data directly.
        listOwnGood = operateManager.gameData.listOwnGood;
        InitGoods();
    }

    public void InitGoods()
    {
        // Type 0's price moves both ways each day; the others only lose value (OwnGood.NextDay_threeC).
        goods[0] = new Good("显卡", 3500, "行情一天一个价\n\n说不定还能赚一笔");
        goods[1] = new Good("笔记本电脑", 6000, "轻薄便携\n\n随时随地都能写稿");
        goods[2] = new Good("智能手机", 4000, "刷新闻 回邮件\n\n一机全搞定");
        goods[3] = new Good("平板电脑", 3000, "看书追剧两不误");
        goods[4] = new Good("降噪耳机", 1000, "隔绝喧嚣\n\n专心写作");

        for (int i = 0; i < goods.Length; i++)
        {
            GameObject go = Instantiate(goodPrefab, goodsRect);
            go.transform.Find("name").GetComponent<Text>().text = goods[i].goodName;
            // N0 groups thousands without decimals in the current culture, so 3500 shows as 3,500
            // where the separator is a comma.
            go.transform.Find("price").GetComponent<Text>().text = goods[i].price.ToString("N0");
            // Each listener keeps its own copy of the index.
            int index = i;
            go.transform.Find("state").GetComponent<Button>().onClick.AddListener(() => { ClickBuy(index); });
            go.transform.Find("bg").GetComponent<Button>().onClick.AddListener(() => { ShowGoodInfo(index); });
            // listButtons[i] is the buy button of goods[i], the order RefreshButtons relies on.
            listButtons.Add(go.transform.Find("state").GetComponent<Button>());
        }
    }

    public void ShowGoodInfo(int goodType)
    {
        operateManager.ShowTips(goods[goodType].description);
    }

    public void ShowOwnGoodInfo(int goodType, OwnGood ownGood)
    {
        operateManager.ShowTips(goods[goodType].description + "\n\n持有时间：" + ownGood.ownDays + "天");
    }

    public void ClickBuy(int goodType)
    {
        operateManager.ChangeMoney(-goods[goodType].price);
        // The purchase price becomes the first sellPrice, with zero days owned.
        CreateOwnGood(goodType, goods[goodType].price, 0);
        RefreshButtons();
    }

    public void CreateOwnGood(int goodType, int sellPrice, int ownDays)
    {
        OwnGood newGood = new OwnGood(goodType, sellPrice, ownDays);
        listOwnGood.Add(newGood);

        GameObject goodObj = Instantiate(ownGoodPrefab, ownGoodsRect);
        goodObj.transform.Find("name").GetComponent<Text>().text = goods[goodType].goodName;
        // Both listeners capture newGood, so each owned row acts on its own entry.
        goodObj.transform.Find("bg").GetComponent<Button>().onClick.AddListener(() => { ShowOwnGoodInfo(goodType, newGood); });
        goodObj.transform.Find("state").GetComponent<Button>().onClick.AddListener(() => { ClickSell(newGood); });
        newGood.SetRect(goodObj.transform);
        newGood.RefreshText();

        // Beyond six gadgets, each new one lowers the content's bottom edge by 122 so the list can scroll.
        if (listOwnGood.Count > 6)
        {
            RectTransform rect = ownGoodsRect.GetComponent<RectTransform>();
            // The count already includes the new gadget, so by the eighth the content has been
            // lowered twice, 244 in all.
            rect.offsetMin = new Vector2(rect.offsetMin.x, rect.offsetMin.y - 122);
        }
    }

    public void ClickSell(OwnGood ownGood)
    {
        // The row is destroyed first; money is paid at the gadget's current sellPrice.
        Destroy(ownGood.GetRect().gameObject);
        operateManager.ChangeMoney(ownGood.sellPrice);
        listOwnGood.Remove(ownGood);
        RefreshButtons();
    }

    public void RefreshButtons()
    {
        long money = operateManager.gameData.money;
        for (int i = 0; i < goods.Length; i++)
        {
            // A buy button is enabled only while money covers the full price.
            listButtons[i].interactable = money >= goods[i].price;
        }
    }
}
