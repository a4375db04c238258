/*
 * Serializable record holding a user's ID, name and score, all as strings.
 */
using UnityEngine;
using System;

[Serializable]
public class ProfileUser
{
	public string ID;
	public string Name ;
	public string Score;
}
