using UnityEngine;

public class StoryManager : MonoBehaviour
{
    public OperateManager operateManager;
    public EmailManager emailManager;

    /// <summary>
    /// 新游戏开始 the brother's money, the same 3000 that a revive restores, and his welcome mail
    /// </summary>
    public void BeginStory()
    {
        operateManager.ChangeMoney(3000);
        emailManager.CreateWelcomEmail();
    }
}
