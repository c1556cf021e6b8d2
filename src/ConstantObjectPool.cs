/*
 * Fills the shared pool with totalObjectsToPool copies of each prefab in typesToPool, in list
 * order. With a whole-number total, each type therefore owns one contiguous block of indices, and
 * PreduceIndexFromType scans that block for a free slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConstantObjectPool : ObjectPoolBase
{
    [Header("Constant Pool")]
    public List<GameObject> typesToPool = new List<GameObject>();

    public override void SetUpPool()
    {
        for (int i = 0; i < typesToPool.Count; i++)
        {
            for (int j = 0; j < totalObjectsToPool; j++)
            {
                GameObject obj = Instantiate(typesToPool[i], parentObj);
                pooledObjects.Add(obj);
                pooledObjectsUsage.Add(false);
            }
        }
    }

    // produces multiple types of the same objects, index depends on the type passed
    public int PreduceIndexFromType( int type)
    {
        // With a total of 5 and type 2, indices 10 to 14 are checked, and -1 means every one of
        // them is taken.
        int beg = ((int)totalObjectsToPool * type);
        int end = (((int)totalObjectsToPool * type) + (int)totalObjectsToPool);
        for (int i = beg; i < end; i++)
        {
            if (!IsIndexTaken(i))
                return i;
        }
        return -1;

    }
}
