// Stand-in for iTween (tweening library): MoveTo and ScaleTo reach the hash's x, y and z linearly over
// its "time" seconds of scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Hashtable args;
    bool scale;
    Vector3 from;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    static void Launch(GameObject target, Hashtable args, bool scale)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.scale = scale;
        tween.from = scale ? target.transform.localScale : target.transform.position;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(1f, elapsed / Get("time", 1f));
        // Keys other than time, x, y and z, such as delay or easetype, are ignored here, while
        // iTween applies them.
        Vector3 value = Vector3.Lerp(from, new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z)), t);
        if (scale) transform.localScale = value; else transform.position = value;
        enabled = t < 1f;
    }

    float Get(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }
}
