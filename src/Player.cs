using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour {
	public int Life = 3;
	public int Level;
	public bool HasGun;
	public int MaxNumBullet = 1;
	public int NumBullet = 1;
	public bool CanAttack = true;
	public List<Sprite> LevelSprites;

	public void ChangeAnimation () {
		GetComponent<SpriteRenderer> ().sprite = LevelSprites [Level];
	}

	/// <summary>
	/// The player's death: one life goes. With lives left the player respawns at the start after
	/// a short wait; without, the revive is offered once, then the game is over.
	/// </summary>
	public IEnumerator KillPlayer () {
		ManagerController manager = ManagerController.Instance;
		Life--;
		CanAttack = false;
		if (Life >= 0) {
			manager.LifeView.text = Life.ToString ();
			yield return new WaitForSeconds (1);
			manager.SetPlayerPos ();
			manager.ReviveObj.SetActive (false);
			CanAttack = true;
		} else if (!manager.IsVideoAds) {
			manager.IsVideoAds = true;
			manager.ReviveShow ();
		} else {
			manager.GameOver ();
		}
	}
}
