/*
 * Tracks twelve missions whose progress counters and unlock flags live in PlayerPrefs as integers,
 * draws each one in a mission slot, and grants gems when one is completed. Gameplay code reports
 * progress through three entry points: shuriken colours passed to CheckColorDetection (missions 1
 * to 4), the count of unlocked shurikens (missions 5 to 8) and the score (missions 9 to 12).
 * Reaching a mission's threshold sets its flag to 1, fills and shows the "MissionNotifier" panel
 * and adds the mission's gems to the currency. Enabling the component redraws every slot from the
 * stored flags. Slot i of missionObject and entry i of Missions describe the same mission, so both
 * need at least twelve entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class MissionsScript : MonoBehaviour {

	//event
	public MissionEvent OnMissionCompletion = new MissionEvent();

	//gameobject references and values
	public MissionObject[] missionObject;

	//Keys
	string MISSION_ONE = "MISSION_ONE";
	string MISSION_TWO = "MISSION_TWO";
	string MISSION_THREE = "MISSION_THREE";
	string MISSION_FOUR = "MISSION_FOUR";
	string MISSION_FIVE = "MISSION_FIVE";

	/// <summary>
	/// PlayerPrefs keys for the unlock flags of missions 1 to 12; a stored 1 means unlocked, and a
	/// missing key reads as 0, which counts as locked.
	/// </summary>
	string MISSION_ONE_UNLOCKED = "MISSION_ONE_UNLOCKED";
	string MISSION_TWO_UNLOCKED = "MISSION_TWO_UNLOCKED";
	string MISSION_THREE_UNLOCKED = "MISSION_THREE_UNLOCKED";
	string MISSION_FOUR_UNLOCKED = "MISSION_FOUR_UNLOCKED";
	string MISSION_FIVE_UNLOCKED = "MISSION_FIVE_UNLOCKED";
	string MISSION_SIX_UNLOCKED = "MISSION_SIX_UNLOCKED";
	string MISSION_SEVEN_UNLOCKED = "MISSION_SEVEN_UNLOCKED";
	string MISSION_EIGHT_UNLOCKED = "MISSION_EIGHT_UNLOCKED";
	string MISSION_NINE_UNLOCKED = "MISSION_NINE_UNLOCKED";
	string MISSION_TEN_UNLOCKED = "MISSION_TEN_UNLOCKED";
	string MISSION_ELEVEN_UNLOCKED = "MISSION_ELEVEN_UNLOCKED";
	string MISSION_TWELVE_UNLOCKED = "MISSION_TWELVE_UNLOCKED";

	/// <summary>
	/// Indexed 0 to 11 in mission order, this list supplies the Description and NumberOfGems shown
	/// in slots and in the notifier; an index past its end throws.
	/// </summary>
	public List<Mission> Missions = new List<Mission>();

	//not for binding ,includes detailed descriptions of all missions
	List<MissionObject> MissionObjects = new List<MissionObject>();

	//red mission
	public int DestroyRedValue;
	//blue mission
	public int DestroyBlueValue;
	//green mission
	public int DestroyGreenValue;
	//yellow mission
	public int DestroyYellowValue;
	/// <summary>
	/// Thresholds compared by exact equality against the count passed to CheckShurikenUnlockUpdate,
	/// mapping in this order to missions 5 to 8.
	/// </summary>
	public int UnlockFiveShurikenValue;
	public int UnlockTenShurikenValue;
	public int UnlockFifteenShurikenValue;
	public int UnlockTwentyShurikenValue;
	/// <summary>
	/// Score values that complete missions 9 to 12; CheckScoreUpdate matches them exactly, so a
	/// score that jumps past a value never triggers that mission.
	/// </summary>
	public int MissionNineScoreRewardValue;
	public int MissionTenScoreRewardValue;
	public int MissionElevenScoreRewardValue;
	public int MissionTwelveScoreRewardValue;

	/// <summary>
	/// Unlock flag of mission 1; despite the Get prefix the setter writes straight to PlayerPrefs.
	/// The other UnlockedState properties follow the same pattern for missions 2 to 12.
	/// </summary>
	public int GetRedUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_ONE_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_ONE_UNLOCKED, value);
		}
	}

	public int GetBlueUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_TWO_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_TWO_UNLOCKED, value);
		}
	}

	public int GetGreenUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_THREE_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_THREE_UNLOCKED, value);
		}
	}

	public int GetYellowUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_FOUR_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_FOUR_UNLOCKED, value);
		}
	}

	public int GetFiveShurikenUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_FIVE_UNLOCKED,0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_FIVE_UNLOCKED, value);
		}
	}
	public int GetTenShurikenUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_SIX_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_SIX_UNLOCKED, value);
		}
	}
	public int GetFifteenShurikenUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_SEVEN_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_SEVEN_UNLOCKED, value);
		}
	}
	public int GetTwentyShurikenUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_EIGHT_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_EIGHT_UNLOCKED, value);
		}
	}
	public int GetMissionNineUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_NINE_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_NINE_UNLOCKED, value);
		}
	}
	public int GetMissionTenUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_TEN_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_TEN_UNLOCKED, value);
		}
	}
	public int GetMissionElevenUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_ELEVEN_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_ELEVEN_UNLOCKED, value);
		}
	}
	public int GetMissionTwelveUnlockedState {
		get{
			return PlayerPrefs.GetInt(MISSION_TWELVE_UNLOCKED, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_TWELVE_UNLOCKED, value);
		}
	}


    //gettters and setters

    public int GetMissionOneRedCount {

		// Progress counter for mission 1, read from PlayerPrefs on every access, so applying ++ to
		// it is a read followed by a write under MISSION_ONE.
		get{
			return PlayerPrefs.GetInt(MISSION_ONE, 0);
		}
		set{
			PlayerPrefs.SetInt(MISSION_ONE, value);
		}
	}

	public int GetMissionTwoBlueCount {

		get{
			return PlayerPrefs.GetInt(MISSION_TWO, 0);

		}
		set{
			PlayerPrefs.SetInt(MISSION_TWO, value);
		}
	}


	public int GetMissionThreeGreenCount {



		get{
			return PlayerPrefs.GetInt(MISSION_THREE, 0);

		}
		set{
			PlayerPrefs.SetInt(MISSION_THREE, value);
		}
	}

	public int GetMissionFourYellowCount {


		get{
			return PlayerPrefs.GetInt(MISSION_FOUR, 0);

		}
		set{
			PlayerPrefs.SetInt(MISSION_FOUR, value);
		}
	}

	public int GetMissionFiveShurikenCount {


		get{
			return PlayerPrefs.GetInt(MISSION_FIVE, 0);

		}
		set{
			PlayerPrefs.SetInt(MISSION_FIVE, value);
		}
	}

	public bool Reset;


	/// <summary>
	/// Runs on each enable, so the slots reflect progress made while the panel was hidden; the gem
	/// callback is invoked before the twelve slots are refreshed.
	/// </summary>
	void OnEnable()
	{
		ReferenceManager.instance.uiManager.InvokeGemCallBack();
		CheckIfAnyMissionIsUnlocked ();
	}
	/// <summary>
	/// Zeros the five progress counters and all twelve unlock flags, so every mission is drawn as
	/// locked and not started on the next redraw.
	/// </summary>
	void ResetAll()
	{
		GetMissionOneRedCount = 0;
		GetMissionTwoBlueCount = 0;
		GetMissionThreeGreenCount = 0;
		GetMissionFourYellowCount = 0;
		GetMissionFiveShurikenCount = 0;
		GetRedUnlockedState = 0;
		GetBlueUnlockedState = 0;
		GetGreenUnlockedState = 0;
		GetYellowUnlockedState = 0;
		GetFiveShurikenUnlockedState = 0;
		GetTenShurikenUnlockedState = 0;
		GetFifteenShurikenUnlockedState = 0;
		GetTwentyShurikenUnlockedState = 0;
		GetMissionNineUnlockedState = 0;
		GetMissionTenUnlockedState = 0;
		GetMissionElevenUnlockedState = 0;
		GetMissionTwelveUnlockedState = 0;
	}

	/// <summary>
	/// Redraws slot 0 from its flag: exactly 1 gives the unlocked look, and any other value counts
	/// as locked. CheckMissionTwo to CheckMissionTwelve repeat this for slots 1 to 11 with their
	/// own flags.
	/// </summary>
	void CheckMissionOne()
	{
		if (GetRedUnlockedState == 1) {
			UnlockMission(0);
		} else {
			// The texts are filled before the locked look is applied, because LockedMission
			// changes only the sprite and the number label.
			SetMissionData(0, missionObject[0].description, missionObject[0].GemsCount);
			LockedMission (0);
		}
	}
	void CheckMissionTwo()
	{
		if (GetBlueUnlockedState == 1) {
			UnlockMission(1);
		} else {
			SetMissionData(1, missionObject[1].description, missionObject[1].GemsCount);
			LockedMission (1);
		}
	}
	void CheckMissionThree()
	{
		if (GetGreenUnlockedState == 1) {
			UnlockMission(2);
		} else {
			SetMissionData(2, missionObject[2].description, missionObject[2].GemsCount);
			LockedMission (2);
		}
	}
	void CheckMissionFour()
	{
		if (GetYellowUnlockedState == 1) {
			UnlockMission(3);
		} else {
			SetMissionData(3, missionObject[3].description, missionObject[3].GemsCount);
			LockedMission (3);
		}
	}

	void CheckMissionFive()
	{
		if (GetFiveShurikenUnlockedState == 1) {
			UnlockMission (4);
		} else {
			SetMissionData(4, missionObject[4].description, missionObject[4].GemsCount);
			LockedMission (4);
		}
	}
	void CheckMissionSix()
	{
		if (GetTenShurikenUnlockedState == 1) {
			UnlockMission (5);
		} else {
			SetMissionData(5, missionObject[5].description, missionObject[5].GemsCount);
			LockedMission (5);
		}
	}
	void CheckMissionSeven()
	{
		if (GetFifteenShurikenUnlockedState == 1) {
			UnlockMission (6);
		} else {
			SetMissionData(6, missionObject[6].description, missionObject[6].GemsCount);
			LockedMission (6);
		}
	}
	void CheckMissionEight()
	{
		if (GetTwentyShurikenUnlockedState == 1) {
			UnlockMission (7);
		} else {
			SetMissionData(7, missionObject[7].description, missionObject[7].GemsCount);
			LockedMission (7);
		}
	}
	void CheckMissionNine()
	{
		if (GetMissionNineUnlockedState == 1) {
			UnlockMission (8);
		} else {
			SetMissionData(8, missionObject[8].description, missionObject[8].GemsCount);
			LockedMission (8);
		}
	}
	void CheckMissionTen()
	{
		if (GetMissionTenUnlockedState == 1) {
			UnlockMission (9);
		} else {
			SetMissionData(9, missionObject[9].description, missionObject[9].GemsCount);
			LockedMission (9);
		}
	}
	void CheckMissionEleven()
	{
		if (GetMissionElevenUnlockedState == 1) {
			UnlockMission (10);
		} else {
			SetMissionData(10, missionObject[10].description, missionObject[10].GemsCount);
			LockedMission (10);
		}
	}
	void CheckMissionTwelve()
	{
		if (GetMissionTwelveUnlockedState == 1) {
			UnlockMission (11);
		} else {
			SetMissionData(11, missionObject[11].description, missionObject[11].GemsCount);
			LockedMission (11);
		}
	}

	/// <summary>
	/// Runs the twelve checks in slot order; if an index is past the end of missionObject or
	/// Missions, the exception stops the remaining slots from being drawn.
	/// </summary>
	void CheckIfAnyMissionIsUnlocked()
	{
		CheckMissionOne ();
		CheckMissionTwo ();
		CheckMissionThree ();
		CheckMissionFour ();
		CheckMissionFive ();
		CheckMissionSix ();
		CheckMissionSeven ();
		CheckMissionEight ();
		CheckMissionNine ();
		CheckMissionTen ();
		CheckMissionEleven ();
		CheckMissionTwelve ();
	}

	/// <summary>
	/// Locked look: the locked sprite plus the mission number as text. The description and gem text
	/// written just before by SetMissionData stay visible.
	/// </summary>
	void LockedMission(int index)
	{
		missionObject [index].MissionImage.sprite = missionObject [index].MissionLockedSprite;
		missionObject [index].missionNumber.text = missionObject [index].MissionNumber.ToString ();
	}
	/// <summary>
	/// Unlocked look: unlocked sprite, number label blanked to a single space, gem text turned
	/// black and the description rewritten from Missions. The gem text's content is left as it was.
	/// </summary>
	void UnlockMission(int index)
	{
		missionObject [index].MissionImage.sprite = missionObject [index].MissionUnlockedSprite;
		missionObject [index].missionNumber.text = " ";
		missionObject [index].GemsCount.color = Color.black;
		missionObject [index].description.text = Missions[index].Description;
	}

	/// <summary>
	/// Fires only when the red counter equals DestroyRedValue exactly. CheckColorDetection stops
	/// incrementing at the target, so equality is reached once. With a target of 10, the hit that
	/// moves the counter from 9 to 10 unlocks and pays out, and later red hits change nothing. The
	/// notifier's texts are set before the panel is activated, so it appears already filled.
	/// Missions two to four follow the same steps with their own counter and index.
	/// </summary>
	public void SetMissionOneUnlock()
	{
		if (GetMissionOneRedCount == DestroyRedValue) {
			GetRedUnlockedState = 1;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text =  Missions[0].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions[0].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			// The flag set above keeps the slot unlocked on later redraws; the payout itself is
			// not recorded separately.
			UpgradeGemsAfterMissionUnlock (Missions[0].NumberOfGems);
		}
	}

	public void SetMissionTwoUnlock()
	{
		if (GetMissionTwoBlueCount == DestroyBlueValue) {
			GetBlueUnlockedState = 1;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text =  Missions[1].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions[1].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[1].NumberOfGems);
		}
	}

	public void SetMissionThreeUnlock()
	{
		if (GetMissionThreeGreenCount == DestroyGreenValue) {
			GetGreenUnlockedState = 1;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text =  Missions[2].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions[2].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[2].NumberOfGems);
		}
	}

	public void SetMissionFourUnlock()
	{
		if (GetMissionFourYellowCount == DestroyYellowValue) {
			GetYellowUnlockedState = 1;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text =  Missions[3].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions[3].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[3].NumberOfGems);
		}
	}


	public void OnBackButton()
	{
		ReferenceManager.instance.uiManager.OnBackButton ();
	}

	/// <summary>
	/// Opens the panel registered under "Store" in the UI manager.
	/// </summary>
	public void OnCoinsIcon()
	{
		ReferenceManager.instance.uiManager.ActivatePanel("Store");
	}

	/// <summary>
	/// Every mission pays out through this method, which passes the amount straight to the currency
	/// manager.
	/// </summary>
	public void UpgradeGemsAfterMissionUnlock(int gems)
	{
		ReferenceManager.instance.currencyManager.AddToCurrency (gems);
	}

	/// <summary>
	/// Copies the description and gem amount of mission no into the given labels; no is an index
	/// into Missions, so 0 is mission 1.
	/// </summary>
	public void SetMissionData(int no, Text description, Text gems)
	{
		description.text = Missions [no].Description;
		gems.text = Missions [no].NumberOfGems.ToString();
	}
	 
	/// <summary>
	/// Handles missions 5 to 8 from the count of unlocked shurikens. The else-if chain lets only
	/// the first matching threshold fire: if the five and ten thresholds were both 5, a count of 5
	/// would unlock mission 5 only. A count matching no threshold does nothing. With thresholds 5,
	/// 10, 15 and 20, a count of 15 sets the fifteen flag, shows Missions[6] and pays its gems.
	/// </summary>
	public void CheckShurikenUnlockUpdate(int UnlockShurikensCount)
	{
		if (UnlockShurikensCount == UnlockFiveShurikenValue) {
			GetFiveShurikenUnlockedState = 1;
			// Logs the reward being shown; the branches for missions 5 to 7 log, and the
			// twenty-shuriken branch does not.
			Debug.Log ("NumberOfGems" + Missions [4].NumberOfGems + "Description" + Missions [4].Description);
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text = Missions [4].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions [4].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[4].NumberOfGems);
		} else if (UnlockShurikensCount == UnlockTenShurikenValue) {
			GetTenShurikenUnlockedState = 1;
			Debug.Log ("NumberOfGems" + Missions [5].NumberOfGems + "Description" + Missions [5].Description);
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text = Missions [5].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions [5].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[5].NumberOfGems);
		} else if (UnlockShurikensCount == UnlockFifteenShurikenValue) {
			GetFifteenShurikenUnlockedState = 1;
			Debug.Log ("NumberOfGems" + Missions [6].NumberOfGems + "Description" + Missions [6].Description);
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text = Missions [6].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions [6].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[6].NumberOfGems);
		} else if (UnlockShurikensCount == UnlockTwentyShurikenValue) {
			GetTwentyShurikenUnlockedState = 1;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text = Missions [7].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions [7].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[7].NumberOfGems);
		}
	}
	//missions 9 to 12
	public void CheckScoreUpdate(int score)
	{
		// Each mission is checked on its own and needs its flag still at 0, so a repeated score
		// cannot pay twice. If two thresholds share a value, both missions unlock and pay in one
		// call, and the notifier ends up showing the later mission's texts.
		if (score == MissionNineScoreRewardValue && GetMissionNineUnlockedState == 0) {
			GetMissionNineUnlockedState = 1;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text =  Missions[8].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions[8].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[8].NumberOfGems);
		}
		if (score == MissionTenScoreRewardValue && GetMissionTenUnlockedState == 0) {
			GetMissionTenUnlockedState = 1;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text =  Missions[9].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions[9].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[9].NumberOfGems);
		}
		if (score == MissionElevenScoreRewardValue && GetMissionElevenUnlockedState == 0) {
			GetMissionElevenUnlockedState = 1;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text =  Missions[10].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions[10].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[10].NumberOfGems);
		}
		if (score == MissionTwelveScoreRewardValue && GetMissionTwelveUnlockedState == 0) {
			GetMissionTwelveUnlockedState = 1;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().NoOfGemsText.text =  Missions[11].NumberOfGems.ToString();
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].GetComponent<MissionNotifier> ().Description.text = Missions[11].Description;
			ReferenceManager.instance.uiManager.PanelsRerefences ["MissionNotifier"].SetActive (true);
			UpgradeGemsAfterMissionUnlock (Missions[11].NumberOfGems);
		}
	}

	/// <summary>
	/// Entry point for missions 1 to 4. A colour counter rises only while it is below its target,
	/// so it stops at the target and never goes past. Each increment is followed by the matching
	/// unlock check, which pays out only on the call that lands exactly on the target. Any other
	/// colour value changes nothing.
	/// </summary>
	public void CheckColorDetection(Constants.ShurikenColor color)
	{
		if (color == Constants.ShurikenColor.Red && GetMissionOneRedCount < DestroyRedValue ) {
			GetMissionOneRedCount++;
			SetMissionOneUnlock ();
		} 
		if(color == Constants.ShurikenColor.Blue && GetMissionTwoBlueCount < DestroyBlueValue ) {
			GetMissionTwoBlueCount++;
			SetMissionTwoUnlock ();
		} 
		if (color == Constants.ShurikenColor.Green && GetMissionThreeGreenCount < DestroyGreenValue ) {
			GetMissionThreeGreenCount++;
			SetMissionThreeUnlock ();

		} 
		if (color == Constants.ShurikenColor.Yellow && GetMissionFourYellowCount < DestroyYellowValue ) {
			GetMissionFourYellowCount++;
			SetMissionFourUnlock ();
		}
	}
}
