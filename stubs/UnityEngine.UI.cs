// Stand-in for Unity's UI package: the widgets' state only, since no renderer is rebuilt.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}
	public class Image : Graphic { }
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	/// <summary>Keeps its value within its min and max.</summary>
	public class Slider : MonoBehaviour
	{
		float min, max = 1, current;
		public float minValue { get => min; set { min = value; this.value = current; } }
		public float maxValue { get => max; set { max = value; this.value = current; } }
		public float value { get => current; set => current = System.Math.Clamp(value, min, max); }
	}
}
