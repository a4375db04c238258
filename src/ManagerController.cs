/*
 * Runs one game scene. Start restores saved player stats and builds the tile map from a JSON
 * resource, and 1.5 seconds later StartGame slides the doors apart and sets GameState to 0, which
 * turns on enemies and the controls. CreateMap fills the shared Blocks grid and the hidden
 * RocksProtect list from pooled spawns, and RecyleAll hands the grid's blocks back to the pool
 * before each scene change. GameState gates pausing and both ending paths. Pause, sound and
 * joystick buttons flip PlayerPrefs flags and Time.timeScale.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ManagerController : MonoBehaviour {
	public GameObject ButtonJoytickObj, ButtonFireObj;
	public GameObject IMgfire;
	public GameObject ImgJoystick;
	public Sprite JoystickOn;
	public Sprite JoystickOff;
	public Sprite PauseImg, PlayImg, SoundOn, SoundOff;
	public GameObject PopupPause;
	public GameObject PauseText;
	public GameObject ButtonPause;
	public GameObject ButtonSound;

	/// <summary>
	/// Awake sets this to the newest instance, so other scripts can reach the manager without
	/// holding a reference to it.
	/// </summary>
	public static ManagerController Instance;

	/// <summary>
	/// These are static, so a size read by CreateMap lasts beyond this scene, and Blocks is
	/// allocated from whatever values they hold when the manager is created.
	/// </summary>
	public static int NumRow = 56;
	public static int NumCol = 56;

	public List<Block> Stones;
	public GameObject BlockPrefab;
	public GameObject GiftPrefab;
	public GameObject ScorePrefab;
	public GameObject WaterPrefab;
	public GameObject InitTankPrefab;
	public GameObject BulletPrefab;

	public GameObject BuzzEffect;
	public GameObject BuzzEffect2;

	public GameObject Background;
	public GameObject BoardPause;
	public GameObject PopupWinGameOver;
	public GameObject ReviveObj;
	public Text TxtHiScore;

	/// <summary>
	/// Row-major grid indexed [row, col]. Empty cells stay null, and RecyleAll skips them.
	/// </summary>
	public Block[,] Blocks = new Block[NumRow, NumCol];

	public Transform GameMap;
	public float BlockSize;

	public List<Sprite> ImgsBlock, ImgsGift;

	public Player Player1;
	public Vector2 PlayerPos;

	public GameBoard GameBoard;

	/// <summary>
	/// -10 until the doors open, 0 while playing, 1 after LevelComplete and 2 after GameOver.
	/// Pausing and both ending paths act only at 0, so the first ending to fire wins.
	/// </summary>
	public int GameState = -10;
	public bool isPause = false;

	public int[] Scores = { 12, 10, 10, 15 };
	public List<int> LsScoce = new List<int> ();
	/// <summary>
	/// Holds the same ids as CreateBrick's first branch, and GetBlock picks one of them at random
	/// for a new brick.
	/// </summary>
	public List<int> arr = new List<int> () { 23, 24, 9, 10 };
	public bool IsVideoAds;

	public Text LifeView;
	public Text StateView;

	/// <summary>
	/// Returns each non-null grid block to the pool. RocksProtect stones are never stored in
	/// Blocks, so this does not touch them.
	/// </summary>
	public void RecyleAll () {
		for (int i = 0; i < NumRow; i++)
			for (int j = 0; j < NumCol; j++) {
				if (Blocks [i, j] != null) {
					Blocks [i, j].gameObject.Recycle ();
				}
			}
	}

	private Vector2 _pos;
	public Vector2 Margin;
	private int _id;
	BoxCollider2D box;

	/// <summary>
	/// BoxSize1 fits one 0.12 cell. BoxSize2 spans 2x2 cells, and BoxMargin2 shifts it half a cell
	/// right and down, so it covers cell (i, j) plus the cells to its right and below.
	/// </summary>
	private Vector2 BoxSize1 = new Vector2 (0.12f, 0.12f);
	private Vector2 BoxMargin1 = Vector2.zero;
	private Vector2 BoxSize2 = new Vector2 (0.24f, 0.24f);
	private Vector2 BoxMargin2 = new Vector2 (0.05999999f, -0.05999999f);

	public class PosInfor {
		public int Row;
		public int Coll;
		public int Id;

		public PosInfor (int row, int coll, int id) {
			Row = row;
			Coll = coll;
			Id = id;
		}
	}

	public List<PosInfor> RockPos = new List<PosInfor> ();
	public List<Block> RocksProtect;


	public void Awake () {
		GameState = -10;
		Time.timeScale = 1;
		Instance = this;
		BlockSize = 0.12f;
		// Centres the grid on the origin. With 56x56 cells of 0.12 this is (3.36, -3.36) - (0.06,
		// -0.06) = (3.30, -3.30), so cell (0, 0) sits at (-3.30, 3.30) and cell (55, 55) at (3.30,
		// -3.30).
		Margin = new Vector2 (NumCol * BlockSize, -NumRow * BlockSize) / 2 - new Vector2 (BlockSize, -BlockSize) / 2;
	}

	/// <summary>
	/// Enemies, the control buttons and GameState 0 all wait for the door tween to finish, so
	/// nothing can be played or paused while the doors are still opening.
	/// </summary>
	void StartGame () {
		GameObject.Find ("Door1").transform.DOMoveY (-6, 1).SetEase (Ease.Linear);
		GameObject.Find ("Door2").transform.DOMoveY (6, 1).SetEase (Ease.Linear).OnComplete (() => {
			GameState = 0;
			EnemyManager.Instance.enabled = true;
			Destroy (GameObject.Find ("StartText"));
			ButtonJoytickObj.SetActive (true);
			ButtonFireObj.SetActive (true);
			IMgfire.SetActive (true);
		});
		SetHiScore (PlayerPrefs.GetInt ("State"));
	}

	/// <summary>
	/// Pads the list to 100 zeros so that stages with no saved score show HI-0. Without a saved
	/// State, stage is 0 and index 0 is shown.
	/// </summary>
	private void SetHiScore (int stage) {
		LsScoce.Clear ();
		for (int i = 0; i < 100; i++) {
			LsScoce.Add (0);
		}
		List<int> ListLv = ReadLevel ();
		for (int i = 0; i < ListLv.Count; i++) {
			LsScoce [i] = ListLv [i];
		}
		TxtHiScore.text = "HI-" + LsScoce [stage];
	}

	/// <summary>
	/// Parses the comma-separated scores. A missing key yields an empty string and so an empty
	/// list, and a non-numeric entry makes Convert.ToInt32 throw.
	/// </summary>
	public static List<int> ReadLevel () {
		List<int> res = new List<int> ();
		string levelSumScore = PlayerPrefs.GetString ("LevelSumScore");
		if (levelSumScore != string.Empty) {
			string[] arrLevel = levelSumScore.Split (new char[] { ',' });
			for (int i = 0; i < arrLevel.Length; i++) {
				res.Add (System.Convert.ToInt32 (arrLevel [i]));
			}
		}
		return res;
	}

	void Start () {
		// LevelComplete sets this flag, and it is cleared right away, so the saved life, level and
		// gun carry over into the next load only.
		if (PlayerPrefs.GetInt ("Save") == 1) {
			PlayerPrefs.SetInt ("Save", 0);
			Player1.Life = PlayerPrefs.GetInt ("CurrentLift");
			Player1.Level = PlayerPrefs.GetInt ("CurrentLevel");
			Player1.HasGun = PlayerPrefs.GetInt ("HasGun") == 1;
			Player1.ChangeAnimation ();
			if (Player1.Level >= 3) {
				Player1.MaxNumBullet = 2;
				Player1.NumBullet = 2;
			}
		}

		int map = PlayerPrefs.GetInt ("State");
		// A missing State pref reads as 0 and is treated as map 1.
		if (map == 0) {
			map = 1;
		}
		GameObject.Find ("StartText").GetComponent<Text> ().text = "STATE " + map;
		StateView.text = map.ToString ();
		LifeView.text = Player1.Life.ToString ();
		// An OnSound value of 0 means sound is on, matching ButtonSoundClick.
		ButtonSound.GetComponent<Image> ().sprite = PlayerPrefs.GetInt ("OnSound") == 0 ? SoundOn : SoundOff;
		CreateMap (map);
		IsVideoAds = false;
		// Enemies stay off during the 1.5-second delay and the door tween, and StartGame enables
		// them again.
		EnemyManager.Instance.enabled = false;
		Invoke ("StartGame", 1.5f);
	}

	void Update () {
		// Recycles blocks and restores timeScale before leaving, because a pause sets it to 0 and
		// that value is global.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			RecyleAll ();
			Time.timeScale = 1;
			SceneManager.LoadScene ("State");
		}
	}

	private void CreateMap (int map) {
		// This uses NumRow before the map sets it: with 56 it gives (56 - 3) * 0.12 / 2 = 3.18.
		Camera.main.orthographicSize = (NumRow - 3) * BlockSize / 2;
		TextAsset mapFile = (TextAsset)Resources.Load ("Maps/Map" + map);

		SimpleJSON.JSONNode jsonData = SimpleJSON.JSON.Parse (mapFile.text);

		// Each layer's data array is read row-major with these sizes, so index i * NumCol + j is
		// cell (row i, col j).
		NumRow = jsonData ["height"].AsInt;
		NumCol = jsonData ["width"].AsInt;
		SimpleJSON.JSONArray Layers = jsonData ["layers"].AsArray;
		// Layers are handled in file order, and a later Terrain or Tree layer overwrites Blocks
		// entries set by an earlier one. Layers with other names are ignored.
		foreach (SimpleJSON.JSONNode layer in Layers) {
			if (layer ["name"].Value == "Terrain") {
				CreateBrick (layer ["data"].AsArray);
			} else if (layer ["name"].Value == "Tree") {
				CreateTree (layer ["data"].AsArray);
			} else if (layer ["name"].Value == "RockProtect") {
				CreateStone (layer ["data"].AsArray);
			}
		}
		SetPlayerPos ();
	}

	public void SetPlayerPos () {
		// Cell (51, 21) has its centre at (-0.78, -2.82). Adding the half-cell shift gives (-0.72,
		// -2.88), the corner shared by cells 51–52 and 21–22, which is the centre of a 2x2 area.
		PlayerPos = new Vector2 (21 * BlockSize, -51 * BlockSize) - Margin + new Vector2 (BlockSize / 2, -BlockSize / 2);
		Player1.transform.position = PlayerPos;
	}

	public Vector2 GetGiftPos () {
		// The integer Random.Range excludes its upper bound, so rows and columns fall in 4..49,
		// shifted the same way as the player onto a 2x2 corner.
		return new Vector2 (Random.Range (4, 50) * BlockSize, -Random.Range (4, 50) * BlockSize) - Margin + new Vector2 (BlockSize / 2, -BlockSize / 2);
	}

	private void CreateBorder (SimpleJSON.JSONArray border) {

	}

	public void GetBlock (int row, int coll) {
		_pos.x = coll * BlockSize;
		_pos.y = -row * BlockSize;

		var brick = BlockPrefab.Spawn ().GetComponent<Block> ();

		// This chained assignment moves the manager's own transform to the brick's position as
		// well.
		this.transform.position = brick.transform.position = _pos - Margin;

		brick.Init (arr [Random.Range (0, arr.Count)], row, coll, "Brick");
		brick.transform.SetParent (GameMap);

		box = null;
		box = brick.GetComponent<BoxCollider2D> ();

		box.enabled = true;
		box.size = BoxSize1;
		box.offset = BoxMargin1;


		// Storing the brick in the grid lets RecyleAll return it to the pool later.
		Blocks [row, coll] = brick;
	}

	/// <summary>
	/// Shows the protective stones that CreateStone spawned hidden, and RepairStone can be called
	/// again to show them again.
	/// </summary>
	public void RepairStone () {
		for (int i = 0; i < RocksProtect.Count; i++) {
			RocksProtect [i].gameObject.SetActive (true);
		}
	}

	private void CreateBrick (SimpleJSON.JSONArray brick) {
		for (int i = 0; i < NumRow; i++)
			for (int j = 0; j < NumCol; j++) {
				// A missing or non-numeric entry reads as 0, which matches none of the branches
				// below.
				_id = brick [i * NumCol + j].AsInt;

				// Bricks fill single cells, so each gets a one-cell collider centred on itself.
				if (_id == 24 || _id == 23 || _id == 9 || _id == 10) {
					_pos.x = j * BlockSize;
					_pos.y = -i * BlockSize;
					Blocks [i, j] = BlockPrefab.Spawn ().GetComponent<Block> ();
					Blocks [i, j].transform.position = _pos - Margin;
					Blocks [i, j].Init (_id, i, j, "Brick");
					Blocks [i, j].transform.SetParent (GameMap);
					Blocks [i, j].GetComponent<SpriteRenderer> ().sortingOrder = 0;

					box = null;
					box = Blocks [i, j].gameObject.GetComponent<BoxCollider2D> ();

					box.enabled = true;
					box.size = BoxSize1;
					box.offset = BoxMargin1;
					//box de xay gach sul
				} else if ((_id == 13 || _id == 14 || _id == 27 || _id == 28 || _id == 55 || _id == 56 || _id == 41 || _id == 42) && i % 2 == 0 && j % 2 == 0) {
					// Large tiles are placed only at an even row and an even column, so one
					// spawned block with a 2x2 collider stands for four map cells. The odd cells
					// of the same tile are skipped.
					_pos.x = j * BlockSize;
					_pos.y = -i * BlockSize;
					Blocks [i, j] = BlockPrefab.Spawn ().GetComponent<Block> ();
					Blocks [i, j].transform.position = _pos - Margin;
					Blocks [i, j].Init (_id, i, j, "Water");
					Blocks [i, j].transform.SetParent (GameMap);
					Blocks [i, j].GetComponent<SpriteRenderer> ().sortingOrder = 0;

					box = null;
					box = Blocks [i, j].gameObject.GetComponent<BoxCollider2D> ();

					box.enabled = true;
					box.size = BoxSize2;
					box.offset = BoxMargin2;
					//box nuoc
				} else if ((_id == 11 || _id == 12 || _id == 25 || _id == 26) && i % 2 == 0 && j % 2 == 0) {
					_pos.x = j * BlockSize;
					_pos.y = -i * BlockSize;
					Blocks [i, j] = BlockPrefab.Spawn ().GetComponent<Block> ();
					Blocks [i, j].transform.position = _pos - Margin;
					Blocks [i, j].Init (_id, i, j, "Stone");
					Blocks [i, j].transform.SetParent (GameMap);
					Blocks [i, j].GetComponent<SpriteRenderer> ().sortingOrder = 0;

					box = null;
					box = Blocks [i, j].gameObject.GetComponent<BoxCollider2D> ();

					box.enabled = true;
					box.size = BoxSize2;
					box.offset = BoxMargin2;
					//box da
				}
			}
	}

	private void CreateTree (SimpleJSON.JSONArray tree) {
		for (var i = 0; i < NumRow; i++)
			for (var j = 0; j < NumCol; j++) {
				_id = tree [i * NumCol + j].AsInt;
				// Trees also use the even-cell rule, draw at sorting order 2 above terrain at 0,
				// and have no collider.
				if (_id > 0 && i % 2 == 0 && j % 2 == 0) {
					_pos.x = j * BlockSize;
					_pos.y = -i * BlockSize;
					Blocks [i, j] = BlockPrefab.Spawn ().GetComponent<Block> ();
					Blocks [i, j].transform.position = _pos - Margin;
					Blocks [i, j].Init (_id, i, j, "Tree");
					Blocks [i, j].transform.SetParent (GameMap);
					Blocks [i, j].GetComponent<SpriteRenderer> ().sortingOrder = 2;
					Blocks [i, j].GetComponent<BoxCollider2D> ().enabled = false;
				}
			}
	}

	private void CreateStone (SimpleJSON.JSONArray stone) {
		// Clearing the list first keeps stones from an earlier call from piling up in it.
		RocksProtect.Clear ();
		for (var i = 0; i < NumRow; i++)
			for (var j = 0; j < NumCol; j++) {
				_id = stone [i * NumCol + j].AsInt;
				if (_id > 0 && i % 2 == 0 && j % 2 == 0) {
					_pos.x = j * BlockSize;
					_pos.y = -i * BlockSize;
					var block = BlockPrefab.Spawn ().GetComponent<Block> ();
					block.transform.position = _pos - Margin;
					block.Init (_id, i, j, "Stone");
					block.transform.SetParent (GameMap);
					// Stones start hidden and are kept only in RocksProtect, so they appear only
					// when RepairStone runs.
					block.gameObject.SetActive (false);
					block.GetComponent<SpriteRenderer> ().sortingOrder = 2;

					RocksProtect.Add (block);
				}
			}
	}

	/// <summary>
	/// Returns false when t is already in the list and true otherwise. Destroyed colliders are
	/// removed on the way, and walking backwards keeps RemoveAt from shifting entries that have not
	/// been checked yet.
	/// </summary>
	public static bool CheckExit (List<Collider2D> list, Collider2D t) {
		for (int k = list.Count - 1; k >= 0; k--) {
			var collider = list [k];
			if (collider == null) {
				list.RemoveAt (k);
			}
			if (collider == t)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Reloads the game scene. Awake then resets GameState and timeScale.
	/// </summary>
	public void Reset () {
		SceneManager.LoadScene ("GameScene");
	}

	void OnApplicationPause (bool pauseStatus) {
		// pauseStatus is ignored, so every call toggles the pause through ButtonPauseClick, and
		// only while GameState is 0.
		ButtonPauseClick (null);
	}

	public void Quit () {
		Application.Quit ();
	}

	public void CreateGift () {
		SoundController.Intance.PlayerSoundEffect (4);
		GiftPrefab.SetActive (true);
		GiftPrefab.transform.position = GetGiftPos ();
		// Integer division maps 0..629 to 0..6. Types 0 to 5 each have 100 chances in 630, and
		// type 6 has only 30, from 600 to 629.
		GiftPrefab.GetComponent<Gift> ().SetType (Random.Range (0, 630) / 100);
	}

	public void ReviveShow () {
		ReviveObj.SetActive (true);
	}

	public void BtnVideoAdsClick () {
		// Life is set to 2 only inside the video callback, and then Player1.KillPlayer runs as a
		// coroutine on this manager.
		API.ShowVideo (() => {
			Player1.Life = 2;
			StartCoroutine (Player1.KillPlayer ());
		});
	}

	public void BtnSkipClick () {
		SoundController.Intance.PlayerSoundEffect (2);
		ReviveObj.SetActive (false);
		// Skipping the revive goes to the normal game-over path, which does nothing unless
		// GameState is still 0.
		GameOver ();
	}

	public void GameOver () {
		// Disables the player and moves GameState to 2, so a later LevelComplete or pause has no
		// effect.
		if (GameState == 0) {
			Player1.enabled = false;
			Player1.CanAttack = false;
			GameState = 2;
			PopupWinGameOver.SetActive (true);
			GameBoard.Stage = PlayerPrefs.GetInt ("State");
			GameBoard.LoadListScore (GetIDLeaderboard ());

			API.ShowFull ();
			GameBoard.Show ();
		}
	}



	public void LevelComplete () {
		if (GameState == 0) {
			// The keys written here must match the ones Start reads back when the Save flag is 1.
			PlayerPrefs.SetInt ("Save", 1);
			PlayerPrefs.SetInt ("CurrentLift", Player1.Life);
			PlayerPrefs.SetInt ("CurrentLevel", Player1.Level);
			PlayerPrefs.SetInt ("HasGun", Player1.HasGun ? 1 : 0);

			GameState = 1;
			PopupWinGameOver.SetActive (true);
			GameBoard.LoadListScore (GetIDLeaderboard ());
			GameBoard.IdLeaderboard = GetIDLeaderboard ();
			GameBoard.Stage = PlayerPrefs.GetInt ("State");
			API.ShowFull ();
			GameBoard.Show ();
		}
	}

	/// <summary>
	/// Stages 1 to 99 map to their own id. Any other stage, including 0, leaves str empty.
	/// </summary>
	public string GetIDLeaderboard () {
		string str = string.Empty;
		int stage = PlayerPrefs.GetInt ("State");
		switch (stage) {
			case 1:
				str = "LEADERBOARD_ID_STATE_1";
				break;
			case 2:
				str = "LEADERBOARD_ID_STATE_2";
				break;
			case 3:
				str = "LEADERBOARD_ID_STATE_3";
				break;
			case 4:
				str = "LEADERBOARD_ID_STATE_4";
				break;
			case 5:
				str = "LEADERBOARD_ID_STATE_5";
				break;
			case 6:
				str = "LEADERBOARD_ID_STATE_6";
				break;
			case 7:
				str = "LEADERBOARD_ID_STATE_7";
				break;
			case 8:
				str = "LEADERBOARD_ID_STATE_8";
				break;
			case 9:
				str = "LEADERBOARD_ID_STATE_9";
				break;
			case 10:
				str = "LEADERBOARD_ID_STATE_10";
				break;
			case 11:
				str = "LEADERBOARD_ID_STATE_11";
				break;
			case 12:
				str = "LEADERBOARD_ID_STATE_12";
				break;
			case 13:
				str = "LEADERBOARD_ID_STATE_13";
				break;
			case 14:
				str = "LEADERBOARD_ID_STATE_14";
				break;
			case 15:
				str = "LEADERBOARD_ID_STATE_15";
				break;
			case 16:
				str = "LEADERBOARD_ID_STATE_16";
				break;
			case 17:
				str = "LEADERBOARD_ID_STATE_17";
				break;
			case 18:
				str = "LEADERBOARD_ID_STATE_18";
				break;
			case 19:
				str = "LEADERBOARD_ID_STATE_19";
				break;
			case 20:
				str = "LEADERBOARD_ID_STATE_20";
				break;
			case 21:
				str = "LEADERBOARD_ID_STATE_21";
				break;
			case 22:
				str = "LEADERBOARD_ID_STATE_22";
				break;
			case 23:
				str = "LEADERBOARD_ID_STATE_23";
				break;
			case 24:
				str = "LEADERBOARD_ID_STATE_24";
				break;
			case 25:
				str = "LEADERBOARD_ID_STATE_25";
				break;
			case 26:
				str = "LEADERBOARD_ID_STATE_26";
				break;
			case 27:
				str = "LEADERBOARD_ID_STATE_27";
				break;
			case 28:
				str = "LEADERBOARD_ID_STATE_28";
				break;
			case 29:
				str = "LEADERBOARD_ID_STATE_29";
				break;
			case 30:
				str = "LEADERBOARD_ID_STATE_30";
				break;
			case 31:
				str = "LEADERBOARD_ID_STATE_31";
				break;
			case 32:
				str = "LEADERBOARD_ID_STATE_32";
				break;
			case 33:
				str = "LEADERBOARD_ID_STATE_33";
				break;
			case 34:
				str = "LEADERBOARD_ID_STATE_34";
				break;
			case 35:
				str = "LEADERBOARD_ID_STATE_35";
				break;
			case 36:
				str = "LEADERBOARD_ID_STATE_36";
				break;
			case 37:
				str = "LEADERBOARD_ID_STATE_37";
				break;
			case 38:
				str = "LEADERBOARD_ID_STATE_38";
				break;
			case 39:
				str = "LEADERBOARD_ID_STATE_39";
				break;
			case 40:
				str = "LEADERBOARD_ID_STATE_40";
				break;
			case 41:
				str = "LEADERBOARD_ID_STATE_41";
				break;
			case 42:
				str = "LEADERBOARD_ID_STATE_42";
				break;
			case 43:
				str = "LEADERBOARD_ID_STATE_43";
				break;
			case 44:
				str = "LEADERBOARD_ID_STATE_44";
				break;
			case 45:
				str = "LEADERBOARD_ID_STATE_45";
				break;
			case 46:
				str = "LEADERBOARD_ID_STATE_46";
				break;
			case 47:
				str = "LEADERBOARD_ID_STATE_47";
				break;
			case 48:
				str = "LEADERBOARD_ID_STATE_48";
				break;
			case 49:
				str = "LEADERBOARD_ID_STATE_49";
				break;
			case 50:
				str = "LEADERBOARD_ID_STATE_50";
				break;
			case 51:
				str = "LEADERBOARD_ID_STATE_51";
				break;
			case 52:
				str = "LEADERBOARD_ID_STATE_52";
				break;
			case 53:
				str = "LEADERBOARD_ID_STATE_53";
				break;
			case 54:
				str = "LEADERBOARD_ID_STATE_54";
				break;
			case 55:
				str = "LEADERBOARD_ID_STATE_55";
				break;
			case 56:
				str = "LEADERBOARD_ID_STATE_56";
				break;
			case 57:
				str = "LEADERBOARD_ID_STATE_57";
				break;
			case 58:
				str = "LEADERBOARD_ID_STATE_58";
				break;
			case 59:
				str = "LEADERBOARD_ID_STATE_59";
				break;
			case 60:
				str = "LEADERBOARD_ID_STATE_60";
				break;
			case 61:
				str = "LEADERBOARD_ID_STATE_61";
				break;
			case 62:
				str = "LEADERBOARD_ID_STATE_62";
				break;
			case 63:
				str = "LEADERBOARD_ID_STATE_63";
				break;
			case 64:
				str = "LEADERBOARD_ID_STATE_64";
				break;
			case 65:
				str = "LEADERBOARD_ID_STATE_65";
				break;
			case 66:
				str = "LEADERBOARD_ID_STATE_66";
				break;
			case 67:
				str = "LEADERBOARD_ID_STATE_67";
				break;
			case 68:
				str = "LEADERBOARD_ID_STATE_68";
				break;
			case 69:
				str = "LEADERBOARD_ID_STATE_69";
				break;
			case 70:
				str = "LEADERBOARD_ID_STATE_70";
				break;
			case 71:
				str = "LEADERBOARD_ID_STATE_71";
				break;
			case 72:
				str = "LEADERBOARD_ID_STATE_72";
				break;
			case 73:
				str = "LEADERBOARD_ID_STATE_73";
				break;
			case 74:
				str = "LEADERBOARD_ID_STATE_74";
				break;
			case 75:
				str = "LEADERBOARD_ID_STATE_75";
				break;
			case 76:
				str = "LEADERBOARD_ID_STATE_76";
				break;
			case 77:
				str = "LEADERBOARD_ID_STATE_77";
				break;
			case 78:
				str = "LEADERBOARD_ID_STATE_78";
				break;
			case 79:
				str = "LEADERBOARD_ID_STATE_79";
				break;
			case 80:
				str = "LEADERBOARD_ID_STATE_80";
				break;
			case 81:
				str = "LEADERBOARD_ID_STATE_81";
				break;
			case 82:
				str = "LEADERBOARD_ID_STATE_82";
				break;
			case 83:
				str = "LEADERBOARD_ID_STATE_83";
				break;
			case 84:
				str = "LEADERBOARD_ID_STATE_84";
				break;
			case 85:
				str = "LEADERBOARD_ID_STATE_85";
				break;
			case 86:
				str = "LEADERBOARD_ID_STATE_86";
				break;
			case 87:
				str = "LEADERBOARD_ID_STATE_87";
				break;
			case 88:
				str = "LEADERBOARD_ID_STATE_88";
				break;
			case 89:
				str = "LEADERBOARD_ID_STATE_89";
				break;
			case 90:
				str = "LEADERBOARD_ID_STATE_90";
				break;
			case 91:
				str = "LEADERBOARD_ID_STATE_91";
				break;
			case 92:
				str = "LEADERBOARD_ID_STATE_92";
				break;
			case 93:
				str = "LEADERBOARD_ID_STATE_93";
				break;
			case 94:
				str = "LEADERBOARD_ID_STATE_94";
				break;
			case 95:
				str = "LEADERBOARD_ID_STATE_95";
				break;
			case 96:
				str = "LEADERBOARD_ID_STATE_96";
				break;
			case 97:
				str = "LEADERBOARD_ID_STATE_97";
				break;
			case 98:
				str = "LEADERBOARD_ID_STATE_98";
				break;
			case 99:
				str = "LEADERBOARD_ID_STATE_99";
				break;
		}
		return str;
	}

	/// <summary>
	/// Toggles isPause only while playing. A pause shows the popup and freezes time with timeScale
	/// 0, and a resume hides the popup and restores 1.
	/// </summary>
	public void ButtonPauseClick (Button button) {
		if (GameState == 0) {
			isPause = !isPause;
			SoundController.Intance.PlayerSoundEffect (10);
			if (isPause) {
				API.ShowFull ();
				PopupPause.SetActive (true);
				PauseText.SetActive (true);
				SoundController.Intance.PlayerSoundEffect (11);
				Time.timeScale = 0;
			} else {
				PauseText.SetActive (false);
				PopupPause.SetActive (false);
				Time.timeScale = 1;
			}
		}
	}
	public void ButtonSoundClick (Button button) {
		// 0 means on: the first branch switches sound off and stores 1, and the second switches it
		// back on.
		if (PlayerPrefs.GetInt ("OnSound") == 0) {
			ButtonSound.GetComponent<Image> ().sprite = SoundOff;
			PlayerPrefs.SetInt ("OnSound", 1);
		} else {
			ButtonSound.GetComponent<Image> ().sprite = SoundOn;
			SoundController.Intance.PlayerSoundEffect (10);
			PlayerPrefs.SetInt ("OnSound", 0);
		}
	}

	public void ButtonJoytickClick (Button button) {
		SoundController.Intance.PlayerSoundEffect (10);
		// IsJoytick 0 shows the on-screen joystick image, and 1 hides it.
		if (PlayerPrefs.GetInt ("IsJoytick") == 0) {
			PlayerPrefs.SetInt ("IsJoytick", 1);
			button.GetComponent<Image> ().sprite = JoystickOff;
			ImgJoystick.SetActive (false);
		} else {
			PlayerPrefs.SetInt ("IsJoytick", 0);
			button.GetComponent<Image> ().sprite = JoystickOn;
			ImgJoystick.SetActive (true);
		}
	}

	public void ButtonMenuClick (Button button) {
		// Same exit steps as the Escape key: recycle blocks, play the click and reset timeScale
		// before loading the State scene.
		RecyleAll ();
		SoundController.Intance.PlayerSoundEffect (10);
		Time.timeScale = 1;
		SceneManager.LoadScene ("State");
	}

	public void BtnSelectLevelClick () {
		RecyleAll ();
		SoundController.Intance.PlayerSoundEffect (10);
		Time.timeScale = 1;
		SceneManager.LoadScene ("State");
	}

	/// <summary>
	/// Unlike ButtonPauseClick this does not check GameState. It always clears the pause and sets
	/// timeScale to 1.
	/// </summary>
	public void BtnResumClick () {
		isPause = false;
		PauseText.SetActive (false);
		PopupPause.SetActive (false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Hides the joystick image while a move is in progress, and EndMove shows it again.
	/// </summary>
	public void StartMove () {
		ImgJoystick.SetActive (false);
	}

	public void EndMove () {
		ImgJoystick.SetActive (true);
	}
}
