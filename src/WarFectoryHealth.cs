using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the HP of the Warfactory on a parent object into this slider.
/// </summary>
public class WarFectoryHealth : MonoBehaviour {

	private Slider healthSlider;
	
	void Start ()
	{
		healthSlider = GetComponent<Slider>();
		healthSlider.maxValue =(float)GetComponentInParent<Warfactory>().HP;
		healthSlider.value = healthSlider.maxValue;
	}
	
	void Update ()
	{
		healthSlider.value = (float)GetComponentInParent<Warfactory>().HP;
	}
}
