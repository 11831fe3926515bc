/*
 * Runs the main menu as a chain of panels: main, robot selection, mode selection, then level
 * selection. Each Play or Back handler animates the incoming panel forward and the outgoing one in
 * reverse through playAnimation, and shows the robot fire button only on the robot selection
 * panel. ModeSelected must set Constants.levelMode before PlayModeSelection reads it. Survival
 * mode loads GamePlay straight away, while story mode goes on to level selection. The Escape key
 * opens the exit dialogue.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuUIManager : MonoBehaviour {

    public GameObject mainMenuBg;
    public GameObject robotSelectionBg;
	public GameObject robotSelectionBgFireButton;
    public GameObject levelSelectionBg;
    public GameObject modeSelectionBg;
    public GameObject exitDialogue;
    public Animation anim;
	public GameObject loading;
	public GameObject exitPanel;
    public AudioClip buttonSound;
    public AudioSource aud;
    // Use this for initialization
    void Start ()
	{
        aud = GetComponent<AudioSource>();
        // The missing best-score key marks a first launch, so adShow is reset to 0 only while no
        // best score has been stored.
        if(!PlayerPrefs.HasKey(Constants.bestScoreSurvivalMode))
        {
            PlayerPrefs.SetInt(Constants.bestScoreSurvivalMode,0);

            PlayerPrefs.SetInt(Constants.adShow,0);
        }
	}

	void Update () {
		// The Android back button maps to KeyCode.Escape, so it also opens the exit dialogue.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			ExitPressed();
		}
	}

    public void PlayMainMenu()
    {
        aud.PlayOneShot(buttonSound);
        playAnimation(robotSelectionBg, mainMenuBg);
		robotSelectionBgFireButton.SetActive(true);
        AdsManager.instance.ShowAppLovin();
    }
    public void BackRobotSelection()
    {
        aud.PlayOneShot(buttonSound);
        playAnimation(mainMenuBg,robotSelectionBg);
		robotSelectionBgFireButton.SetActive(false);
    }
    public void BackModeSelection()
    {
        
        aud.PlayOneShot(buttonSound);
        playAnimation(robotSelectionBg,modeSelectionBg);
		robotSelectionBgFireButton.SetActive(true);

    }
    public void PlayRobotSelection()
    {
        aud.PlayOneShot(buttonSound);
        playAnimation(modeSelectionBg, robotSelectionBg);
		robotSelectionBgFireButton.SetActive(false);
    }

    public void PlayModeSelection()
    {
        aud.PlayOneShot(buttonSound);
			
        // Survival mode skips level selection and marks the level as 100 for the gameplay scene.
        if(Constants.levelMode == "SurvivalMode")
        {
            aud.PlayOneShot(buttonSound);
			loading.SetActive(true);
			Application.LoadLevel("GamePlay");	
			Constants.level=100;		

        }
        else
        {
            AdsManager.instance.ShowInterstitial();
            playAnimation(levelSelectionBg, modeSelectionBg);
			robotSelectionBgFireButton.SetActive(false);
        }
    }
    
	public  void BackLevelSelection()
    {
        aud.PlayOneShot(buttonSound);
        playAnimation(modeSelectionBg,levelSelectionBg);
        robotSelectionBgFireButton.SetActive(false);
    }

    public void PlayLevelSelection()
    {
        aud.PlayOneShot(buttonSound);
        loading.SetActive(true);
        Application.LoadLevel("GamePlay");
    }


    /// <summary>
    /// Each panel needs an Animation with a default clip. The reverse case jumps to the clip's end
    /// and plays at speed -1; starting at time 0 with negative speed would end at once. Either
    /// argument may be null to animate only one panel. The anim field is overwritten on each use.
    /// </summary>
    private void playAnimation(GameObject forwardObject, GameObject reverseObject)
    {
        if (forwardObject)
        {
            anim = forwardObject.GetComponent<Animation>();
            anim[anim.clip.name].speed = 1f;
            anim.Play();
        }
        if (reverseObject)
        {
            anim = reverseObject.GetComponent<Animation>();
            anim[anim.clip.name].time = anim[anim.clip.name].length;
            anim[anim.clip.name].speed = -1f;
            anim.Play();
        }   
    }

    public void RateUs()
    {
        aud.PlayOneShot(buttonSound);
        AdsManager.instance.RateUs();
    }

    public void MoreApps()
    {
        aud.PlayOneShot(buttonSound);
        AdsManager.instance.MoreApps();
    }

    public void ModeSelected(string mode)
    {
        Constants.levelMode = mode;
    }

    public void ExitPressed()
    {
		// ExitPressed and NoExit play the same dialogue clip forward to show it and backward to
		// hide it.
		anim = exitDialogue.GetComponent<Animation>();
		anim[anim.clip.name].speed = 1f;
   		anim.Play();
		AdsManager.instance.ShowAppLovin();

    }
    public void YesExit()
    {
       Application.Quit();
    }
    public void NoExit()
    {
		anim = exitDialogue.GetComponent<Animation>();
        anim[anim.clip.name].time = anim[anim.clip.name].length;
        anim[anim.clip.name].speed = -1f;
        anim.Play();

    }
}
