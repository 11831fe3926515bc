using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the HP of the Tank on a parent object into this slider; the slider must sit below that
/// tank.
/// </summary>
public class EnemyTankHealth : MonoBehaviour
{
    private Slider healthSlider;
    private bool killed;

    void Start()
    {
        healthSlider = GetComponent<Slider>();
        healthSlider.maxValue = GetComponentInParent<Tank>().HP;
        healthSlider.value = healthSlider.maxValue;
    }

    void Update()
    {
        healthSlider.value = GetComponentInParent<Tank>().HP;
        // The target counts as killed once, in the frame its HP reaches 0.
        if (!killed && healthSlider.value <= 0)
        {
            killed = true;
            Constants.killCounter++;
        }
    }
}
