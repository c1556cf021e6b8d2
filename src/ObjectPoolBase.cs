/*
 * Holds the state that pools share: two parallel lists, where the same index names an object and
 * whether it is checked out. Subclasses fill both lists in SetUpPool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolBase : MonoBehaviour {

    [Header("Pool Base")]
    public float totalObjectsToPool;
    public Transform parentObj;
    public List<GameObject> pooledObjects = new List<GameObject>();
    public List<bool> pooledObjectsUsage = new List<bool>();

    public virtual void SetUpPool() {

    }

    public virtual void InitPool() { }

    public void ReleasePooledObj( int index)
    {
        // Puts the object back under the pool's parent in case it was moved elsewhere in the
        // hierarchy while in use.
        pooledObjects[index].transform.SetParent(parentObj);
        pooledObjectsUsage[index] = false;
    }

    public void ChoosePooledObj(int index)
    {
        pooledObjectsUsage[index] = true;
    }

    public bool IsIndexTaken( int index){


        if (pooledObjectsUsage[index])
            return true;
        return false;
    }

}
