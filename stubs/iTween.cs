// Stand-in for iTween (tweening): Hash, MoveTo and ScaleTo with the keys the game passes. The tween is
// a component that moves or scales its object over "time" seconds of frames and ends on the target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBounce }
    public enum LoopType { none, pingPong }

    bool move, local, pingPong;
    EaseType ease;
    Vector3 from, to;
    float duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        // An odd count of arguments throws here at the last key; iTween's Hash logs an error and
        // returns null.
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Start(target, args, true);
    public static void ScaleTo(GameObject target, Hashtable args) => Start(target, args, false);

    static void Start(GameObject target, Hashtable args, bool move)
    {
        var tween = target.AddComponent<iTween>();
        tween.move = move;
        tween.local = args["islocal"] is true;
        tween.from = tween.Value;
        var to = args["position"] is Vector3 position ? position : tween.from;
        float Axis(string key, float keep) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : keep;
        tween.to = new Vector3(Axis("x", to.x), Axis("y", to.y), Axis("z", to.z));
        tween.duration = Axis("time", 1f);
        tween.ease = args["easeType"] is EaseType ease ? ease : EaseType.linear;
        tween.pingPong = args["loopType"] is LoopType.pingPong;
    }

    Vector3 Value
    {
        get => !move ? transform.localScale : local ? transform.localPosition : transform.position;
        set
        {
            if (!move) transform.localScale = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < duration)
        {
            Value = from + (to - from) * Ease(elapsed / duration);
            return;
        }
        Value = to;
        if (pingPong)
        {
            (from, to) = (to, from);
            elapsed = 0;
        }
        else
            enabled = false;
    }

    float Ease(float t)
    {
        if (ease == EaseType.linear) return t;
        // Bounces off the target: parabolic arcs of shrinking height.
        const float k = 7.5625f, d = 2.75f;
        if (t < 1 / d) return k * t * t;
        if (t < 2 / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
        t -= 2.625f / d;
        return k * t * t + 0.984375f;
    }
}
