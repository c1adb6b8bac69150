/*
 * Plain record for one skin: ID, animator name, price and display name.
 */
using UnityEngine;

/// <summary>
/// 玩家皮肤列表子项数据
/// </summary>
public class PlayerSkinData
{
    public int ID { get; set; }
    public string Skin { get; set; }
    public int Price { get; set; }
    public string Name { get; set; }
}
