// Stand-in for DOTween (DG.Tweening): a tween moves its transform on the engine's frames in scaled
// time, ends exactly on the target, then calls OnComplete. The ease does not shape the path.
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutBack }

	public delegate void TweenCallback ();

	public class Tweener
	{
		internal TweenCallback onComplete;

		public Tweener SetEase (Ease ease) => this;

		public Tweener OnComplete (TweenCallback action)
		{
			onComplete = action;
			return this;
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove (this Transform t, Vector3 to, float duration) => Run (t, t.position, to, duration, v => t.position = v);

		public static Tweener DOMoveY (this Transform t, float y, float duration) => Run (t, t.position, new Vector3 (t.position.x, y, t.position.z), duration, v => t.position = v);

		public static Tweener DOScale (this Transform t, Vector3 to, float duration) => Run (t, t.localScale, to, duration, v => t.localScale = v);

		static Tweener Run (Transform t, Vector3 from, Vector3 to, float duration, System.Action<Vector3> set)
		{
			var tween = new Tweener ();
			float elapsed = 0;
			Engine.tickers.Add (() => {
				if (t == null) {
					return false;
				}
				elapsed += Time.deltaTime;
				bool done = elapsed >= duration;
				set (done ? to : from + (to - from) * (elapsed / duration));
				if (done && tween.onComplete != null) {
					tween.onComplete ();
				}
				return !done;
			});
			return tween;
		}
	}
}
