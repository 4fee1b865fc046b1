using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new run of the game: no scene, no prefs, the game's static state as at
/// start, and the host's two scenes registered.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Engine.Reset ();
		MyGlobalVariables.Reset ();
		MyGlobalVariables.currentLevel = 0;
		MyGlobalVariables.sceneToLoad = 0;
		MyGlobalVariables.gunNo = 1;
		MyGlobalVariables.shouldSkip = false;
		MyGlobalVariables.isWatchVideoLevel = false;
		MyGlobalVariables.isAnyWeaponUnlocked = false;
		MyGlobalVariables.fxValue = 1;
		MyGlobalVariables.weaponUnlockedArr = new bool[] { true, true, false, false, false, false, false };
		GSSInAppPurchases.approve = false;
		Scenes.Register ();
	}

	public void Dispose()
	{
		Engine.Reset ();
	}

	protected static GameObject Find(string path)
	{
		return Program.Find (path);
	}

	protected static T Get<T>(string path) where T : Component
	{
		return Find (path).GetComponent<T> ();
	}

	protected static bool Active(string path)
	{
		return Find (path).activeInHierarchy;
	}

	protected static string Text(string path)
	{
		return Get<Text> (path).text;
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Execute (command);
		}
	}

	protected static void Wait(float seconds)
	{
		Program.Wait (seconds);
	}

	protected static int Pref(string key)
	{
		return PlayerPrefs.GetInt (key, 0);
	}

	/// <summary>
	/// Resets the attempt as Restart does, loads the Game scene on the level and waits until its
	/// objective is shown.
	/// </summary>
	protected static UIHandler StartLevel(int level)
	{
		MyGlobalVariables.Reset ();
		MyGlobalVariables.currentLevel = level;
		Engine.LoadScene ("Game");
		Wait (1.1f);
		return Get<UIHandler> ("HUD");
	}

	/// <summary>
	/// Starts the level, presses OK and skips its cut scene if it has one.
	/// </summary>
	protected static UIHandler PlayLevel(int level)
	{
		UIHandler ui = StartLevel (level);
		ui.OkButtonClicked ();
		if (ui.cutSceneDialogue.activeSelf)
		{
			ui.SkipCutScene ();
		}
		return ui;
	}

	protected static void Kill(string path)
	{
		Get<CharacterDamage> (path).ApplyDamage (100);
	}

	protected static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try
		{
			action ();
		}
		finally
		{
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
