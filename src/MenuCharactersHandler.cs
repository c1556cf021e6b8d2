/*
 * Dresses a character model in GameManager's team colours and textures each time it is enabled:
 * slot 0 takes the short colour, slot 1 the skin texture, and slot 2 the shirt colour and texture.
 * Opponents use the away colours and others the own colours. Obstacles in menus wear the away skin
 * and shirt; other obstacles get a random skin from availableSkins.
 */
using UnityEngine;

public class MenuCharactersHandler : MonoBehaviour {

	public bool isObstacle;
	public bool isMenuCharacter;
	public bool isOpponent = true;
	public Texture[] availableSkins;

	private SkinnedMeshRenderer myRender;
	private Animator anim;

	void OnEnable(){
		anim = GetComponentInChildren<Animator>();
		myRender = GetComponentInChildren<SkinnedMeshRenderer>();
		SetMyLooks();
		
	}

	public void SetMyLooks()
	{

		
		if(isOpponent)
		{
			myRender.materials[0].color = GameManager.instance.AwayShortColor;
			myRender.materials[2].color = GameManager.instance.AwayShirtColor;
		}
		else
		{
			myRender.materials[0].color = GameManager.instance.OwnShortColor;
			myRender.materials[2].color = GameManager.instance.OwnShirtColor;
		}
	
		// Shared shirt texture; the menu-obstacle branch swaps in the away shirt.
		myRender.materials[2].mainTexture = GameManager.instance.ShirtTexture;
		
		if(isObstacle)
		{
			if(isMenuCharacter)
			{
				myRender.materials[1].mainTexture = GameManager.instance.AwaySkinTexture;
				myRender.materials[2].mainTexture = GameManager.instance.AwayShirtTexture;
			}
			else
				myRender.materials[1].mainTexture = availableSkins[Random.Range(0,availableSkins.Length)];
		}
		else
		{
			myRender.materials[2].mainTexture = GameManager.instance.ShirtTexture;
			myRender.materials[1].mainTexture = GameManager.instance.SkinTexture;	
		}
		
	}

	

}
