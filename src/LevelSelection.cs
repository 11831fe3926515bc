/*
 * Level selection screen. Start unlocks one button per unlocked level and highlights the newest
 * one. LevelSelected moves the highlight and sets Constants.level. Play shows the loading screen
 * and then loads GamePlay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class LevelSelection : MonoBehaviour {

	string st;
	public GameObject loading;
	public AudioClip buttonSound;
	public AudioSource aud;
	int lastunlock;
	public GameObject[] levels,hover;
	string levelNumber;

	
	// Use this for initialization
	void Start ()
	{
		Time.timeScale=1;
		loading.SetActive(false);
		aud = GetComponent<AudioSource>();
		for(int i=0;i< hover.Length;i++)
		{
			hover[i].SetActive(false);
		}
		// On first run only level 1 is unlocked. Each button at index below LastLevelUnLock needs
		// a child named Lock to hide.
		if(!PlayerPrefs.HasKey(Constants.LastLevelUnLock))
		{
			PlayerPrefs.SetInt(Constants.LastLevelUnLock,1);
		}
		lastunlock = PlayerPrefs.GetInt(Constants.LastLevelUnLock);
		for(int i=0;i<lastunlock;i++)
		{
			levels[i].GetComponent<Button>().interactable=true;
			levels[i].transform.FindChild("Lock").gameObject.SetActive(false);
		}
		Constants.level = PlayerPrefs.GetInt(Constants.LastLevelUnLock);
		hover[Constants.level-1].SetActive(true);
		Debug.Log(Constants.level);
		aud = GetComponent<AudioSource>();
	}

	public void LevelSelected(int lvl)
	{
		aud.PlayOneShot(buttonSound);
		Debug.Log(hover.Length);
		for(int i=0;i< hover.Length;i++)
		{
			hover[i].SetActive(false);
		}
		// lvl is 1-based: choosing level 3 highlights hover[2].
		hover[lvl-1].SetActive(true);
		st ="Scene1";
		Constants.level = lvl;
		Debug.Log(Constants.level);
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Play()
	{	
		st ="Scene1";
		if (st != null) {
			aud.PlayOneShot(buttonSound);
			loading.SetActive(true);
			StartCoroutine(waitToLoadGamePlay());
	
		}
	}

	IEnumerator waitToLoadGamePlay()
	{
		// The scaled-time wait works because Start sets timeScale to 1 after gameplay may have
		// left it at 0.
		yield return new WaitForSeconds(2.5f);
		SceneManager.LoadSceneAsync("GamePlay");
	}
	public void Back()
	{
		aud.PlayOneShot(buttonSound);
		Application.LoadLevel("ModeSelection");
	}
}
