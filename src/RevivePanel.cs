/*
 * The ad button stops the countdown and shows a rewarded video. A reward revives the game and
 * closes the panel; otherwise GameOver runs 0.15 seconds later.
 */
using UnityEngine;

public class RevivePanel : Panel
{
    public ReviveTime time;

    public void OnAdClick()
    {
        time.enabled = false;
        EzAds.ShowRewardedVideo(() =>
        {
            GameController.GetInstance().Revive();
            Close();
        }, () =>
        {
            Invoke("GameOver", 0.15f);
        });

        
    }

    public void GameOver()
    {
        GameManager.instance.GameOver();
        Close();
    }
}
