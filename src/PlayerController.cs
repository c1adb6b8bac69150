/*
 * Lets the player steer sideways by dragging. A touch that begins records the touch point and the
 * local position, and later moves place the player at that start plus the drag converted to canvas
 * units. Input is ignored over UI or outside GAME and REVIVE. The class also sets fall and front
 * animator flags, toggles the fog particles and collects coins on trigger contact.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家
/// </summary>
public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// 坐标
    /// </summary>
    public Vector3 position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    /// <summary>
    /// 本地坐标
    /// </summary>
    public Vector3 localPosition
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    /// <summary>
    /// 中心坐标
    /// </summary>
    public Vector2 center
    {
        get
        {
            return transform.localPosition;
        }
    }

    public GameObject reviveImage;

    public TweenFade ImageCoinEffect;


    // Use this for initialization
    void Start()
    {
        animator = transform.Find("Body").GetComponent<Animator>();
        fog = transform.Find("Fog").GetComponent<ParticleSystem>();
        initFogSpeed = fog.emission.rateOverTimeMultiplier;
    }

    // Update is called once per frame
    void Update()
    {
        // A touch on a UI element, or any status but GAME and REVIVE, leaves the player where it
        // is.
        if (EventSystemExtension.IsPointerOverUIObject(UnityEngine.EventSystems.EventSystem.current) || (GameController.GetInstance().gameStatus != GameController.GameStatus.GAME && GameController.GetInstance().gameStatus != GameController.GameStatus.REVIVE)) return;

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                isDown = true;
                downTouchPosition = Input.GetTouch(0).position;
                // The drag is measured from these values, not from the last frame.
                downPosition = localPosition;
            }
            else if (isDown)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Move(Input.GetTouch(0).position);
                }
            }
        }
    }

    /// <summary>
    /// 屏幕坐标
    /// </summary>
    private Vector3 downTouchPosition;
    private Vector3 downPosition;
    
    private bool isDown;

    public AudioSource audioSource;
    private Animator animator;

    private ParticleSystem fog;
    private float initFogSpeed;

    /// <summary>
    /// 移动
    /// </summary>
    void Move(Vector3 p)
    {
        // Pixels become canvas units: a 200-pixel drag with a scale of 2 moves 100 units.
        float x = (p - downTouchPosition).x / GameController.GetInstance().lossyScale.x;
        localPosition = downPosition + new Vector3(x, 0);
    }

    public void Fall()
    {
        animator.SetBool("fall", true);
    }

    public void Front()
    {
        animator.SetBool("front", true);
    }

    /// <summary>
    /// Clears both flags so the animator can leave the fall and front states after a revive.
    /// </summary>
    public void ResetAni()
    {
        animator.SetBool("front", false);
        animator.SetBool("fall", false);
    }

    public void StopRun()
    {
        fog.gameObject.SetActive(false);
    }

    public void ContinueRun()
    {
        fog.gameObject.SetActive(true);
    }

    /// <summary>
    /// Adds one coin to the saved total with the source Game, counts it for this run, and plays the
    /// flash and sound.
    /// </summary>
    public void eatCoin()
    {
        GameManager.instance.GainCoins(1, "Game");
        GameManager.instance.CurrentGameGetCoin++;
        ImageCoinEffect.Play();
        GameManager.instance.PlaySound("coin", 1);
    }

    public void ResetCoinEffect()
    {
        // Makes the flash transparent while keeping its colour.
        ImageCoinEffect.transform.GetComponent<Image>().color= new Color(ImageCoinEffect.transform.GetComponent<Image>().color.r, ImageCoinEffect.transform.GetComponent<Image>().color.g, ImageCoinEffect.transform.GetComponent<Image>().color.b ,0);

    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Only a collider whose sprite is fully opaque counts as a coin.
        if (collision.gameObject.GetComponent<SpriteRenderer>().color.a == 1)
        {
            eatCoin();
        }
    }

}
