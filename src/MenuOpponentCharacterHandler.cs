/*
 * On Start, puts a random texture from availableSkins on material slot 1 of the opponent renderer.
 */
using UnityEngine;

public class MenuOpponentCharacterHandler : MonoBehaviour {

	
	public Texture[] availableSkins;
	public SkinnedMeshRenderer OpponentRenderer; 

	void Start () {
		SetMyLooks();
	}

	public void SetMyLooks()
	{
		OpponentRenderer.materials[1].mainTexture = availableSkins[Random.Range(0,availableSkins.Length)];
	}
}
