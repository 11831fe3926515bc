/*
 * Drives the gameplay round through static Constants flags. Start clears the previous round's
 * state, opens the objective dialogue and freezes time until OK is pressed. Update shows the kill
 * count. In story mode it calls GameCompleted when every target is down; in survival mode it keeps
 * the stored best score. PlayerHealth and TimeManager call GameFailed through the static instance.
 * GameFailed and GameCompleted set their flag at once, so later frames cannot fire them twice.
 * Their coroutines award coins, show the result dialogue after two seconds and freeze time again,
 * and the button handlers restore timeScale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameUIController : MonoBehaviour {

	public static GameUIController instance;
	AudioSource[] allAudioSources ; 
	public GameObject GamePausedDialogue,GameFailedDialogue,GameCompletedDialogue;
	public Text totalTargetText;
	public GameObject objectiveDialogue,SurvivalModeobjectiveDialogue;
	public string[] objectives;
	public Text objectiveText;
	public GameObject timeUpDialogue;	
	public AudioClip buttonSound;
	public AudioSource audioSource;
	public Text bestScoresurvivalModeTextOnGameFail,totalScoresurvivalModeTextOnGameFail,bestScoreSurvivalModeTextGamePlay;
	public Image newBestScore;
	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
	// Use this for initialization
	void Start ()
	{
		// Static fields outlive scene loads, so the previous round's result and kill count must be
		// cleared here.
		Constants.GamePaused = false;
		instance=this;
		Constants.GameFailed=false;
		Constants.timeUp=false;
		Constants.GameCompleted = false; 
		Constants.killCounter = 0;
		newBestScore.gameObject.SetActive(false);
		if(Constants.levelMode=="SurvivalMode")
		{
			bestScoreSurvivalModeTextGamePlay.transform.parent.gameObject.SetActive(true);
			SurvivalModeobjectiveDialogue.SetActive(true);

		}
		else
		{
			objectiveDialogue.SetActive(true);
			// Constants.level is 1-based: level 1 shows objectives[0].
			objectiveText.text = ""+objectives[Constants.level-1];
			bestScoreSurvivalModeTextGamePlay.transform.parent.gameObject.SetActive(false);
		}
		PlayerPrefs.SetInt(Constants.adShow,1);
		AdsManager.instance.HideBanner();
		Time.timeScale=0;
	}

	// Update is called once per frame
	void Update ()
	{
		if(Constants.levelMode!="SurvivalMode")
		{
			totalTargetText.text =""+ Constants.killCounter + "/" + Constants.totalEnemies;
			// The story round is won once, when the last target falls, unless it has already failed
			// or timed out.
			if(Constants.killCounter == Constants.totalEnemies && !Constants.GameCompleted && !Constants.GameFailed && !Constants.timeUp)
			{
				GameCompleted();
			}
		}
		else
		{
			totalTargetText.text = ""+Constants.killCounter;
			// The survival best score is saved live. Once the kill count passes the stored best,
			// each frame writes the new count and shows the new-best badge.
			if(PlayerPrefs.GetInt(Constants.bestScoreSurvivalMode) >= Constants.killCounter)
			{
				bestScoreSurvivalModeTextGamePlay.text = "Best " +PlayerPrefs.GetInt(Constants.bestScoreSurvivalMode);
			}
			else
			{
				newBestScore.gameObject.SetActive(true);
				bestScoreSurvivalModeTextGamePlay.text = "Best " +Constants.killCounter;
				PlayerPrefs.SetInt(Constants.bestScoreSurvivalMode,Constants.killCounter);
			}
		}
	}

	public void GamePaused()
	{
		GamePausedDialogue.SetActive(true);
		Constants.GamePaused=true;
		audioSource.PlayOneShot(buttonSound);
		AdsManager.instance.ShowChartBoost();
		Time.timeScale=0;
	}

	public void GameFailed()
	{
		Constants.GameFailed=true;
		StartCoroutine(WaitForGameFailed());
	}

	/// <summary>
	/// Coins are added before the wait, so they are kept even if the scene is left during it: 4
	/// kills with a roll of 250 add 1000. WaitForSeconds runs on scaled time, so a pause stalls the
	/// wait.
	/// </summary>
	IEnumerator WaitForGameFailed()
	{
		int reward = Constants.killCounter * Random.Range(100,1000);
		PlayerPrefs.SetInt(Constants.totalCoins,PlayerPrefs.GetInt(Constants.totalCoins) + reward);
		yield return new WaitForSeconds(2f);
		if(Constants.levelMode=="SurvivalMode")
		{
			totalScoresurvivalModeTextOnGameFail.text = "Total Killed : " + Constants.killCounter;
			// The <= lets an equal score be written again; a higher best already saved by Update
			// is left alone.
			if(PlayerPrefs.GetInt(Constants.bestScoreSurvivalMode) <= Constants.killCounter)
			{
				PlayerPrefs.SetInt(Constants.bestScoreSurvivalMode,Constants.killCounter);
			}
			bestScoresurvivalModeTextOnGameFail.text = "Best Score   : "+PlayerPrefs.GetInt(Constants.bestScoreSurvivalMode);

		}
		else
		{
			bestScoresurvivalModeTextOnGameFail.gameObject.SetActive(false);
			totalScoresurvivalModeTextOnGameFail.gameObject.SetActive(false);
		}
		// Running out of time takes the same failure path, marked by Constants.timeUp, but shows
		// its own dialogue.
		if(Constants.timeUp)
		{
			timeUpDialogue.SetActive(true);
		}
		else
		{
			GameFailedDialogue.SetActive(true);
		}
		AdsManager.instance.ShowUnityAd();
		Time.timeScale=0;
	}

	public void GameCompleted()
	{
		Constants.GameCompleted=true;
		StartCoroutine(WaitForGameCompleted());
	}

	IEnumerator WaitForGameCompleted()
	{
		yield return new WaitForSeconds(2f);
		GameCompletedDialogue.SetActive(true);
		Constants.GameCompleted=true;
		// The int Random.Range excludes its upper bound, so each kill is worth 2000 to 2999 coins;
		// 5 kills add 10000 to 14995.
		int reward = Constants.killCounter * Random.Range(2000,3000);
		PlayerPrefs.SetInt(Constants.totalCoins,PlayerPrefs.GetInt(Constants.totalCoins) + reward);
		// Only finishing the newest unlocked level raises the unlock count. Example: level 3 with
		// LastLevelUnLock 3 sets it to 4 and stores Level3 = 1. Replaying an earlier level adds
		// coins but unlocks nothing.
		if(Constants.level == PlayerPrefs.GetInt(Constants.LastLevelUnLock))
		{
			PlayerPrefs.SetInt(Constants.LastLevelUnLock, PlayerPrefs.GetInt(Constants.LastLevelUnLock) + 1);
			string unlock = "Level" + Constants.level;
			PlayerPrefs.SetInt(unlock,1);
		}
		AdsManager.instance.ShowUnityAd();
		PlayerPrefs.SetInt(Constants.adShow,1);
		Time.timeScale=0;
	}	
	public void Resume()
	{
		GamePausedDialogue.SetActive(false);
		audioSource.PlayOneShot(buttonSound);
		Time.timeScale=1;
	}

	public void Home()
	{
		Time.timeScale=1;
		audioSource.PlayOneShot(buttonSound);
		SceneManager.LoadScene("Menu");
	}

	public void Restart()
	{
		audioSource.PlayOneShot(buttonSound);
		// timeScale is not reset here because the reloaded scene's Start sets it to 0 and OK sets
		// it back to 1.
		SceneManager.LoadScene(Application.loadedLevelName);
	}

	public void Next()
	{
		// As in Home: timeScale is 0 here and would stay 0 into the next scene.
		Time.timeScale=1;
		audioSource.PlayOneShot(buttonSound);
		Constants.level++;
		// After level 9 the counter reaches 10, which returns to Menu instead of loading GamePlay.
		if(Constants.level!=10)
		{
			SceneManager.LoadScene("GamePlay");
		}
		else
		{
			SceneManager.LoadScene("Menu");
		}
	}
	public void OK()
	{
		audioSource.PlayOneShot(buttonSound);
		objectiveDialogue.SetActive(false);
		SurvivalModeobjectiveDialogue.SetActive(false);
		// Closes whichever objective dialogue Start opened and unfreezes time, which starts the
		// round.
		Time.timeScale=1;
	}
	public void RateUs()
	{
		audioSource.PlayOneShot(buttonSound);
		AdsManager.instance.RateUs();
	}

	private void AlertMessgaeShow()
	{
		StartCoroutine(waitForMessgae());
	}

	IEnumerator waitForMessgae()
	{
		yield return new WaitForSeconds(4);
	}
	public void allSoundOn(){
		// Only AudioSources that exist at call time are muted or unmuted. The method needs an
		// object named Main Camera with an AudioListener.
		allAudioSources = FindObjectsOfType<AudioSource>(); 
		GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled=true;
		for (int i = 0; i < allAudioSources.Length; i++) {
			allAudioSources [i].mute = false;
		}
	}

	public void allSoundOff(){
		allAudioSources = FindObjectsOfType<AudioSource>(); 
		GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled=false;
		for (int i = 0; i < allAudioSources.Length; i++) {
			allAudioSources [i].mute = true;
		}
	}

}
