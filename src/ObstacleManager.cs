/*
 * Spawns one obstacle per kick at a random layer position and removes obstacles between kicks and
 * at game over. SpawnObstacleBasedOnKick destroys the tracked obstacles, then, unless the tutorial
 * state is 0, instantiates a random prefab under a chosen layer. Within each round of picks, every
 * layer is used once before any layer repeats.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

[System.Serializable]
public class Obstacle{


	public GameObject prefab;
	public bool canMove;

}




public class ObstacleManager : MonoBehaviour {


	public Obstacle[] Obstacles;
	
	public List<Transform> PositionsLayers = new List<Transform>();
	public bool isGameStarted;

	public bool isMovingRight;
	public List<GameObject> ObstacleReferences = new List<GameObject>();
	private List<int> usedValues = new List<int>();
	public bool isGameOver;
	public UnityEvent OnGameOver = new UnityEvent();
	public GameObject obstacle;
	private Transform randomPosition;


	void Start () {
		isGameOver = false;
		GameplayReferences.instance.obstaclemanager.OnGameOver.AddListener(() => {
			isGameOver = true;
			DeactivateObstacleOnEnd();
		});
		ObstacleReferences.Clear();
		usedValues.Clear();
		isGameStarted = true;
		
	}

	public void DeactivateObstacleOnEnd(){
		foreach(GameObject childs in ObstacleReferences){
			Destroy(childs.gameObject);
		}
		ObstacleReferences.Clear();
		Destroy(obstacle);
	}

	public void SpawnObstacleBasedOnKick(int goalNumber){

		DestroyALL();
		if(PreferenceManager.GetTutorialState != 0)
			SpawnObstacle();
			
	}

	public void DestroyALL(){
		if(GameplayReferences.instance.isTimerRunning == true)
		{
			if(ObstacleReferences.Count > 0)
			{
				foreach(GameObject childs in ObstacleReferences){
					Destroy(childs.gameObject);
				}
			}
		}
		else
		{
			foreach(GameObject childs in ObstacleReferences){
				Destroy(childs.gameObject);
			}
		}
	}

	private GameObject SpawnObstacle(){
		Vector3 spawnPos = GetRandomPosition();
		// GetRandomPosition stores the chosen layer in randomPosition, so it must run before this
		// line, which parents the obstacle to that layer.
		obstacle = Instantiate(Obstacles[Random.Range(0,Obstacles.Length)].prefab,spawnPos,Quaternion.identity,randomPosition);
		// Random.Range(0,2) yields 0 or 1, so half the obstacles walk; CanMove is set before the
		// new obstacle's Start reads it.
		int rand = Random.Range(0,2);
		if(rand == 0)
		{
			obstacle.GetComponent<ObstacleScript>().CanMove = true;
		}
		else
		{
			obstacle.GetComponent<ObstacleScript>().CanMove = false;
		}
		ObstacleReferences.Add(obstacle);
		
		return obstacle;
		
	}

	private Vector3 GetRandomPosition(){
		randomPosition = GetRandomLayer();
		return randomPosition.position;
	}

	private Transform GetRandomLayer(){
		int rand = UniqueRandomInt(0,PositionsLayers.Count);
		ClearUsedValuesList();
		return PositionsLayers[rand];
	}

	/// <summary>
	/// Draws again until an index outside usedValues comes up. With 3 layers, after picks 2 and 0
	/// only 1 is left; GetRandomLayer then empties the list once it is full, so a free index always
	/// remains.
	/// </summary>
	public int UniqueRandomInt(int min, int max)
	{
		int randomInt = Random.Range(min,max);
		while (usedValues.Contains(randomInt))
		{
			randomInt = Random.Range(min,max);		
		}
		usedValues.Add(randomInt);
		return randomInt;
	}
	private void ClearUsedValuesList(){
		if(usedValues.Count == PositionsLayers.Count){
			usedValues.Clear();
		}
	}


	
}
