// The host's part in place of Unity: starts in "Menu", then takes one command a line (a button's
// click, a wait, a key, or a hit or turn in place of the tank package) and prints the screen.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float frame = 0.02f;

	public static void Main()
	{
		Scenes.Register();
		Host.Load("Menu");
		Host.Frame(frame);
		Print();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine("> " + line);
			try
			{
				var scene = Host.objects[0];
				int frames = Do(words);
				for (int i = 0; i < frames && !Host.quit; i++)
					Host.Frame(frame);
				// A scene loaded at the end of the last frame is shown once it has started.
				if (Host.objects[0] != scene)
					Host.Frame(frame);
			}
			catch (Exception e)
			{
				Console.WriteLine("! " + e.Message);
			}
			Print();
		}
	}

	/// <summary>Carries out one command and gives the number of frames to run after it.</summary>
	static int Do(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				return (int)Math.Round(float.Parse(words[1]) / frame);
			case "key":
				Host.Press(Enum.Parse<KeyCode>(words[1]));
				return 1;
			case "hit":
				var target = GameObject.Find(words[1]);
				int damage = int.Parse(words[2]);
				if (target.GetComponent<Tank>() is Tank tank)
					tank.HP -= damage;
				else
					target.GetComponent<Warfactory>().HP -= damage;
				return 1;
			case "turn":
				GameObject.Find(words[1]).transform.Rotate(new Vector3(0, float.Parse(words[2]), 0));
				return 1;
		}
		var call = words[0].Split('.');
		var component = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == call[0]);
		var method = component.GetType().GetMethod(call[1]);
		var parameters = method.GetParameters();
		object[] args = parameters.Length == 0 ? null
			: new object[] { parameters[0].ParameterType == typeof(int) ? int.Parse(words[1]) : words[1] };
		method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
		return 1;
	}

	static void Print()
	{
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (var root in Host.objects.Where(g => g.transform.parent == null))
			Console.Write(Screen(root, ""));
	}

	/// <summary>An active object that shows something, under its parents, with what it shows.</summary>
	static string Screen(GameObject g, string indent)
	{
		if (!g.activeSelf)
			return "";
		string shown = "";
		if (g.GetComponent<Text>() is Text text)
			shown += " \"" + text.text + "\"";
		else if (g.GetComponent<Image>() is Image image)
			shown += " " + (image.color == Color.red ? "red" : image.color == Color.green ? "green" : image.color == Color.white ? "white" : image.color.ToString());
		if (g.GetComponent<Slider>() is Slider slider)
			shown += " " + slider.value + "/" + slider.maxValue;
		if (g.GetComponent<Button>() is Button button)
			shown += button.interactable ? " clickable" : " locked";
		// A panel slid out is off the screen, and so is all that is on it.
		var anim = g.GetComponent<Animation>();
		bool slidOut = anim && anim[anim.clip.name].time == 0;
		if (anim)
			shown += slidOut ? " out" : " in";
		if (g.GetComponent<AudioSource>() is AudioSource audio)
			shown += audio.mute ? " muted" : " sound on";
		if (g.GetComponent<AudioListener>() is AudioListener listener)
			shown += listener.enabled ? " listening" : " not listening";
		string children = slidOut ? "" : string.Concat(Host.objects.Where(c => c.transform.parent == g.transform).Select(c => Screen(c, indent + "  ")));
		return shown + children == "" ? "" : indent + g.name + ":" + shown + "\n" + children;
	}
}
