/*
 * Drives one ball button in the shop. Start reports its index to the shop handler, sets locked or
 * unlocked sprites and hooks the click. Clicking a locked ball selects it and shows the selected
 * border.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBallHandler : MonoBehaviour {

	public int myIndex;
	public bool UnlockByDefault;
	public FootballsShopHandler ShopHandler;
	public Image BGImage;
	public Image BorderImage;
	public Sprite CurrentlySelectedBorder;
	public Sprite UnlockedBorder;
	public Sprite UnlockedBG;
	public Sprite LockedBG;
	
	
	void Start () {
		ShopHandler.OnSelection(myIndex);
		SetBallStatusOnStart();
		GetComponent<Button>().onClick.AddListener(()=>{
			OnSelection();
		});
			
	}

	void SetBallStatusOnStart(){
		if(UnlockByDefault)
		{
	
			BGImage.sprite = UnlockedBG;
			BorderImage.sprite = UnlockedBorder;
		}
		else
		{
			
			BGImage.sprite = LockedBG;
			BorderImage.sprite = UnlockedBorder;
		}
			
	}

	void OnSelection() {
		if(!UnlockByDefault)
		{
			ShopHandler.OnSelection(myIndex);
			// Switching the buy button off and on reruns its OnDisable and OnEnable, even if it
			// was already shown.
			ShopHandler.DirectBuyButton.SetActive(false);
			BorderImage.enabled = true;
			BorderImage.sprite = CurrentlySelectedBorder;
			ShopHandler.DirectBuyButton.SetActive(true);
			
		}
		
	}
}
