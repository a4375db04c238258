/*
 * Lets the player pick a joystick mode from a list of buttons: the clicked button's index in
 * ListModes becomes the mode, and the highlight moves to that row with a short pop-in scale.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class JoytickModeControl : MonoBehaviour {
	public RectTransform SelectObject;
	public List<RectTransform> ListModes;

	public JoytickControl Joytick;


	private void Start () {

	}

	public void ModeClick (RectTransform button) {
		// The mode comes from the button's position in ListModes, so the list order must match the
		// JoytickMode values; a button not in the list gives IndexOf's -1.
		Joytick.JoytickMode = (JoytickMode)ListModes.IndexOf (button);
		SelectObject.anchoredPosition = new Vector2 (SelectObject.anchoredPosition.x, button.anchoredPosition.y);
		SelectObject.localScale = new Vector3 (0.5f, 0.5f);
		SelectObject.DOScale (Vector3.one, 0.2f).SetEase(Ease.OutBack);
	}
}
