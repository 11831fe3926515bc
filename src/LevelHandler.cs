/*
 * Sets up the scene for the chosen mode. Story mode activates the level object for the 1-based
 * Constants.level and takes its target count. Survival mode activates its own layout and leaves
 * totalEnemies unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelHandler : MonoBehaviour {

	public int[] EnemiesLevelCounter;
	public GameObject[] levels;
	public GameObject SurvivalModeLevel;
	public Text totalTaregtsTextObjectiveDialogue;
	// Use this for initialization
	void Start () {

		if(Constants.levelMode=="SurvivalMode")
		{
			SurvivalModeLevel.SetActive(true);
		}
		else
		{
			Constants.totalEnemies = EnemiesLevelCounter[Constants.level-1];
			levels[Constants.level-1].SetActive(true);
		}
		totalTaregtsTextObjectiveDialogue.text = ""+Constants.totalEnemies;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
