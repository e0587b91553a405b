/*
 * Grants in-game rewards for rewarded video ads from the Together.TGSDK SDK, which Awake
 * initializes and preloads. Each click handler checks CouldShowAd for its scene, calls ShowAd and
 * applies its reward right away in the same call. When no ad is available it shows a tip instead
 * and grants nothing.
 */
using UnityEngine.UI;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public GameObject adTipsPanel;
    public GameObject gameOverPanel;
    public OperateManager operateManager;
    public Text adTips;
    void Awake()
    {
        Together.TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        Together.TGSDK.PreloadAd();
    }

    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickWatchAD()
    {
        if (Together.TGSDK.CouldShowAd("YOUR_AD_SCENE_ID"))
        {
            Together.TGSDK.ShowAd("YOUR_AD_SCENE_ID");
            adTipsPanel.SetActive(false);
            operateManager.ChangInspiration(800);
            operateManager.CreateTips("灵感+800");
        }
        else
        {
            operateManager.CreateTips("观看广告无法观看\n\n请检查网络和相应权限是否开启");
        }
    }

    public void ClickWatchADRevive()
    {
        if (Together.TGSDK.CouldShowAd("YOUR_REVIVE_AD_SCENE_ID"))
        {
            Together.TGSDK.ShowAd("YOUR_REVIVE_AD_SCENE_ID");
            gameOverPanel.SetActive(false);
            // Revive sets money to exactly 3000 rather than adding to it. Because it writes
            // gameData directly instead of calling ChangeMoney, it refreshes the money display
            // itself.
            operateManager.gameData.money = 3000;
            operateManager.personInfoManager.RefreshPersonInfo("money");
        }
        else
        {
            operateManager.CreateTips("观看广告无法观看\n\n请检查网络和相应权限是否开启");
        }
    }

    public void ClickWatchADGetMoney()
    {
        if (Together.TGSDK.CouldShowAd("YOUR_AD_SCENE_ID"))
        {
            Together.TGSDK.ShowAd("YOUR_AD_SCENE_ID");
            adTipsPanel.SetActive(false);
            operateManager.ChangeMoney(3000);
            operateManager.CreateTips("金钱+3000");
        }
        else
        {
            operateManager.CreateTips("观看广告无法观看\n\n请检查网络和相应权限是否开启");
        }

    }
}
