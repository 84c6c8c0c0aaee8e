/*
 * Counts collected, missed and golden nuts through EventDelegateManager events. When the collected
 * count reaches RequiredNuts, it removes the remaining nuts and runs a timed win sequence. That
 * sequence raises GameOver, scores the run, swaps cameras and scenery, stores the score and stars
 * for the level-complete screen, and loads the finish scene after the level named "36". LevelLoss
 * runs the losing path: the lost animation, success set to false, the LevelComplete object and
 * GameOver.
 */
using UnityEngine;
using System.Collections;

public class LevelSettings : MonoBehaviour {


	public int NumberOfNutsInLevel=3;
 	public int RequiredNuts=3;
	/// <summary>
	/// Counts every nut that is gone, whether it was collected or missed.
	/// </summary>
	int GoneNuts;
	int intNutsMissed;
	[HideInInspector]
	public int intNutsCollected;
	[HideInInspector]
	int
		intGoldenNuts;
	public GameObject SqCamera;
	float StartTime;
	
	/// <summary>
	/// Set in Start, so the last LevelSettings to start is the one stored here.
	/// </summary>
	public static LevelSettings instance;
	
	// Use this for initialization
	void Start () {
		instance=this;
		EventDelegateManager.onNutCollected+=NutsCollected;
		EventDelegateManager.onNutMissed+=NutsMissed;
		EventDelegateManager.onGoldNutsCollected+=GoldenNutCollected;
		StartTime=Time.time;
	}
	
	void OnDisable(){
		EventDelegateManager.onNutCollected-=NutsCollected;
		EventDelegateManager.onNutMissed-=NutsMissed;
		EventDelegateManager.onGoldNutsCollected-=GoldenNutCollected;
	}
	
	
	public void NutsCollected(){
		GoneNuts++;
		intNutsCollected++;
		UpdateWinOrLoss();
	}
	
	public void NutsMissed(){
		GoneNuts++;
		intNutsMissed++;

		UpdateWinOrLoss();
	}
	
	void UpdateWinOrLoss(){
		// The count rises one at a time, so only the call that makes it exactly equal RequiredNuts
		// starts GameWin. Later collections go past the target and do not start it again.
		if( RequiredNuts == intNutsCollected){
			GameObject[] nuts = GameObject.FindGameObjectsWithTag("Nuts");
			foreach (GameObject nut in nuts) {
				// The Unity null check skips any object that was already destroyed.
				if(nut)
					Destroy(nut);				
			}
 			nuts = GameObject.FindGameObjectsWithTag("NutsX");
			foreach (GameObject nut in nuts) {
				if(nut)
					Destroy(nut);				
			}
			StartCoroutine(GameWin());
		}
	}
	
	public void LevelLoss(){
		Squirrel.instance.PlayLostAnimation();
		QualatraLevelCompleted.LevelCompleted.success=false;
		Instantiate(Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="LevelComplete").obj);
		GameObject[] nuts = GameObject.FindGameObjectsWithTag("Nuts");
		foreach (GameObject nut in nuts) {
			if(nut)
				Destroy(nut);				
		}
		EventDelegateManager.GameOver();
	}
	
	IEnumerator GameWin(){
		yield return new WaitForSeconds(1);
		EventDelegateManager.GameOver();
		// Score: 3000 for each golden nut, 200 for each collected nut, and 50 for each second left
		// of 60. The time is measured after the 1 s wait. With 2 golden nuts, 3 collected and 40 s
		// elapsed, the score is 6000+600+1000=7600. A run over 60 s gets no time bonus.
		int TotlScore=intGoldenNuts * 3000;
		TotlScore+=intNutsCollected*200;
		
		float	t= 60f-( Time.time-StartTime);
		if(t>0){
			TotlScore+=(int)(t*50f);
		}
		Squirrel.instance.PlayWinAnimation();
		SqCamera.SetActive(true);
		Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="HUDCamera").obj.SetActive(false);
		
		StartCoroutine(chatClerDepth());
		
		MyAudioManager.PayClip(Squirrel.instance.NutCollectedSound);
		
		Squirrel.instance.isGameOver=true;
		
		yield return new WaitForSeconds(2.0f);
		Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="HUDCamera").obj.SetActive(false);
		SqCamera = Squirrel.instance.transform.Find("Camera").gameObject;
		SqCamera.SetActive(false);

		
		Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="FallingNuts").obj.SetActive(true);
		GameObject.Find("bg_home_front").SetActive(false);
		Squirrel.instance.gameObject.SetActive(false);
	scrollbar	Sb=FindObjectOfType<scrollbar>();
		if(GameObject.Find("GroupGlodNuts"))
			GameObject.Find("GroupGlodNuts").SetActive(false);
		if(Sb)
			Sb.gameObject.SetActive(false);
		
		if(GameObject.Find("house_borders"))
			GameObject.Find("house_borders").SetActive(false);
		
		yield return new WaitForSeconds(4.0f);
		QualatraLevelCompleted.LevelCompleted.score=TotlScore;
		QualatraLevelCompleted.LevelCompleted.success=true;
		QualatraLevelCompleted.LevelCompleted.stars=intGoldenNuts;
		
		int StarCount= QualatraLevelManager.LevelManager.GetStars(QualatraLevelManager.LevelManager.GetCurrentGroup(),QualatraLevelManager.LevelManager.GetCurrentLevelInCurrentGroup());
		
		// Stars are written only when the new count is at least the stored one, so the best result
		// is kept.
		if(StarCount<=intGoldenNuts){
			
			QualatraLevelManager.LevelManager.SetStars(QualatraLevelManager.LevelManager.GetCurrentGroup(),QualatraLevelManager.LevelManager.GetCurrentLevelInCurrentGroup(),intGoldenNuts);
		}
		Instantiate(Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="LevelComplete").obj);
		
		
		yield return new WaitForSeconds(6);
		// Only the scene named "36" moves on to the finish scene.
		if(	Application.loadedLevelName=="36")
			Application.LoadLevel("gamefinishscene");
		
	}
	
	IEnumerator chatClerDepth(){
		yield return new WaitForSeconds(0.03f);
		Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="HUDCamera").obj.SetActive(true);
	}
	
	public void UpdateGameOver(){
		Instantiate(Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="LevelComplete").obj);
	}


	/// <summary>
	/// Hides all three golden-nut icons, then shows only the one matching the new count. A fourth
	/// golden nut leaves none shown.
	/// </summary>
	void GoldenNutCollected(){
		Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="GoldNut1").obj.SetActive(false);
		Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="GoldNut2").obj.SetActive(false);
		Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="GoldNut3").obj.SetActive(false);
		
		
		intGoldenNuts++;
		
		if(intGoldenNuts==1){
			Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="GoldNut1").obj.SetActive(true);
		}
		if(intGoldenNuts==2){
			
			Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="GoldNut2").obj.SetActive(true);
		}
		if(intGoldenNuts==3){
			
			Settings.Instance.ReferenceObjects.Find(m=>m.ReferenceName=="GoldNut3").obj.SetActive(true);
		}
	}
	
		
	
}
