/*
 * Yields once per frame until the given real seconds pass, so the wait ignores Time.timeScale,
 * even when it is zero.
 */
using UnityEngine;
using System.Collections;

public class CustomRoutineHandler  {

    public static IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}
