// Not iTween: a small working replacement for the one tween the game uses. ScaleBy scales the object's
// localScale by the "x", "y" and "z" factors, linearly, at "speed" scale units a second, then sends "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none }

    Vector3 from, to;
    float duration, elapsed;
    string oncomplete;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        var scale = target.transform.localScale;
        tween.from = scale;
        tween.to = new Vector3(scale.x * Factor(args, "x"), scale.y * Factor(args, "y"), scale.z * Factor(args, "z"));
        tween.duration = Vector3.Distance(tween.from, tween.to) / Convert.ToSingle(args["speed"]);
        tween.oncomplete = args["oncomplete"] as string;
    }

    static float Factor(Hashtable args, string axis) => args.ContainsKey(axis) ? Convert.ToSingle(args[axis]) : 1;

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.localScale = Vector3.Lerp(from, to, elapsed / duration);
        if (elapsed < duration) return;
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete);
    }
}
