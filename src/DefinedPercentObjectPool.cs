/*
 * Fills the shared pool with a share of totalObjectsToPool for each prefab, where each share is
 * set by that prefab's percentOfTotal.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TypeAndAmount
{
    public GameObject obsType;
    public int percentOfTotal;
}

public class DefinedPercentObjectPool : ObjectPoolBase {
    [Header("Defined Percent Pool")]
    public List<TypeAndAmount> prefabAndPercent = new List<TypeAndAmount>();

    public override void SetUpPool()
    {
        for (int i = 0; i < prefabAndPercent.Count; i++)
        {
            // The division is done in float, so a total of 200 at 30 percent gives 2 × 30 = 60
            // copies, while a total of 150 at 15 percent gives 22.5, which the loop's cast cuts to
            // 22.
            float totalObjectsToPoolWrtPerc = ((totalObjectsToPool/100) * prefabAndPercent[i].percentOfTotal );
            for (int j = 0; j < (int)totalObjectsToPoolWrtPerc; j++)
            {
                GameObject obj = Instantiate(prefabAndPercent[i].obsType, parentObj);
                pooledObjects.Add(obj);
                pooledObjectsUsage.Add(false);
            }
        }
    }

}
