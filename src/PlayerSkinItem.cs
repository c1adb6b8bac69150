/*
 * Fills one entry of the skin shop list. Start reads the entry's index from its ScrollListItem,
 * and if a skin exists at that index it passes the skin's data to init. init loads the animator
 * named after the skin from Resources/Animators, sets the localized name key and shows the UnLock
 * overlay unless the preference stored under the ID is true. Lock switches the preview sprite to
 * the Sprites/Default shader and refreshes the overlay.
 */
using UnityEngine;

/// <summary>
/// 子项
/// </summary>
public class PlayerSkinItem : MonoBehaviour
{
    private GameObject unLock;
    public LocalizedText NameText;

    private ScrollListItem scrollListItem;
    private ScrollList scrollList;
    private int index;

	// Use this for initialization
	void Start ()
    {
        // 获取子项
        scrollListItem = GetComponent<ScrollListItem>();
        scrollList = transform.parent.GetComponent<ScrollList>();

        unLock = transform.Find("UnLock").gameObject;

        index = scrollListItem.index;

        // Entries beyond the skin count stay blank.
        if (GameManager.instance.playerSkins.Length > index)
        {
            PlayerSkinData data = GameManager.instance.playerSkins[index];
            init(data.ID,data.Skin, data.Price, data.Name);
        }

        
       
        
    }

    public int ID { get; set; }
    public string Skin { get; set; }
    public int Price { get; set; }
    public string Name { get; set; }


    // Update is called once per frame
    void Update ()
    {

	}


    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="Skin">皮肤</param>
    /// <param name="Price">价格</param>
    /// <param name="Name">名称</param>
    public void init(int ID,string Skin, int Price, string Name)
    {
        this.ID = ID;
        this.Skin = Skin;
        this.Price = Price;
        this.Name = Name;
        RuntimeAnimatorController newController = (RuntimeAnimatorController)Resources.Load("Animators/" + Skin);
        var playerVisual = transform.Find("Skin").gameObject;
        playerVisual.GetComponent<Animator>().runtimeAnimatorController = newController;
        // Keys start at 1, so ID 0 reads SkinName1.
        NameText.key = "SkinName" + (ID + 1);
        // The overlay shows while the preference for this ID is false.
        unLock.SetActive(!EzPrefs.GetBool(ID.ToString(), false, true));
    }

    /// <summary>
    /// 变成锁定状态
    /// </summary>
    public void Lock()
    {
        var playerVisual = transform.Find("Skin").gameObject;
        Shader shader = Shader.Find("Sprites/Default");
        playerVisual.GetComponent<SpriteRenderer>().material.shader = shader;
        unLock.SetActive(!EzPrefs.GetBool(ID.ToString(), false, true));
    }
}
