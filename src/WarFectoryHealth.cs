using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the HP of the Warfactory on a parent object into this slider.
/// </summary>
public class WarFectoryHealth : MonoBehaviour {

	private Slider healthSlider;
	private bool killed;
	
	void Start ()
	{
		healthSlider = GetComponent<Slider>();
		healthSlider.maxValue =GetComponentInParent<Warfactory>().HP;
		healthSlider.value = healthSlider.maxValue;
	}
	
	void Update ()
	{
		healthSlider.value = GetComponentInParent<Warfactory>().HP;
		// The target counts as killed once, in the frame its HP reaches 0.
		if(!killed && healthSlider.value <= 0)
		{
			killed = true;
			Constants.killCounter++;
		}
	}
}
