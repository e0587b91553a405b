/*
 * Keeps one persistent GlobalData across scene loads and shows two startup panels, closing them
 * after 2 and 5 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalData : MonoBehaviour
{
    private static GlobalData Instance;

    public string penName = "";
    public bool isLoad = false;
    public GameObject advicePanel, companyPanel;
    
    private void Start()
    {
        if (Instance != null)
        {
            // Destroy(this) removes only the duplicate component; its GameObject stays.
            Destroy(this);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this);
        advicePanel.SetActive(true);
        companyPanel.SetActive(true);
        // Invoke calls by method name, so renaming either close method leaves its panel open.
        Invoke("ClocseCompanyPanel", 2.0f);
        Invoke("ClocseAdvicePanel", 5.0f);
    }

    void ClocseAdvicePanel()
    {
        advicePanel.SetActive(false);
    }

    void ClocseCompanyPanel()
    {
        companyPanel.SetActive(false);
    }
    void Update()
    {
        
    }
}
