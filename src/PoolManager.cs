/*
 * Prebuilds pooledAmount inactive copies of one prefab in Start and hands out whichever copy is
 * inactive; callers activate a copy to use it and deactivate it to give it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour
{
	public static PoolManager current;
	public GameObject pooledObject;
	public int pooledAmount = 20;
	public bool canGrow;

	private List<GameObject> pooledObjects;

	void  Awake()
	{
		current = this;

	}

	// Use this for initialization
	void  Start ()
	{
		 pooledObjects = new List<GameObject>();
		for(int i = 0;i<pooledAmount;i++)
		{
			GameObject t_obj=(GameObject)Instantiate(pooledObject);
			t_obj.SetActive(false);
			pooledObjects.Add(t_obj);
		}
	}

	public GameObject GetPooledObject()
	{
		for(int i = 0;i<pooledObjects.Count;i++)
		{
			if(!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}
		// When every copy is active, canGrow adds a fresh copy without deactivating it first;
		// without canGrow the caller gets null.
		if(canGrow)
		{
			GameObject t_obj=(GameObject)Instantiate(pooledObject);
			pooledObjects.Add(t_obj);
			return t_obj;
		}
		return null;
	}

}
