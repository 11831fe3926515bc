using UnityEngine;
using UnityEngine.UI;
public class ModeSelection : MonoBehaviour
{
    /// <summary>
    /// Refreshed every frame so a new best appears without a scene reload.
    /// </summary>
    public Text bestScoreSurvivalModeText;
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        bestScoreSurvivalModeText.text = "Best : " + PlayerPrefs.GetInt(Constants.bestScoreSurvivalMode);

    }
}
