/*
 * Awake stores the instance in Intance; PlayerSoundEffect plays Effects[i], throwing if i is out
 * of range.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundController : MonoBehaviour {
	public static SoundController Intance;
	public AudioSource AudioStartGame;
	public List<AudioSource> Effects;

	void Awake () {
		Intance = this;
	}

	public void PlayerSoundEffect (int i) {
		Effects [i].Play ();
	}
}
