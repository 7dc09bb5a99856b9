// Stand-in for the iTween library, written from its callers in src/ (not the library itself):
// MoveTo and ShakePosition, each run by a component on the moved object in the engine's frames.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    bool shake;
    float elapsed;
    bool begun;
    Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // After "delay", moves to "x", "y", "z" (an absent axis stays) over "time", eased by "easetype".
    public static void MoveTo(GameObject target, Hashtable args) { target.AddComponent<iTween>().args = args; }

    // Shakes by up to "x", "y", "z" for "time", then puts the object back where it was.
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.shake = true;
    }

    float Number(string key, float otherwise) { return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : otherwise; }

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = Number("delay", 0f);
        if (elapsed < delay) return;
        if (!begun)
        {
            begun = true;
            from = transform.position;
            to = new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
        }
        float t = Mathf.Clamp((elapsed - delay) / Number("time", 1f), 0f, 1f);
        if (shake)
        {
            Vector3 amount = new Vector3(Number("x", 0f), Number("y", 0f), Number("z", 0f));
            transform.position = t < 1f ? from + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z)) : from;
        }
        else
        {
            float eased = (args["easetype"] as string) == "easeInOutSine" ? (1f - Mathf.Cos(t * 3.1415926f)) / 2f : t;
            transform.position = from + (to - from) * eased;
        }
        if (t >= 1f) Destroy(this);
    }
}
