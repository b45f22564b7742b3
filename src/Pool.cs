using UnityEngine;

/// <summary>
/// A pool of copies of one prefab, found by its object's name through PoolManager. Initialize
/// makes size copies up front, switched off under this object, and Recycle takes one back.
/// </summary>
public class Pool : MonoBehaviour
{
	public GameObject prefab;
	public int size = 10;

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
		PoolGameObject poolObject = go.GetComponent<PoolGameObject>();
		if (poolObject == null)
		{
			poolObject = go.AddComponent<PoolGameObject>();
		}
		poolObject.Pool = this;
		return poolObject;
	}
}
