/*
 * Every timeSpawn seconds, picks a random prefab and spawns it with chance spawnerPercentual at a
 * random x from -2 to 2.1, on the spawner's y and z. The timer resets even when nothing spawns.
 */
using UnityEngine;

public class	Spawner : MonoBehaviour {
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
