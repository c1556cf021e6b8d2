/*
 * Chooses where the ball is placed. Until hasPlayedAnimation is set, it always returns the fifth
 * position. After that, it picks an index not yet used and clears the record once every index has
 * been used. With 5 positions, each one appears once in every 5 picks.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallRandomPositionsManager : MonoBehaviour
{
    public BallEffectAnimation ballEffectAnimation;

    private bool isFirstTime = true;
    public List<Transform> Positions = new List<Transform>();
    private List<int> usedValues = new List<int>();

    public Transform GetRandomPosition()
    {
        if (!GameManager.instance.hasPlayedAnimation)
        {
           return Positions[4]; 

        }
        else
        {
            int randomPosition = UniqueRandomInt(0, Positions.Count);
            // Clearing right after a full round keeps UniqueRandomInt from looping forever.
            ClearUsedValuesList();
            return Positions[randomPosition];
        }

    }

    public int UniqueRandomInt(int min, int max)
    {
        int randomInt = Random.Range(min, max);
        while (usedValues.Contains(randomInt))
        {
            randomInt = Random.Range(min, max);
        }
        usedValues.Add(randomInt);
        return randomInt;
    }

    private void ClearUsedValuesList()
    {
        if (usedValues.Count == Positions.Count)
        {
            usedValues.Clear();
        }
    }
}
