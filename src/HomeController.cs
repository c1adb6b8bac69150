using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeController : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // On Android the Back key maps to Escape, so Back quits the app from the home screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// 打开帮助
    /// </summary>
    public void OpenHelp()
    {
        // Opens the panel by name, so the name must match the panel.
        Panel.Open("HelpPanel");
    }

    /// <summary>
    /// 打开商店
    /// </summary>
    public void OpenShop()
    {
        Panel.Open("ShopPanel");
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame()
    {
        SceneManager.LoadScene("Game");
    }
}
