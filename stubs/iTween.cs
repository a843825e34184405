// Small working replacement for the iTween tweening plugin: only Hash, RotateAdd, Stop, the
// easeOutSine ease and the pingPong loop that the scripts use.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeOutSine }
    public enum LoopType { pingPong }

    float degrees, seconds, elapsed;
    Quaternion from;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Adds "z" degrees to the object's rotation over "time" seconds, eased out, then back
    /// again, and so on until Stop.</summary>
    public static void RotateAdd(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.degrees = Convert.ToSingle(args["z"]);
        tween.seconds = Convert.ToSingle(args["time"]);
        tween.from = target.transform.localRotation;
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.components.OfType<iTween>().ToList()) Destroy(tween);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float leg = elapsed / seconds % 2;
        float t = leg > 1 ? 2 - leg : leg;
        transform.localRotation = from * Quaternion.Euler(0, 0, degrees * Mathf.Sin(t * Mathf.PI / 2));
    }
}
