/*
 * Small working replacement for the iTween animation asset: MoveTo, MoveBy and RotateBy move or turn
 * an object over "time" seconds (default 1), frame by frame and linearly, local when "islocal",
 * looping as "loopType" asks. RotateBy amounts are whole turns. A new tween of the same kind on an
 * object replaces the running one.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    bool rotate, local;
    Vector3 from, to;
    float duration, elapsed;
    LoopType loopType;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length - 1; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args["islocal"] is bool b && b;
        Vector3 from = local ? target.transform.localPosition : target.transform.position;
        Launch(target, args, false, local, from, (Vector3)args["position"]);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.localPosition;
        Launch(target, args, false, true, from, from + Amount(args));
    }

    public static void RotateBy(GameObject target, Hashtable args)
    {
        Vector3 from = target.transform.eulerAngles;
        Launch(target, args, true, false, from, from + Amount(args) * 360);
    }

    static Vector3 Amount(Hashtable args)
    {
        return new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
    }

    static float Number(Hashtable args, string key, float defaultValue)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
    }

    static void Launch(GameObject target, Hashtable args, bool rotate, bool local, Vector3 from, Vector3 to)
    {
        foreach (iTween running in target.GetComponents<iTween>())
            if (running.rotate == rotate)
                Destroy(running);
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.local = local;
        tween.from = from;
        tween.to = to;
        // Only the keys "time", "position", "islocal", "x", "y", "z" and "loopType" are read.
        // Others such as "easetype", "delay" or "oncomplete" are ignored, whereas iTween honours
        // them.
        tween.duration = Number(args, "time", 1);
        object loop = args["loopType"];
        tween.loopType = loop is string name ? (LoopType)Enum.Parse(typeof(LoopType), name) : loop is LoopType type ? type : LoopType.none;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= duration)
        {
            if (loopType == LoopType.none)
            {
                Apply(1);
                Destroy(this);
                return;
            }
            elapsed %= duration;
            if (loopType == LoopType.pingPong)
            {
                Vector3 turn = from;
                from = to;
                to = turn;
            }
        }
        Apply(elapsed / duration);
    }

    void Apply(float t)
    {
        Vector3 v = from + (to - from) * t;
        if (rotate)
            transform.eulerAngles = v;
        else if (local)
            transform.localPosition = v;
        else
            transform.position = v;
    }
}
