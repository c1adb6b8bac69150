// Stand-in for the iTween tweening plug-in: MoveBy with amount, time, space, a linear ease, no loop
// or ping-pong, and oncomplete; Stop. Each tween is a component on its object, driven by the frame.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }
    public enum LoopType { none, pingPong }

    Vector3 start, amount;
    float time, elapsed;
    bool pingPong;
    string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves by amount over time, from where the object is now.</summary>
    public static void MoveBy(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.start = target.transform.localPosition;
        tween.amount = (Vector3)args["amount"];
        tween.time = (float)args["time"];
        tween.pingPong = args["looptype"] is LoopType.pingPong;
        tween.oncomplete = args["oncomplete"] as string;
    }

    /// <summary>Stops every tween.</summary>
    public static void Stop()
    {
        foreach (var tween in GameObject.all.ToArray().SelectMany(g => g.components.OfType<iTween>().ToArray())) Destroy(tween);
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.components.OfType<iTween>().ToArray()) Destroy(tween);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = pingPong ? Mathf.PingPong(elapsed / time, 1) : Mathf.Clamp(elapsed / time, 0, 1);
        transform.localPosition = start + amount * t;
        if (!pingPong && t >= 1)
        {
            Destroy(this);
            if (oncomplete != null) gameObject.SendMessage(oncomplete);
        }
    }
}
