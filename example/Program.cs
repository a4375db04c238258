// The example host: it does Unity's part for the scripts in src/. It builds the three scenes as
// their scene files would, runs frames of 0.02 s and takes a player's input as typed commands.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Static state: _finger, _pressed and _dragging carry one touch from touch through drag to
/// release, and the two prefabs outlive scene loads.
/// </summary>
public static class Program {
	public const float Step = 0.02f;
	static GameObject _blockPrefab, _initTankPrefab, _pressed;
	static Vector2 _finger;
	static bool _dragging;

	/// <summary>
	/// Register has to come first: LoadScene only marks Home as pending, and the Frame below builds
	/// it from its registered builder. The loop ends on quit, end of input or Application.Quit; a
	/// command that throws, such as one missing a word or with a bad number, prints its message and
	/// the loop goes on.
	/// </summary>
	public static void Main () {
		Register ();
		SceneManager.LoadScene ("Home");
		Engine.Frame (Step);
		System.Console.WriteLine ("Type a command (see README.md); quit ends.");
		string line;
		while (!Application.HasQuit && (line = System.Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				System.Console.Write (Do (line));
			} catch (System.Exception e) {
				System.Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	public static void Register () {
		SceneManager.Register ("Home", BuildHome);
		SceneManager.Register ("State", BuildState);
		SceneManager.Register ("GameScene", BuildGameScene);
	}

	// Runs one command; every command but show runs at least one frame after acting.
	public static string Do (string line) {
		// Runs of spaces count as one, and a blank line falls to the unknown-command case.
		string[] w = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w [0]) {
		case "show":
			return Show ();
		case "click":
			// Only buttons on active objects are found, so one inside a hidden popup gives no
			// button; of several with one name the earliest made wins.
			Button button = Object.FindObjectsOfType<Button> ().FirstOrDefault (b => b.name == w [1]);
			if (button == null) {
				return "no button " + w [1] + "\n";
			}
			button.onClick.Invoke ();
			break;
		case "key":
		case "hold":
			// key holds for one frame; hold UpArrow 0.1 holds for 5 frames, with GetKeyDown true
			// only in the first, as each frame clears it, and GetKeyUp in the frame that ends the
			// command.
			KeyCode key = System.Enum.Parse<KeyCode> (w [1]);
			Input.Press (key);
			Wait (w [0] == "key" ? Step : Number (w [2]));
			Input.Release (key);
			break;
		case "touch":
			_finger = new Vector2 (Number (w [1]), Number (w [2]));
			Input.SetTouches (_finger);
			// The target is the latest-made active object that has an event-handler component and
			// whose rect, its sizeDelta round its position, holds the finger; an object made with
			// no size matches only its exact point. No hit leaves _pressed null, and the events go
			// nowhere.
			_pressed = Object.FindObjectsOfType<Component> ().Where (c => c is IEventSystemHandler && c.transform is RectTransform
				&& RectTransformUtility.RectangleContainsScreenPoint ((RectTransform)c.transform, _finger, null)).Select (c => c.gameObject).LastOrDefault ();
			Send<IPointerDownHandler> (h => h.OnPointerDown (Pointer (Vector2.zero)));
			break;
		case "drag":
			// The finger moves over five frames, with a drag event on each.
			Vector2 delta = (new Vector2 (Number (w [1]), Number (w [2])) - _finger) / 5;
			for (int i = 0; i < 5; i++) {
				_finger += delta;
				Input.SetTouches (_finger);
				if (!_dragging) {
					Send<IBeginDragHandler> (h => h.OnBeginDrag (Pointer (delta)));
				}
				_dragging = true;
				Send<IDragHandler> (h => h.OnDrag (Pointer (delta)));
				Engine.Frame (Step);
			}
			break;
		case "release":
			// End-drag only after a drag; then pointer-up, and the touch list is emptied so
			// touchCount is 0.
			if (_dragging) {
				Send<IEndDragHandler> (h => h.OnEndDrag (Pointer (Vector2.zero)));
			}
			Send<IPointerUpHandler> (h => h.OnPointerUp (Pointer (Vector2.zero)));
			Input.SetTouches ();
			_pressed = null;
			_dragging = false;
			break;
		case "wait":
			// wait 1 runs 50 frames here and one more at the end.
			Wait (Number (w [1]));
			break;
		case "app":
			Engine.ApplicationPause (w [1] == "pause");
			break;
		case "send":
			// The words after the method name go as int arguments; each script on the first active
			// object of that name runs the method matching that name and argument count. An
			// unknown object name throws.
			GameObject.Find (w [1]).SendMessage (w [2], w.Skip (3).Select (n => (object)int.Parse (n)).ToArray ());
			break;
		default:
			return "unknown command: " + line + "\n";
		}
		// Scripts see the action in this frame; a scene that a handler loaded is built at its
		// start.
		Engine.Frame (Step);
		return "";
	}

	static float Number (string s) {
		// Invariant culture, so 0.5 parses with a dot on any locale.
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	static void Wait (float seconds) {
		// Rounds to whole frames: 0.1 s is 5, and less than half a Step is none.
		for (int i = (int)System.Math.Round (seconds / Step); i > 0; i--) {
			Engine.Frame (Step);
		}
	}

	static PointerEventData Pointer (Vector2 delta) {
		return new PointerEventData { position = _finger, delta = delta };
	}

	static void Send<T> (System.Action<T> handle) {
		// Only components on the pressed object itself get the event, in the order they were
		// added; its parents get nothing.
		foreach (T handler in _pressed == null ? new T[0] : _pressed.GetComponents<T> ()) {
			handle (handler);
		}
	}

	// What the screen shows, as text.
	static string Show () {
		// Lists only active objects: each Text with line breaks shown as " | ", each Button, and
		// the sprites of SpriteRenderers and Images counted by name in name order, so three blocks
		// showing Tile5 give "sprite Tile5 x3".
		var s = new StringBuilder ("scene: " + SceneManager.GetActiveScene ().name + "\n");
		foreach (Text t in Object.FindObjectsOfType<Text> ()) {
			s.Append ("text " + t.name + ": " + t.text.Replace ("\n", " | ") + "\n");
		}
		foreach (Button b in Object.FindObjectsOfType<Button> ()) {
			s.Append ("button " + b.name + "\n");
		}
		var sprites = Object.FindObjectsOfType<SpriteRenderer> ().Select (r => r.sprite).Concat (Object.FindObjectsOfType<Image> ().Select (i => i.sprite));
		foreach (var g in sprites.Where (x => x != null).GroupBy (x => x.name).OrderBy (g => g.Key)) {
			s.Append ("sprite " + g.Key + " x" + g.Count () + "\n");
		}
		return s.ToString ();
	}

	static GameObject Make (string name, Transform parent, float x = 0, float y = 0, float width = 0, float height = 0) {
		// Every object, world ones too, gets a RectTransform so the touch search can hit it; the
		// size defaults to zero.
		var go = new GameObject (name, typeof (RectTransform));
		go.transform.SetParent (parent);
		go.transform.position = new Vector2 (x, y);
		((RectTransform)go.transform).sizeDelta = new Vector2 (width, height);
		return go;
	}

	static GameObject Hidden (GameObject go) {
		// Hidden while a scene is built, an object is not woken with the scene; its Awake and
		// OnEnable wait for a later SetActive(true).
		go.SetActive (false);
		return go;
	}

	static Text Label (string name, Transform parent, string text = "") {
		Text t = Make (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	// A button wired as in the inspector; with a sprite it gets an Image.
	static Button Btn (string name, Transform parent, System.Action<Button> onClick, Sprite sprite = null, float x = 0, float y = 0) {
		Button b = Make (name, parent, x, y).AddComponent<Button> ();
		if (onClick != null) {
			b.onClick.AddListener (() => onClick (b));
		}
		if (sprite != null) {
			b.gameObject.AddComponent<Image> ().sprite = sprite;
		}
		return b;
	}

	static List<Sprite> Sprites (string name, int count) {
		return Enumerable.Range (0, count).Select (i => new Sprite (name + i)).ToList ();
	}

	public static void BuildHome () {
		HomeController c = Make ("Home", null).AddComponent<HomeController> ();
		c.gameObject.AddComponent<HomeMenu> ();
		Transform t = c.transform;
		c.TxtLevel = Label ("TxtLevel", t);
		c.TxtHiScore = Label ("TxtHiScore", t);
		c.SumHiScore = Label ("SumHiScore", t);
		Btn ("BtnPlay", t, b => c.BtnPlayOnClick ());
		c.SoundOn = new Sprite ("SoundOn");
		c.SoundOff = new Sprite ("SoundOff");
		Button setting = Btn ("BtnSetting", t, b => c.BtnSettingOnClick (), null, 1800, 1000);
		c.BtnSound = Btn ("BtnSound", t, b => c.BtnSoundOnClick (), c.SoundOn, 1800, 850).gameObject;
		Button notification = Btn ("BtnNotification", t, b => c.BtnNotificationOnClick (), null, 1800, 700);
		Button restore = Btn ("BtnRestore", t, b => c.BtnRestoreOnClick (), null, 1800, 550);
		// The four side buttons, top to bottom from y 1000 to 550 in steps of 150.
		c.LsPosMove.AddRange (new[] { setting.gameObject, c.BtnSound, notification.gameObject, restore.gameObject }.Select (g => (RectTransform)g.transform));
		Btn ("BtnRate", t, b => c.BtnRateOnClick ());
		Btn ("BtnAchievement", t, b => c.BtnAchimentOnClick ());
		Btn ("BtnLeaderboard", t, b => c.BtnLeaderboardOnClick ());
		c.BtnNoads = Btn ("BtnNoAds", t, b => c.BtnNoAdsOnClick ()).gameObject;
	}

	public static void BuildState () {
		SoundController sound = Make ("SoundController", null).AddComponent<SoundController> ();
		sound.AudioStartGame = Make ("StartGame", sound.transform).AddComponent<AudioSource> ();
		// The view fills the 1920 by 1080 screen, so a touch anywhere on it finds it unless a
		// later-made object with a handler also holds the point; its content is three screens
		// wide.
		GameObject view = Make ("ScrollView", null, 960, 540, 1920, 1080);
		Transform content = Make ("Content", view.transform, 0, 0, 3 * 1920, 1080).transform;
		for (int i = 1; i <= 3; i++) {
			Make ("Page" + i, content);
		}
		view.AddComponent<ScrollRect> ().content = (RectTransform)content;
		HorizontalScroll scroll = view.AddComponent<HorizontalScroll> ();
		scroll.Next = Btn ("BtnNext", null, null).gameObject;
		scroll.Previous = Btn ("BtnPrevious", null, null).gameObject;
		ItemLevel item = Btn ("Level1", content.GetChild (0), null).gameObject.AddComponent<ItemLevel> ();
		item.TxtLevel = Label ("TxtLevel", item.transform);
		item.SetLevel (1);
	}

	public static void BuildGameScene () {
		// The prefabs are assets: made once, in no scene.
		if (_blockPrefab == null) {
			_blockPrefab = Hidden (new GameObject ("Block"));
			_blockPrefab.AddComponent<SpriteRenderer> ();
			_blockPrefab.AddComponent<BoxCollider2D> ();
			_blockPrefab.AddComponent<Block> ();
			_initTankPrefab = Hidden (new GameObject ("InitTank"));
			_initTankPrefab.AddComponent<SpriteRenderer> ().sprite = new Sprite ("InitTank");
			_initTankPrefab.AddComponent<InitTank> ();
			Object.DontDestroyOnLoad (_blockPrefab);
			Object.DontDestroyOnLoad (_initTankPrefab);
		}
		Make ("Main Camera", null).AddComponent<Camera> ();
		GameObject canvas = Make ("Canvas", null, 960, 540, 1920, 1080);
		canvas.AddComponent<Canvas> ();
		Transform ui = canvas.transform;
		ManagerController m = Make ("Manager", null).AddComponent<ManagerController> ();
		m.BlockPrefab = _blockPrefab;
		m.InitTankPrefab = _initTankPrefab;
		// Tile0 to Tile56 for block ids 0 to 56, and Gift0 to Gift6.
		m.ImgsBlock = Sprites ("Tile", 57);
		m.ImgsGift = Sprites ("Gift", 7);
		foreach (string door in new[] { "Door1", "Door2" }) {
			Make (door, null).AddComponent<SpriteRenderer> ().sprite = new Sprite ("Door");
		}
		Label ("StartText", ui);
		m.GameMap = Make ("GameMap", null).transform;
		m.Player1 = Make ("Player", null).AddComponent<Player> ();
		m.Player1.LevelSprites = Sprites ("Player", 4);
		m.Player1.gameObject.AddComponent<SpriteRenderer> ().sprite = m.Player1.LevelSprites [0];
		Make ("EnemyManager", null).AddComponent<EnemyManager> ();
		SoundController sound = Make ("SoundController", null).AddComponent<SoundController> ();
		// Twelve sources, so PlayerSoundEffect(i) plays the source named Sound i for i from 0 to
		// 11.
		for (int i = 0; i < 12; i++) {
			sound.Effects.Add (Make ("Sound" + i, sound.transform).AddComponent<AudioSource> ());
		}
		m.LifeView = Label ("LifeView", ui);
		m.StateView = Label ("StateView", ui);
		m.TxtHiScore = Label ("TxtHiScore", ui);
		m.SoundOn = new Sprite ("SoundOn");
		m.SoundOff = new Sprite ("SoundOff");
		m.JoystickOn = new Sprite ("JoystickOn");
		m.JoystickOff = new Sprite ("JoystickOff");
		m.ButtonPause = Btn ("BtnPause", ui, m.ButtonPauseClick).gameObject;
		m.ButtonSound = Btn ("BtnSound", ui, m.ButtonSoundClick, m.SoundOn).gameObject;
		Btn ("BtnJoystick", ui, m.ButtonJoytickClick, m.JoystickOn);
		m.ImgJoystick = Make ("ImgJoystick", ui);
		m.ImgJoystick.AddComponent<Image> ().sprite = new Sprite ("Joystick");

		// Hidden until a script shows it; its rect covers the left half of the screen, x 0 to 960.
		GameObject joystick = Hidden (Make ("Joystick", ui, 480, 540, 960, 1080));
		JoytickControl control = joystick.AddComponent<JoytickControl> ();
		control.Joytick = (RectTransform)Make ("JoystickBase", joystick.transform, 250, 250, 200, 200).transform;
		control.Thumb = (RectTransform)Make ("JoystickThumb", joystick.transform, 250, 250, 80, 80).transform;
		control.UseWithKeyBoard = true;
		control.OnStartMove.AddListener (m.StartMove);
		control.OnEndMove.AddListener (m.EndMove);
		m.ButtonJoytickObj = joystick;
		m.ButtonFireObj = Hidden (Btn ("BtnFire", ui, null).gameObject);
		m.IMgfire = Hidden (Make ("ImgFire", ui));
		JoytickModeControl modes = Make ("JoystickModes", ui).AddComponent<JoytickModeControl> ();
		modes.Joytick = control;
		modes.SelectObject = (RectTransform)Make ("Selector", ui, 1700, 700).transform;
		for (int i = 0; i < 4; i++) {
			// Mode0 to Mode3, from y 700 down to 400, follow JoytickMode's order, and each click
			// passes the button's own RectTransform.
			modes.ListModes.Add ((RectTransform)Btn ("Mode" + i, ui, b => modes.ModeClick ((RectTransform)b.transform), null, 1800, 700 - 100 * i).transform);
		}

		m.PopupPause = Hidden (Make ("PopupPause", ui));
		Btn ("BtnResume", m.PopupPause.transform, b => m.BtnResumClick ());
		Btn ("BtnMenu", m.PopupPause.transform, m.ButtonMenuClick);
		m.PauseText = Hidden (Label ("PauseText", ui, "PAUSE").gameObject);
		m.ReviveObj = Hidden (Make ("ReviveObj", ui));
		Btn ("BtnVideoAds", m.ReviveObj.transform, b => m.BtnVideoAdsClick ());
		Btn ("BtnSkip", m.ReviveObj.transform, b => m.BtnSkipClick ());
		m.PopupWinGameOver = Hidden (Make ("PopupWinGameOver", ui));
		Transform board = m.PopupWinGameOver.transform;
		m.GameBoard = board.gameObject.AddComponent<GameBoard> ();
		m.GameBoard.TxtStage = Label ("TxtStage", board);
		m.GameBoard.TxtScores = Label ("TxtScores", board);
		Btn ("BtnSelectLevel", board, b => m.BtnSelectLevelClick ());
		Btn ("BtnReplay", board, b => m.Reset ());
		Btn ("BtnQuit", board, b => m.Quit ());
		// Unlike the two prefabs above, this one is rebuilt with each load and goes with the
		// scene.
		m.GiftPrefab = Hidden (Make ("Gift", null));
		m.GiftPrefab.AddComponent<SpriteRenderer> ();
		m.GiftPrefab.AddComponent<Gift> ();
	}
}
