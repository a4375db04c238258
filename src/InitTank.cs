/*
 * Parents itself under the game map and recycles itself one second after each enable.
 */
using UnityEngine;

public class InitTank : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		this.transform.SetParent (ManagerController.Instance.GameMap);
	}
	
	void OnEnable () {
		Invoke ("Hide", 1);
	}

	void Hide ()
	{
		gameObject.Recycle ();
	}
}
