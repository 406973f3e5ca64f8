using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the engine's scene and PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from fresh progress and plays through the example's commands.</summary>
public abstract class Session
{
	protected readonly StringWriter output = new StringWriter();

	protected Session()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Console.SetOut(output);
	}

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands)
			Program.Command(command);
	}

	protected static GameObject Find(string name) =>
		Engine.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).First();

	protected static bool Shown(string name) => Find(name).activeInHierarchy;
	protected static bool Gone(string name) => Engine.objects.All(o => o.name != name);
	protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

	/// <summary>From the menu into a level (a free ride for -1) with the vehicle that Next reaches.</summary>
	protected static void Play(int level, int bus)
	{
		PlayerPrefs.SetInt("lockFrom", Math.Max(level, PlayerPrefs.GetInt("lockFrom")));
		Program.Start();
		if (level < 0)
			Run("MainMenu FreeClick");
		else
			Run("MainMenu PlayClick", "LevelSelection SelectLevelNum " + level);
		var panel = Shown("RickShawSelection") ? "RickShawSelection" : "CarGoSelection";
		for (int i = 0; i < bus; i++)
			Run(panel + " PressNext");
		Run("show EnvSelection", "hide " + panel, "EnvSelection SelectEnv Env0", "wait 1.1");
	}
}
