// The console player, doing the Unity engine's part: it loads the first scene, runs frames on the
// simulated clock and turns typed commands into touches and button messages.
using System;
using System.Globalization;
using UnityEngine;

public class Program
{
	public static void Main(string[] args)
	{
		SceneSetup.Register();
		Engine.SceneLoaded += name => Console.WriteLine("scene: " + name);
		Engine.LoadScene(SceneSetup.FirstScene);
		// A moment for the first scene's root to load the text table and open the title.
		Engine.Run(1f);

		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			switch (words[0])
			{
				case "send":
					Send(words);
					break;
				case "down":
				case "up":
					Engine.SetMouse(Number(words[1]), Number(words[2]), words[0] == "down");
					Engine.Frame();
					Engine.Frame();
					break;
				case "wait":
					Engine.Run(Number(words[1]));
					break;
				case "show":
					Show(words.Length > 1 ? words[1] : null);
					break;
				case "key":
					Key(words);
					break;
				case "focus":
					Focus(words);
					break;
				case "quit":
					return;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// A key (KeyCode name, e.g. Escape: the phone's back key) held down for one frame.
	static void Key(string[] words)
	{
		KeyCode key;
		if (words.Length < 2 || !Enum.TryParse(words[1], out key))
		{
			Console.WriteLine("usage: key NAME (a KeyCode name, e.g. Escape)");
			return;
		}
		Engine.PressKey(key);
		Engine.Frame();
	}

	// What the device sends the active scripts when the app leaves (0) or regains (1) focus.
	static void Focus(string[] words)
	{
		if (words.Length < 2 || (words[1] != "0" && words[1] != "1"))
		{
			Console.WriteLine("usage: focus 0|1");
			return;
		}
		foreach (GameObject root in Engine.RootObjects())
		{
			root.BroadcastMessage("OnApplicationFocus", words[1] == "1");
		}
		Engine.Frame();
	}

	static void Send(string[] words)
	{
		if (words.Length < 3)
		{
			Console.WriteLine("usage: send OBJECT METHOD [ARG]");
			return;
		}
		GameObject target = FindActive(words[1]);
		if (target == null)
		{
			Console.WriteLine("no active object: " + words[1]);
			return;
		}
		if (words.Length > 3)
		{
			int number;
			if (int.TryParse(words[3], out number))
			{
				target.SendMessage(words[2], number);
			}
			else
			{
				target.SendMessage(words[2], words[3]);
			}
		}
		else
		{
			target.SendMessage(words[2]);
		}
		Engine.Frame();
	}

	// GameObject.Find of a name nothing holds would make a placeholder of it; the player only looks.
	static GameObject FindActive(string name)
	{
		foreach (GameObject root in Engine.RootObjects())
		{
			GameObject found = FindActive(root.transform, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	static GameObject FindActive(Transform parent, string name)
	{
		if (!parent.gameObject.activeSelf)
		{
			return null;
		}
		if (parent.name == name)
		{
			return parent.gameObject;
		}
		for (int i = 0; i < parent.childCount; i++)
		{
			GameObject found = FindActive(parent.GetChild(i), name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	static void Show(string name)
	{
		if (name == null)
		{
			foreach (GameObject root in Engine.RootObjects())
			{
				Show(root.transform, 0);
			}
			return;
		}
		GameObject target = FindActive(name);
		if (target == null)
		{
			Console.WriteLine("no active object: " + name);
			return;
		}
		Show(target.transform, 0);
	}

	static void Show(Transform t, int depth)
	{
		if (!t.gameObject.activeSelf)
		{
			return;
		}
		string line = new string(' ', depth * 2) + t.name;
		// GetComponents, not GetComponent: a placeholder would grow the component it is asked for.
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is tk2dTextMesh)
			{
				line += " \"" + ((tk2dTextMesh)c).text + "\"";
			}
			else if (c is EasyFontTextMesh)
			{
				line += " \"" + ((EasyFontTextMesh)c).Text + "\"";
			}
			else if (c is tk2dBaseSprite && !string.IsNullOrEmpty(((tk2dBaseSprite)c).CurrentSpriteName))
			{
				line += " [" + ((tk2dBaseSprite)c).CurrentSpriteName + "]";
			}
		}
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++)
		{
			Show(t.GetChild(i), depth + 1);
		}
	}
}
