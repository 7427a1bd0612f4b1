// Replacement for iTween, a third-party tween library that NuGet does not serve: written for the
// engine stand-in, with only the members the game's scripts call. A tween is a component on the
// object it moves; the camera fade is a tween on an object of its own.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    static GameObject cameraFade;

    // The full-screen fade's amount: 0 clear, 1 covered.
    public static float cameraFadeAmount;

    // A fade tweens its amount in x.
    Vector3 from, to;
    float duration, delay, elapsed;
    bool running, fading;
    string oncomplete;
    GameObject oncompletetarget;

    // Keys ignore case.
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // Over "time" seconds, or at "speed" units a second; a new MoveTo replaces the running one
    // from where the object stands.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var tween = Begin(target, args, target.transform.position, (Vector3)args["position"]);
        if (args.Contains("speed")) tween.duration = Vector3.Distance(tween.from, tween.to) / Convert.ToSingle(args["speed"]);
    }

    public static void CameraFadeAdd()
    {
        if (!cameraFade) cameraFade = new GameObject("iTween Camera Fade");
    }

    public static void CameraFadeFrom(Hashtable args)
    {
        Begin(cameraFade, args, new Vector3(Convert.ToSingle(args["amount"]), 0, 0), Vector3.zero).fading = true;
    }

    public static void CameraFadeTo(Hashtable args)
    {
        Begin(cameraFade, args, new Vector3(cameraFadeAmount, 0, 0), new Vector3(Convert.ToSingle(args["amount"]), 0, 0)).fading = true;
    }

    static iTween Begin(GameObject target, Hashtable args, Vector3 from, Vector3 to)
    {
        var tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = from;
        tween.to = to;
        tween.elapsed = 0;
        tween.running = true;
        tween.fading = false;
        tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
        tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0;
        tween.oncomplete = args["oncomplete"] as string;
        tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
        return tween;
    }

    void Update()
    {
        if (!running) return;
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        var value = Vector3.Lerp(from, to, t);
        if (fading) cameraFadeAmount = value.x;
        else transform.position = value;
        if (t < 1) return;
        running = false;
        if (!string.IsNullOrEmpty(oncomplete)) oncompletetarget.SendMessage(oncomplete);
    }
}
