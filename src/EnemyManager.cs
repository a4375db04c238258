/*
 * Spawns the initial-tank prefab from the pool on the first Update and then every SpawnTime
 * seconds of scaled time, half a block into a top-row cell at columns 0, 26 and 52 in turn.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {
	public static EnemyManager Instance;
	public float SpawnTime = 3;
	// Enemies appear at these columns of the top row, in turn.
	int[] _spawnCols = { 0, 26, 52 };
	int _next;
	float _timer;

	void Awake () {
		Instance = this;
	}

	void Update () {
		_timer -= Time.deltaTime;
		if (_timer > 0) {
			return;
		}
		_timer = SpawnTime;
		ManagerController manager = ManagerController.Instance;
		GameObject flash = manager.InitTankPrefab.Spawn ();
		flash.transform.position = new Vector2 (_spawnCols [_next] * manager.BlockSize, 0) - manager.Margin + new Vector2 (manager.BlockSize / 2, -manager.BlockSize / 2);
		_next = (_next + 1) % _spawnCols.Length;
	}
}
