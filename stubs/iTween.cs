// Stand-in for iTween, the tween library the game uses (outside code, not on this machine): a
// Tweener component on the object eases its position or scale over scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum EaseType
{
    linear,
    easeOutSine,
    easeInOutSine
}

public static class iTween
{
    public static void Stop(GameObject target)
    {
        Tweener tweener = target.GetComponent<Tweener>();
        if (tweener != null)
            tweener.tweens.Clear();
    }

    /// <summary>
    /// The amount is added to the world position here; iTween by default moves by it along the
    /// object's own axes.
    /// </summary>
    public static void MoveBy(this GameObject target, Vector3 amount, float time, float delay, EaseType easeType)
    {
        Add(target, new Tweener.Tween { move = true, to = amount, time = time, delay = delay, easeType = easeType });
    }

    public static void ScaleTo(this GameObject target, Vector3 scale, float time, float delay, EaseType easeType)
    {
        Add(target, new Tweener.Tween { to = scale, time = time, delay = delay, easeType = easeType });
    }

    private static void Add(GameObject target, Tweener.Tween tween)
    {
        Tweener tweener = target.GetComponent<Tweener>() ?? target.AddComponent<Tweener>();
        tweener.tweens.Add(tween);
    }
}

public class Tweener : MonoBehaviour
{
    private void Update()
    {
        foreach (Tween tween in tweens.ToArray())
        {
            tween.elapsed += Time.deltaTime;
            if (tween.elapsed < tween.delay)
                continue;
            if (!tween.started)
            {
                // A move is by an amount from where the object stands when the tween starts.
                tween.started = true;
                tween.from = tween.move ? transform.position : transform.localScale;
                if (tween.move)
                    tween.to += tween.from;
            }
            float t = tween.time <= 0 ? 1 : Math.Min(1, (tween.elapsed - tween.delay) / tween.time);
            Vector3 value = tween.from + (tween.to - tween.from) * Ease(tween.easeType, t);
            if (tween.move)
                transform.position = value;
            else
                transform.localScale = value;
            if (t >= 1)
                tweens.Remove(tween);
        }
    }

    private static float Ease(EaseType easeType, float t)
    {
        if (easeType == EaseType.easeOutSine)
            return (float)Math.Sin(t * Math.PI / 2);
        if (easeType == EaseType.easeInOutSine)
            return (float)(1 - Math.Cos(t * Math.PI)) / 2;
        return t;
    }

    internal class Tween
    {
        public bool move;
        public bool started;
        public Vector3 from;
        public Vector3 to;
        public float time;
        public float delay;
        public float elapsed;
        public EaseType easeType;
    }

    internal List<Tween> tweens = new List<Tween>();
}
