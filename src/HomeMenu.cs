/*
 * Loads the "State" scene when the play button is clicked.
 */
using UnityEngine;

public class HomeMenu : MonoBehaviour {

	public void ButtonPlayClick()
	{
		Application.LoadLevel("State");
	}
}
