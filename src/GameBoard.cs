/*
 * LoadListScore refills ListUser from the given leaderboard through Social.LoadScores, with each
 * score's user ID as both ID and name; Show then writes "STAGE n" and numbered lines of name and
 * score from whatever ListUser holds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class GameBoard : MonoBehaviour {
	public int Stage;
	public string IdLeaderboard;
	public Text TxtStage, TxtScores;
	public List<ProfileUser> ListUser = new List<ProfileUser> ();

	public void LoadListScore (string id) {
		ListUser.Clear ();
		Social.LoadScores (id, (Score[] scores) => {
			foreach (Score score in scores) {
				ListUser.Add (new ProfileUser { ID = score.userID, Name = score.userID, Score = score.value.ToString () });
			}
		});
	}

	public void Show () {
		TxtStage.text = "STAGE " + Stage;
		string board = string.Empty;
		for (int i = 0; i < ListUser.Count; i++) {
			board += (i + 1) + ". " + ListUser [i].Name + " " + ListUser [i].Score + "\n";
		}
		TxtScores.text = board;
	}
}
