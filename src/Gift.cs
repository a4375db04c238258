/*
 * Shows a gift sprite chosen by index from ManagerController.Instance.ImgsGift, and hides the gift
 * 20 seconds after each enable.
 */
using UnityEngine;

public class Gift : MonoBehaviour {
	public int IdGift;
	void OnEnable(){
		CancelInvoke ("UnActive");
		Invoke ("UnActive", 20);
	}
	public void UnActive(){
		this.gameObject.SetActive (false);
	}
	public void SetType(int type){
		IdGift = type;
		GetComponent<SpriteRenderer> ().sprite = ManagerController.Instance.ImgsGift [IdGift];
	}
}
