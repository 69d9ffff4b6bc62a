/*
 * Recycles instances of one prefab's component T: GetElement pops a parked instance or clones the
 * prefab under a shared root object, and ReturnElement deactivates an instance and stacks it for
 * reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ElementsPool<T> where T : MonoBehaviour
{
	Stack<T> pool;
	GameObject prefab;

	GameObject poolRoot;

	// Use this for initialization
	public ElementsPool (GameObject prefab) {
		this.pool = new Stack<T> ();
		this.prefab = prefab;

		// Names the root after the type and prefab, e.g. "Pool: Blocker , prefab: Block", so each
		// pool's clones are grouped under one object in the hierarchy.
		string poolName = poolStr + typeof(T);
		var prefabName = prefab.name;
		if(!string.IsNullOrEmpty(prefabName)) {
			poolName = string.Format("{0} , prefab: {1}", poolName, prefabName);
		}
		this.poolRoot = new GameObject (poolName);
	}
	
	public T GetElement () {
		return GetElement (null, null);
	}

	public T GetElement (Vector3? rotation, Vector3? scale) {
		if (pool.Count > 0) {
			// A reused instance keeps the transform it had when returned; rotation and scale below
			// reach only fresh clones.
			var obj = pool.Pop ();
			obj.gameObject.SetActive(true);
			return obj;
		} else {
			var obj = Object.Instantiate (prefab.GetComponent<T> (), poolRoot.transform, true);
			if(rotation != null) {
				// The rotation vector holds Euler angles.
				obj.gameObject.transform.rotation = Quaternion.Euler(rotation.Value);
			}
			if(scale != null)
			{
				obj.gameObject.transform.localScale = scale.Value;
			}
			obj.gameObject.SetActive(true);
			return obj;
		}
	}

	public void ReturnElement (T element) {
		element.gameObject.SetActive(false);
		// Nothing checks for duplicates, so an element returned twice is stacked twice and can be
		// handed out twice.
		pool.Push(element);
	}

	const string poolStr = "Pool: ";
}
