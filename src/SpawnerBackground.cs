/*
 * Same timed spawning as Spawner: every timeSpawn seconds, one random prefab may appear, with
 * chance spawnerPercentual, at x between -2 and 2.1. The timer restarts whether or not it spawned.
 */
using UnityEngine;

public class	SpawnerBackground : MonoBehaviour {
	public GameObject[]	objects;
	public float	spawnerPercentual;
	public  float	timeSpawn;
	private float	tSpawn;

	private void	Start() {

	}
	private void	Update() {
		tSpawn += Time.deltaTime;
		if (tSpawn > timeSpawn) {
			int	objectIndex = Random.Range(0, objects.Length);
			float posSpawn = Random.Range(-2f, 2.1f);
			if (Random.Range(0f, 1f) < spawnerPercentual && objects[objectIndex] != null)
				Instantiate(objects[objectIndex], new Vector3(posSpawn, transform.position.y, transform.position.z), Quaternion.identity);
			tSpawn = 0;
		}	
	}
}
