using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool of copies of one prefab, found by its object's name through PoolManager. Initialize
/// makes size copies up front, switched off under this object; GetNextObject hands out a free one
/// (making another when all are out) and Recycle takes it back. A copy switched off is free; one
/// that was destroyed meanwhile is dropped.
/// </summary>
public class Pool : MonoBehaviour
{
	public GameObject prefab;
	public int size = 10;

	private List<PoolGameObject> objects = new List<PoolGameObject>();

	public void Initialize()
	{
		for (int i = 0; i < size; i++)
		{
			Recycle(MakeObject());
		}
	}

	public void Recycle(PoolGameObject poolObject)
	{
		poolObject.gameObject.SetActive(false);
		poolObject.transform.parent = transform;
	}

	private PoolGameObject MakeObject()
	{
		GameObject go = (GameObject)Instantiate(prefab);
		go.transform.parent = transform;
		PoolGameObject poolObject = go.GetComponent<PoolGameObject>();
		if (poolObject == null)
		{
			poolObject = go.AddComponent<PoolGameObject>();
		}
		poolObject.Pool = this;
		objects.Add(poolObject);
		return poolObject;
	}
}
