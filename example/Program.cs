// The start: does the engine's part. It loads "ZMainMenu", runs a frame, then takes one command a line
// (the player's taps and the physics contacts; see README.md) and runs one frame after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Program
{
	public static void Main()
	{
		Start();
		// The loop reads until standard input ends, when ReadLine gives null; each line is one
		// command.
		for (string line; (line = Console.ReadLine()) != null;)
			Command(line);
	}

	public static void Start()
	{
		Engine.scenes["ZMainMenu"] = BuildMainMenu;
		Engine.scenes["TruckGamePlay"] = BuildGamePlay;
		Engine.Load("ZMainMenu");
		// Without this first frame, the menu scripts' Awake and Start would not run until after
		// the first command, because Engine.Frame is what calls them.
		Engine.Frame();
	}

	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try
		{
			// When Perform returns false, no frame follows. A refused command and "wait" both
			// return false; "wait" has already run its own frames.
			if (!Perform(words))
				return;
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("Not a command: " + line);
			return;
		}
		Engine.Frame();
	}

	/// <summary>Does what the words say; false when nothing was done.</summary>
	static bool Perform(string[] words)
	{
		GameObject subject, other;
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames at Engine.step seconds each. "wait 1" gives 1 / 0.02
				// = 50 frames. "wait 0.01" gives 0.5, which Math.Round takes to the even 0, so no
				// frame runs.
				for (int frame = (int)Math.Round(float.Parse(words[1]) / Engine.step); frame > 0; frame--)
					Engine.Frame();
				return false;
			case "tap":
				Engine.Tap(float.Parse(words[1]), float.Parse(words[2]));
				return true;
			case "prefs":
				Console.WriteLine(words[1] + " = " + PlayerPrefs.GetInt(words[1]));
				return true;
			case "look":
				// Passing false lets "look", "show" and "hide" reach a hidden object, so "show"
				// can bring it back.
				if (!(subject = Named(words[1], false)))
					return false;
				Look(subject, "");
				// The labels are the ones the last frame's OnGUI added, because Frame clears them
				// before each OnGUI pass.
				foreach (var label in Engine.labels)
					Console.WriteLine("GUI button: " + label);
				return true;
			case "show":
			case "hide":
				if (!(subject = Named(words[1], false)))
					return false;
				subject.SetActive(words[0] == "show");
				return true;
			case "enter":
			case "exit":
				if (!(subject = Named(words[1])) || !(other = Named(words[2])))
					return false;
				var collider = other.GetComponent<Collider>();
				if (collider == null)
				{
					Console.WriteLine(other.name + " has no Collider");
					return false;
				}
				// DontRequireReceiver keeps the engine from logging an error when no script on the
				// subject handles the contact.
				subject.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider, SendMessageOptions.DontRequireReceiver);
				return true;
			case "hit":
				if (!(subject = Named(words[1])) || !(other = Named(words[2])))
					return false;
				subject.SendMessage("OnCollisionEnter", new Collision(other), SendMessageOptions.DontRequireReceiver);
				return true;
		}
		// Any other line is read as "object method [argument]". Words after the third are ignored.
		if (!(subject = Named(words[0])))
			return false;
		object argument = null;
		if (words.Length > 2)
			argument = int.TryParse(words[2], out int number) ? number : Named(words[2], false);
		if (words.Length > 2 && argument == null)
			return false;
		// The default RequireReceiver logs an error when no component has the method, yet the
		// frame still runs.
		subject.SendMessage(words[1], argument);
		return true;
	}

	/// <summary>The object of that name, the one on screen first; null, with why, when none is or must be.</summary>
	static GameObject Named(string name, bool mustBeOnScreen = true)
	{
		// Ordering by !activeInHierarchy puts active objects (false) before hidden ones. OrderBy
		// is stable, so among equals the earliest-made object wins.
		var found = Engine.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
		if (found == null)
			Console.WriteLine("No object " + name);
		else if (mustBeOnScreen && !found.activeInHierarchy)
			Console.WriteLine(name + " is hidden");
		else
			return found;
		return null;
	}

	static void Look(GameObject shown, string indent)
	{
		// activeSelf marks only objects switched off themselves, not those hidden through a
		// parent.
		var line = indent + shown.name + (shown.activeSelf ? "" : " (hidden)");
		var position = shown.transform.position;
		// Objects at the origin print no position, which keeps most UI lines short.
		if (position.x != 0 || position.y != 0 || position.z != 0)
			line += " at " + position;
		if (shown.GetComponent<Text>() is Text text)
			line += " text \"" + text.text + "\"";
		if (shown.GetComponent<Image>() is Image image)
			line += " colour " + image.color;
		if (shown.GetComponent<Animator>() is Animator animator)
			line += string.Concat(animator.values.Select(value => " " + value.Key + "=" + value.Value));
		Console.WriteLine(line);
		for (int i = 0; i < shown.transform.childCount; i++)
			Look(shown.transform.GetChild(i).gameObject, indent + "  ");
	}
}
