/*
 * Handles the title screen buttons: starting a new game once a pen name is entered, continuing
 * from a save file, and quitting. Both start paths store their choice on the GlobalData component
 * of the object named Global Data before loading scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;

public class HomeScreenManager : MonoBehaviour
{
    public GameObject pennamePanel;
    public InputField inputTitle;
    public Text tips;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickStartGame()
    {
        // Clearing the field each time keeps an earlier entry from carrying over into the pen-name
        // panel.
        inputTitle.text = "";
        pennamePanel.SetActive(true);
    }

    public void StartGame()//点击开始游戏的操作
    {
        string name = inputTitle.text;
        if (name == "")
        {
            tips.text = "笔名不能为空";
            tips.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            GlobalData globalData = GameObject.Find("Global Data").GetComponent<GlobalData>();
            globalData.isLoad = false;
            globalData.penName = name;
            SceneManager.LoadScene(1);
        }

    }

    public void ClickLoadGame()//点击继续游戏的操作
    {
        // Continuing needs gameData.json under persistentDataPath; isLoad is set true here and
        // false when a new game starts.
        if (File.Exists(Application.persistentDataPath + "/gameData.json"))
        {
            GameObject.Find("Global Data").GetComponent<GlobalData>().isLoad = true;
            SceneManager.LoadSceneAsync(1);
        }
        else
        {
            tips.text = "存档为空";
            tips.transform.parent.gameObject.SetActive(true);
        }

    }

    public void ClickExitGame()//点击退出游戏的操作
    {
        Application.Quit();
    }
}
