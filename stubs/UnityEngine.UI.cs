// Stand-in for Unity's UI, events, event systems, scene management and its local social platform:
// the members the scripts call, doing the work with no drawing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent ();
	}

	// A horizontal scroll view: dragging it moves its content along.
	public class ScrollRect : Behaviour, IDragHandler
	{
		public RectTransform content;

		/// <summary>
		/// Moves the content by the drag's x delta with no bounds, elasticity or inertia, unlike
		/// Unity's ScrollRect, which also holds the content to its movement type's limits.
		/// </summary>
		public void OnDrag (PointerEventData eventData) => content.anchoredPosition += new Vector2 (eventData.delta.x, 0);
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public abstract class UnityEventBase
	{
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call) => calls.Add (call);

		public void Invoke ()
		{
			foreach (var call in calls.ToArray ()) {
				call ();
			}
		}
	}

	/// <summary>
	/// Has no AddListener or Invoke here, unlike Unity's UnityEvent&lt;T0&gt;.
	/// </summary>
	public class UnityEvent<T0> : UnityEventBase
	{
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag (PointerEventData eventData); }

	public class PointerEventData
	{
		public Vector2 position, delta;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, System.Action> builders = new Dictionary<string, System.Action> ();
		static string pending, active;

		// The host's builder for a scene, standing in for its scene file.
		public static void Register (string name, System.Action build) => builders [name] = build;
		public static void LoadScene (string name) => pending = name;
		public static Scene GetActiveScene () { return new Scene { name = active }; }

		// At the start of the next frame the old scene's objects go, and the new one's are built,
		// then woken.
		internal static void LoadPending ()
		{
			if (pending == null) {
				return;
			}
			active = pending;
			pending = null;
			foreach (var go in Engine.objects.Where (o => o.transform.parent == null && !o.keep).ToList ()) {
				Object.Destroy (go);
			}
			int first = Engine.objects.Count;
			Engine.loading = true;
			try {
				// A name with no builder throws KeyNotFoundException here, after the old scene is
				// gone; Unity logs an error for a scene not in the build and loads nothing.
				builders [active] ();
			} finally {
				Engine.loading = false;
			}
			foreach (var go in Engine.objects.Skip (first).Where (o => o.transform.parent == null && o.activeSelf).ToList ()) {
				Engine.Activate (go);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public string id = "Player";
		public bool authenticated;

		public void Authenticate (System.Action<bool> callback)
		{
			authenticated = true;
			callback (true);
		}
	}

	public class Score
	{
		public string leaderboardID, userID;
		public long value;
	}

	// Unity's local platform: scores kept in memory, per leaderboard.
	public class Local
	{
		public LocalUser localUser = new LocalUser ();
		readonly List<Score> scores = new List<Score> ();

		public void ReportScore (long score, string board, System.Action<bool> callback)
		{
			if (localUser.authenticated) {
				scores.Add (new Score { leaderboardID = board, userID = localUser.id, value = score });
			}
			callback (localUser.authenticated);
		}

		public void LoadScores (string board, System.Action<Score[]> callback) => callback (scores.Where (s => s.leaderboardID == board).OrderByDescending (s => s.value).ToArray ());

		public void ShowAchievementsUI () => Debug.Log ("Achievements screen");
		public virtual void ShowLeaderboardUI () => Debug.Log ("Leaderboard screen");
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static Local Active = new Local ();
		public static LocalUser localUser => Active.localUser;

		public static void ReportScore (long score, string board, System.Action<bool> callback) => Active.ReportScore (score, board, callback);
		public static void LoadScores (string board, System.Action<Score[]> callback) => Active.LoadScores (board, callback);
		public static void ShowAchievementsUI () => Active.ShowAchievementsUI ();
		public static void ShowLeaderboardUI () => Active.ShowLeaderboardUI ();
	}
}
