/*
 * Moves an object along local y by moveSpeed units per scaled second, so a negative speed moves it
 * down. It runs only while the game is in GAME or REVIVE and Stop has not been called since Play.
 */
using UnityEngine;

/// <summary>
/// 移动
/// </summary>
public class Move : MonoBehaviour
{
    public float moveSpeed;

    private bool moving = true;

    // Update is called once per frame
    void Update()
    {
        if (GameController.GetInstance().gameStatus != GameController.GameStatus.GAME && GameController.GetInstance().gameStatus != GameController.GameStatus.REVIVE)
        {
            return;
        }
        if (moving)
        {
            float yMove = Time.deltaTime * moveSpeed;
            transform.localPosition += new Vector3(0, yMove);
        }
    }

    public void Play()
    {
        moving = true;
    }

    public void Stop()
    {
        moving = false;
    }
}
