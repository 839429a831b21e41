// A small working replacement for iTween, not the real one: RotateTo turns an object about z
// from its angle to the given one in the given time and back, linearly, for ever, run each
// frame of the engine stand-in from a component on that object, as iTween does.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { pingPong }
    public enum EaseType { linear }

    float from, to, time, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.eulerAngles.z;
        tween.to = Convert.ToSingle(args["z"]);
        tween.time = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float there = 1 - Math.Abs(elapsed / time % 2 - 1);
        Vector3 angles = transform.eulerAngles;
        angles.z = from + (to - from) * there;
        transform.eulerAngles = angles;
    }
}
