// Stand-in for DOTween's shortcut that the game calls: a transform's scale tweened over game time.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Linear, returning no tween; DOTween by default eases OutQuad and returns the tween.
        /// </summary>
        public static void DOScale(this Transform _target, float _endValue, float _duration)
        {
            Vector3 start = _target.localScale;
            Vector3 end = new Vector3(_endValue, _endValue, _endValue);
            double startTime = Time.s_dTime;
            EngineLoop.s_lstTweens.Add(delegate ()
            {
                if (_target == null)
                {
                    return false;
                }
                float t = System.Math.Min(1f, (float)((Time.s_dTime - startTime) / _duration));
                _target.localScale = start + (end - start) * t;
                return t < 1;
            });
        }
    }
}
