/*
 * Begins a new game's story through the two scene-wired managers, money first, then the welcome
 * email.
 */
using UnityEngine;

public class StoryManager : MonoBehaviour
{
    public OperateManager operateManager;
    public EmailManager emailManager;

    /// <summary>
    /// 新游戏开始：哥哥打来3000元（与复活时相同），并发来欢迎邮件
    /// </summary>
    public void BeginStory()
    {
        operateManager.ChangeMoney(3000);
        emailManager.CreateWelcomEmail();
    }
}
