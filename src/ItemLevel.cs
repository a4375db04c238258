/*
 * Serves as one level-select button. SetLevel stores the level, shows its number and wires up the
 * click. The click saves the level under two keys, loads GameScene and plays the start sound when
 * sound is on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemLevel : MonoBehaviour {
	public int Level;
	public Text TxtLevel;
	// Use this for initialization
	void Start () {
	
	}
	public void SetLevel (int _Level)
	{
		Level = _Level;
		TxtLevel.text = _Level.ToString();
		GetComponent<Button>().onClick.AddListener(LevelClick);
	}
	public void LevelClick ()
	{  
		PlayerPrefs.SetInt ("State", Level);
		PlayerPrefs.SetInt("LevelStage", Level);
		SceneManager.LoadScene ("GameScene");
		if (PlayerPrefs.GetInt ("OnSound") == 0) {
			if (SoundController.Intance != null) {
				SoundController.Intance.AudioStartGame.Play ();
			}
		}
	}
}
