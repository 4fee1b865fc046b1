using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game on "Menu" and runs it by typed commands, one a line, until standard input ends.
/// </summary>
public static class Program
{
	public const float FrameStep = 0.02f;

	public static void Main()
	{
		Scenes.Register ();
		Engine.LoadScene ("Menu");
		string line;
		while ((line = Console.ReadLine ()) != null)
		{
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#"))
			{
				continue;
			}
			Console.WriteLine ("> " + line);
			try
			{
				Execute (line);
			}
			catch (Exception e)
			{
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	public static void Execute(string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words [0])
		{
		case "call":
			Call (Find (words [1]), words [2], words.Skip (3).ToArray ());
			break;
		case "slide":
			Slide (Find (words [1]), float.Parse (words [2], CultureInfo.InvariantCulture));
			break;
		case "enter":
			Enter (Find (words [1]), Find (words [2]));
			break;
		case "key":
			Engine.PressKey ((KeyCode)Enum.Parse (typeof(KeyCode), words [1], true));
			Engine.Step (FrameStep);
			break;
		case "wait":
			Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
			break;
		case "show":
			Show ();
			break;
		default:
			throw new ArgumentException ("unknown command " + words [0]);
		}
	}

	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds - FrameStep / 2; t += FrameStep)
		{
			Engine.Step (FrameStep);
		}
	}

	/// <summary>
	/// Finds the one object of the scene whose path from a root ends with the given names, such as
	/// Levels/Level3/BadZombie1 or BadZombie1 alone where no other object has that name.
	/// </summary>
	public static GameObject Find(string path)
	{
		List<GameObject> found = new List<GameObject> ();
		foreach (GameObject root in Engine.Roots)
		{
			Collect (root.transform, root.name, path, found);
		}
		if (found.Count != 1)
		{
			throw new ArgumentException ((found.Count == 0 ? "no object " : "more than one object ") + path);
		}
		return found [0];
	}

	static void Collect(Transform current, string currentPath, string path, List<GameObject> found)
	{
		if (currentPath == path || currentPath.EndsWith ("/" + path))
		{
			found.Add (current.gameObject);
		}
		foreach (Transform child in current)
		{
			Collect (child, currentPath + "/" + child.name, path, found);
		}
	}

	/// <summary>
	/// Calls the method with as many parameters as there are arguments on every behaviour of the
	/// object that has it, as a button would, or on the GameObject itself where none has it.
	/// </summary>
	public static void Call(GameObject target, string method, string[] args)
	{
		bool called = false;
		foreach (Component component in target.GetComponents<Component> ())
		{
			called |= Invoke (component, method, args);
		}
		if (!called && !Invoke (target, method, args))
		{
			throw new ArgumentException (target.name + " has no " + method);
		}
	}

	static bool Invoke(object target, string method, string[] args)
	{
		MethodInfo info = target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public)
			.FirstOrDefault (m => m.Name == method && m.GetParameters ().Length == args.Length);
		if (info == null)
		{
			return false;
		}
		ParameterInfo[] parameters = info.GetParameters ();
		info.Invoke (target, args.Select ((arg, i) => Convert.ChangeType (arg, parameters [i].ParameterType, CultureInfo.InvariantCulture)).ToArray ());
		return true;
	}

	public static void Slide(GameObject target, float value)
	{
		Slider slider = target.GetComponent<Slider> ();
		if (slider != null)
		{
			slider.value = value;
		}
		else
		{
			target.GetComponent<IMICustomeSlider.SliderController> ().value = value;
		}
	}

	/// <summary>
	/// OTHER moves to OBJECT's position and its collider enters OBJECT's trigger, where OBJECT is
	/// active in the hierarchy and its collider is enabled, as the engine fires triggers.
	/// </summary>
	public static void Enter(GameObject target, GameObject other)
	{
		other.transform.position = target.transform.position;
		Collider trigger = target.GetComponent<Collider> ();
		if (!target.activeInHierarchy || trigger == null || !trigger.enabled)
		{
			return;
		}
		Collider collider = other.GetComponent<Collider> ();
		foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour> ())
		{
			MethodInfo info = behaviour.GetType ().GetMethod ("OnTriggerEnter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
			{
				info.Invoke (behaviour, new object[] { collider });
			}
		}
	}

	static void Show()
	{
		Console.WriteLine ("scene " + Engine.SceneName + ", time scale " + Time.timeScale.ToString (CultureInfo.InvariantCulture));
		Console.WriteLine ("prefs " + string.Join (", ", PlayerPrefs.All.Select (p => p.Key + "=" + p.Value)));
		foreach (GameObject root in Engine.Roots)
		{
			Print (root.transform, root.name);
		}
	}

	static void Print(Transform current, string path)
	{
		if (!current.gameObject.activeInHierarchy)
		{
			return;
		}
		Text text = current.GetComponent<Text> ();
		Console.WriteLine (text != null && text.text != "" ? path + ": " + text.text : path);
		foreach (Transform child in current)
		{
			Print (child, path + "/" + child.name);
		}
	}
}
