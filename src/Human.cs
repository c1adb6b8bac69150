/*
 * Base for figures on the street, with accessors for the transform's positions. Awake caches the
 * Animator on the child named Body, and each enable picks a random skin 0, 1 or 2. Angry sets the
 * animator's angry flag.
 */
using UnityEngine;

/// <summary>
/// 人类 基类
/// </summary>
public class Human : MonoBehaviour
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
            // Local position, truncated to x and y.
            return transform.localPosition;
        }
    }

    protected Animator animator;

    virtual protected void Awake()
    {
        animator = transform.Find("Body").GetComponent<Animator>();
    }

    private void OnEnable()
    {
        if (animator != null)
        {
            animator.SetInteger("skin", Random.Range(0, 3));
        }
    }

    public void Angry()
    {
        if (animator != null) animator.SetBool("angry", true);
    }
}
