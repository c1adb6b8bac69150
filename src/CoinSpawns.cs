/*
 * Keeps the instance that woke last in a static field, and makes each row of coins as a copy of
 * coinsPrefab placed under itself.
 */
using UnityEngine;

/// <summary>
/// 金币生成
/// </summary>
public class CoinSpawns : MonoBehaviour
{
    public static CoinSpawns instance;

    /// <summary>
    /// 一排金币预设
    /// </summary>
    public Coins coinsPrefab;

    void Awake()
    {
        instance = this;
    }

    public Coins Create()
    {
        Coins coins = Instantiate(coinsPrefab);
        coins.transform.SetParent(transform, false);
        return coins;
    }
}
