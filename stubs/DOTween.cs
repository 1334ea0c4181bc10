// Stand-in for DOTween (DG.Tweening): the two Transform tweens these scripts use, applied over their
// duration as frames pass, on a runner object kept across scene loads.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private class Runner : MonoBehaviour
        {
        }

        private static Runner runner;

        // Adds the move to the position, so moves at the same time add up.
        public static void DOBlendableLocalMoveBy(this Transform target, Vector3 by, float duration)
        {
            Run(duration, delegate (float from, float to) { target.localPosition += by * (to - from); });
        }

        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            Run(duration, delegate (float from, float to) { target.localScale = start * (1 - to) + endValue * to; });
        }

        private static void Run(float duration, Action<float, float> apply)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            runner.StartCoroutine(Tween(duration, apply));
        }

        private static IEnumerator Tween(float duration, Action<float, float> apply)
        {
            float start = Time.time, done = 0;
            while (done < 1)
            {
                yield return null;
                float now = Math.Min(1, (Time.time - start) / duration);
                apply(done, now);
                done = now;
            }
        }
    }
}
