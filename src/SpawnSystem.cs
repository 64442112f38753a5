/*
 * Places spawn point prefabs as children of this object, skipping any position where a sphere of
 * checkRadius overlaps layerMaskObstacle. Points go in singly or as a line: one call to
 * CreateSpawnPointsOnLine remembers the start, and the next fills the line to its end. Deletion
 * uses DestroyImmediate, which also works in the editor outside play mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnSystem : MonoBehaviour {

	public GameObject spawnPointPrefab;
	public LayerMask layerMaskForSpawn;
	public LayerMask layerMaskSpawnPoint;
	public LayerMask layerMaskObstacle;
	public float checkRadius;
	public TypeSpawn typeSpawn;
	public int countSpawnPointOnLine;
	public float sizeSpawnObject;
	[HideInInspector]
	public bool isFirstPoint;

	private Vector3 firstSpawnPoint;
	private Vector3 lastSpawnPoint;

	public List<GameObject> spawnPointList = new List<GameObject>();

	void Start () {
	
	}

	public void CreateSpawnPoint(Vector3 spawnPoint)
	{
		if (!Physics.CheckSphere(spawnPoint, checkRadius, layerMaskObstacle))
		{
			GameObject newPoint = Instantiate(spawnPointPrefab, spawnPoint, Quaternion.identity) as GameObject;
			newPoint.transform.parent = transform;
			spawnPointList.Add(newPoint);
		}
	}

	public void CreateSpawnPointsOnLine(Vector3 spawnPoint)
	{
		// True means the next call starts a new line; CancelSpawnPointOnLine puts it back into
		// that state.
		if (isFirstPoint) // если это первая точка, то просто добавляем
		{
			firstSpawnPoint = spawnPoint;
			CreateSpawnPoint(firstSpawnPoint);
			isFirstPoint = false;
		}
		else // иначе вычисляем вектор, создаем линию точек
		{
			lastSpawnPoint = spawnPoint;
			float distance = (lastSpawnPoint - firstSpawnPoint).magnitude;
			Vector3 lenVector = (lastSpawnPoint - firstSpawnPoint).normalized;

			// Points are spaced evenly, so 5 points over 8 units sit 2 units apart. The loop
			// starts at i=1 because the start point was made on the first call, so the last point
			// lands on the end position.
			float distanceBetweenPoints = distance/(countSpawnPointOnLine-1);

			Debug.Log(distance);
			Debug.Log(distanceBetweenPoints);

			for (int i=1; i<countSpawnPointOnLine; i++)
			{
				Vector3 newPoint = firstSpawnPoint + (lenVector * distanceBetweenPoints * i);
				CreateSpawnPoint(newPoint);
			}

			isFirstPoint = true;
		}
	}

	public void CancelSpawnPointOnLine()
	{
		isFirstPoint = true;
	}

	public void DeleteSelectedSpawnPoint(GameObject _spawnPoint)
	{
		spawnPointList.Remove(_spawnPoint);
		DestroyImmediate(_spawnPoint);
	}

	public void DeleteAllSpawns()
	{
		foreach (GameObject g in spawnPointList)
		{
			DestroyImmediate(g);
		}

		spawnPointList.Clear();
	}

	public void HideSpawnPoint()
	{
		foreach (GameObject g in spawnPointList)	
				g.GetComponent<MeshRenderer>().enabled = false;
	}

}
