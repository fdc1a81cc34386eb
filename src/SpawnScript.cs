/*
 * Builds a fixed pool of maxAliveCount villager copies in Start, inactive and with their chase
 * goal set. Every spawnDelay seconds it activates the first inactive one at a spawn point that
 * alternates between two. When all are active, nothing spawns that round and the spawn point does
 * not switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnScript : MonoBehaviour {
	public GameObject original;
	List<GameObject> pooledObjects;
	public GameObject villagerChaseGoal;
	public Transform SpawnPoint1;
	public Transform SpawnPoint2;
	Transform activeSpawnPoint;
	public float spawnDelay = 5;
	public int maxAliveCount = 10;

	// Use this for initialization
	void Start () {
		pooledObjects = new List<GameObject>();
		for (int i = 0; i < maxAliveCount; i++)
		{
			GameObject obj = Instantiate(original);
			obj.SetActive(false);
			VillagerController villager = obj.GetComponent<VillagerController>();
			villager.goal =  villagerChaseGoal.transform;
			pooledObjects.Add(obj);
		}
		activeSpawnPoint = SpawnPoint1;
		StartCoroutine(Spawner());
	}
	
	public GameObject GetPooledObject()
	{
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}
		return null;
	}

	IEnumerator Spawner()
	{
		// The flag is read only once per spawnDelay, so disabling the component ends the loop
		// after the current wait.
		while(enabled)
		{
			GameObject obj = GetPooledObject();
			
			if(obj != null){
				obj.transform.position = activeSpawnPoint.position ;
				obj.SetActive(true);
				if(activeSpawnPoint == SpawnPoint1)
					activeSpawnPoint = SpawnPoint2;
				else
					activeSpawnPoint = SpawnPoint1;
			}
			yield return new WaitForSeconds(spawnDelay);
		}
	}
}
