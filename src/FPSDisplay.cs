/*
 * Shows a smoothed frame time and frame rate in fpsText every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    float msec = 0.0f;
    float fps = 0.0f;
    string text = "";
    public Text fpsText;

    void Update()
    {
        // Exponential moving average that moves a tenth of the way toward the latest frame: from
        // 0.020 with a 0.030 frame it becomes 0.021, shown as 21.0 ms (48 fps).
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        msec = deltaTime * 1000.0f;
        fps = 1.0f / deltaTime;
        fpsText.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        // The label box and font size are 2% of screen height, truncated by integer division: 1080
        // pixels gives 21.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        GUI.Label(rect, text, style);
    }
}
