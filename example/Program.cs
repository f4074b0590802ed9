// The host's part: loads the intro scene, then reads one command a line from standard input
// (click NAME, key escape, pause, wait SECONDS, show) until the input ends or the game quits.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	static string s_scene;

	public static void Main()
	{
		Scenes.Register();
		Start();
		string line;
		// The loop stops when standard input closes or once a command makes the game quit.
		while (!Engine.hasQuit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start()
	{
		Engine.LoadScene("IntroScene");
		SceneChanged();
	}

	public static void Run(string line)
	{
		// The line is split into at most two pieces, so a NAME keeps its inner spaces. A blank
		// line gives none and is ignored.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
			case "click":
				if (!Click(arg))
					Console.WriteLine("no active button " + arg);
				break;
			// Only escape is known; any other key falls through to the help text.
			case "key" when arg == "escape":
				Engine.PressKey(KeyCode.Escape);
				// One engine step lets a frame handle the key press and report any scene change.
				Wait(Engine.step);
				break;
			case "pause":
				Engine.PauseApp(true);
				break;
			case "wait":
				Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "show":
				Console.Write(Show());
				break;
			default:
				Console.WriteLine("commands: click NAME, key escape, pause, wait SECONDS, show");
				break;
		}
	}

	public static void Wait(float seconds)
	{
		// Seconds are rounded to whole frames, with halves rounding to even. With a step of 0.5,
		// wait 1.25 gives 2 frames and wait 1.75 gives 4.
		for (int i = 0, n = (int)Math.Round(seconds / Engine.step); i < n && !Engine.hasQuit; i++)
		{
			Engine.Frame();
			// This check runs after every frame, so each scene change is printed once, in order.
			SceneChanged();
		}
	}

	static void SceneChanged()
	{
		// s_scene starts null, so the first scene is printed.
		if (s_scene != Engine.sceneName)
			Console.WriteLine("[scene] " + (s_scene = Engine.sceneName));
	}

	/// Path of an object from its root, such as UIMainDlg/shopDlg/btnClose.
	public static string PathOf(Component c)
	{
		string path = c.name;
		for (Transform t = c.transform.parent; null != t; t = t.parent)
			path = t.name + "/" + path;
		return path;
	}

	/// Pointer down and click on the active, interactable button or toggle whose path ends with name.
	public static bool Click(string name)
	{
		foreach (Selectable s in UnityEngine.Object.FindObjectsOfType<Selectable>())
		{
			string path = PathOf(s);
			// The name matches the whole path or a suffix after a slash. btnClose matches
			// UIMainDlg/shopDlg/btnClose, not xbtnClose. Several dialogs hold a btnClose, so the
			// first one found wins; a longer suffix picks one.
			if (!s.interactable || (path != name && !path.EndsWith("/" + name)))
				continue;
			PointerEventData data = new PointerEventData();
			s.OnPointerDown(data);
			if (s is Button)
				((Button)s).OnPointerClick(data);
			else if (s is Toggle)
				((Toggle)s).OnPointerClick(data);
			s.OnPointerUp(data);
			return true;
		}
		return false;
	}

	public static string Show()
	{
		StringBuilder sb = new StringBuilder("scene " + Engine.sceneName + "\n");
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			sb.AppendLine("text " + PathOf(t) + ": " + t.text);
		foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
			sb.AppendLine("image " + PathOf(i) + ": fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (Selectable s in UnityEngine.Object.FindObjectsOfType<Selectable>())
		{
			// A toggle shows its checked state, not whether it is interactable.
			string state = s.interactable ? "on" : "off";
			if (s is Toggle)
				state = ((Toggle)s).isOn ? "checked" : "unchecked";
			sb.AppendLine((s is Toggle ? "toggle " : "button ") + PathOf(s) + ": " + state);
		}
		return sb.ToString();
	}
}
