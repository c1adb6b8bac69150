/*
 * Shakes an object back and forth around its origin while enabled. Stop halts the tween and
 * recentres it.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
    public Vector3 shakePosition;
    public float time = 0.1f;

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        // Starting half an offset back makes the ping-pong tween swing evenly about zero.
        transform.localPosition = -shakePosition / 2;
        iTween.MoveBy(gameObject, iTween.Hash(
                "amount", shakePosition,
                "time", time,
                "space", Space.Self,
                "easetype", iTween.EaseType.linear,
                "looptype", iTween.LoopType.pingPong
                ));
    }

    public void Stop()
    {
        iTween.Stop(gameObject);
        transform.localPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
