// Stand-in for the DOTween plug-in: its runner object "[DOTween]", which steps all live tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        private void Update()
        {
            // A copy: callbacks may add or kill tweens.
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.killed)
                {
                    tween.Step();
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}
