/*
 * Mission data with a description and a gem count, plus a UnityEvent type that carries one.
 */
using System ;
using UnityEngine.Events;

[Serializable]
public class Mission
{
		public string Description;
		public int NumberOfGems;
}

public class MissionEvent : UnityEvent<Mission>
{
}
