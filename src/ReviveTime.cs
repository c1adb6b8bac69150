/*
 * Counts down whole seconds on a Text. Scaled time is summed, and each full second lowers the
 * shown value and keeps the remainder. finishEvent fires when the count reaches time's integer
 * part, so a time of 5 shows 5 down to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ReviveTime : MonoBehaviour {

    public Text text;
    public float time;
    public UnityEvent finishEvent;

    private float eTime = 0;

    private int count = 0;

	// Use this for initialization
	void Start () {
        text.text = time.ToString();
	}
	
	// Update is called once per frame
	void Update () {
        eTime += Time.deltaTime;

        if(eTime > 1)
        {
            eTime--;
            count++;
            text.text =( time - count).ToString();
            if (count == (int)time && finishEvent != null) finishEvent.Invoke();
        }
	}
}
