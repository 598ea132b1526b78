// Small working replacement for the iTween tweening library, written from what the scripts call:
// Hash, MoveTo (linear), ShakeScale and Stop. A tween is a component on its target and advances with
// the frames of the engine stand-in's player loop.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    static readonly System.Random shaker = new System.Random();
    Vector3 from, to, amount;
    bool shake, begun;
    float time, delay, elapsed;
    GameObject completeTarget;
    string complete;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>
    /// Moves in a straight line at even speed and ignores any easetype in the hash, unlike iTween,
    /// whose default ease is easeOutExpo.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.to = (Vector3)args["position"];
        tween.time = args["time"] is float t ? t : 1f;
        tween.delay = args["delay"] is float d ? d : 0f;
        tween.completeTarget = args["oncompletetarget"] as GameObject ?? target;
        tween.complete = args["oncomplete"] as string;
    }

    public static void ShakeScale(GameObject target, Vector3 amount, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.shake = true;
        tween.amount = amount;
        tween.time = time;
    }

    public static void Stop(GameObject target)
    {
        foreach (var tween in target.components.OfType<iTween>().ToList())
            tween.End();
    }

    void End()
    {
        gameObject.components.Remove(this);
        destroyed = true;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        if (!begun)
        {
            begun = true;
            from = shake ? transform.localScale : transform.position;
        }
        float done = time > 0 ? (elapsed - delay) / time : 1f;
        if (done >= 1f)
        {
            End();
            if (shake)
                transform.localScale = from;
            else
                transform.position = to;
            if (complete != null)
                completeTarget.SendMessage(complete);
        }
        else if (shake)
        {
            float left = 1f - done;
            transform.localScale = from + new Vector3(amount.x * Swing() * left, amount.y * Swing() * left, amount.z * Swing() * left);
        }
        else
            transform.position = from + (to - from) * done;
    }

    static float Swing() => (float)(shaker.NextDouble() * 2 - 1);
}
