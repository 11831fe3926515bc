/*
 * Mirrors the selected tank's HP on a slider and reports the loss once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {

	private Slider healthSlider;
	public GameObject[] playerTank;
	void Start ()
	{
		healthSlider = GetComponent<Slider>();
		healthSlider.maxValue = playerTank[Constants.selectedRobots].GetComponent<Tank>().HP;
		healthSlider.value = healthSlider.maxValue;
	}
	
	void Update ()
	{
		if(!Constants.GameFailed)
		{
			// The check runs before this frame's HP is read, so reaching zero is reported one
			// frame later. A destroyed tank fails the Unity null check and counts as zero HP.
			if(healthSlider.value <= 0)
			{
				Constants.GameFailed = true;
				GameUIController.instance.GameFailed();
			}
			if(playerTank[Constants.selectedRobots])
			{
				healthSlider.value = playerTank[Constants.selectedRobots].GetComponent<Tank>().HP;
			}
			else
			{
				healthSlider.value=0;
			}
		}
	}
}
