// Does the engine's part for the scripts in src/: loads the scene "Main" (MainLevel), runs frames
// on the engine stand-in and applies typed commands, one a line, from standard input:
// hold KEY, release KEY, key KEY, click X Y, wait SECONDS, show, show NAME.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		// "--quality" must be followed by an integer. With nothing after it the index is out of
		// range, and with a non-number int.Parse throws.
		int quality = Array.IndexOf(args, "--quality");
		if (quality >= 0) QualitySettings.SetQualityLevel(int.Parse(args[quality + 1]));
		MainLevel.Register();
		Application.LoadLevel("Main");
		// LoadLevel only queues the level, so this first Frame builds the scene and runs every
		// Start before any command is read.
		Host.Frame();
		string line;
		// The loop ends at the end of input or once Application.Quit sets Host.quit.
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			// Splitting into at most two parts keeps the spaces in the rest, so "show Main Camera"
			// looks up "Main Camera" and "hold right shift" holds "right shift".
			string[] words = line.Trim().Split(' ', 2);
			string rest = words.Length > 1 ? words[1] : null;
			switch (words[0])
			{
				case "hold": Host.Hold(rest); break;
				case "release": Host.Release(rest); break;
				// The parse ignores case, but the stub KeyCode has only None and Escape, and any
				// other name throws.
				case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); break;
				case "click":
					// "click 512 384" gives the point (512, 384). The invariant culture means a
					// decimal point is always ".".
					float[] point = rest.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
					Host.Click(point[0], point[1]);
					break;
				// "wait 1.5" runs Math.Round(1.5 × 30) = 45 frames.
				case "wait": Host.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				case "show":
					if (rest == null) ShowScreen();
					else ShowObject(rest);
					break;
				case "": break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
	}

	static void ShowScreen()
	{
		Console.WriteLine("[{0:0.00}] screen:", Time.time);
		foreach (string draw in Host.screen) Console.WriteLine("  " + draw);
		foreach (GUIText text in Components<GUIText>()) Console.WriteLine("  GUIText {0}: \"{1}\"", text.name, text.text);
		foreach (AudioSource source in Components<AudioSource>().Where(s => s.isPlaying))
			Console.WriteLine("  playing {0}: {1} volume {2:0.00}", source.name, source.clip.name, source.volume);
		foreach (var shot in Host.oneShots) Console.WriteLine("  one-shot {0} at {1} volume {2:0.00}", shot.clip.name, shot.position, shot.volume);
		// The one-shot list is cleared after each report, so the next "show" lists only the shots
		// played since this one.
		Host.oneShots.Clear();
	}

	static void ShowObject(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		Console.WriteLine("{0} position {1} rotation {2}", name, found.transform.position, found.transform.rotation.eulerAngles);
		// GetComponentsInChildren also returns the children's components, so the filter keeps only
		// those on the named object itself.
		foreach (Component c in found.GetComponentsInChildren(typeof(Component)).Where(c => c.gameObject == found && !(c is Transform)))
		{
			string state = c is Behaviour ? (((Behaviour)c).enabled ? " (on)" : " (off)") : "";
			string fields = string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Describe(f.GetValue(c))));
			Console.WriteLine("  {0}{1} {2}", c.GetType().Name, state, fields);
		}
	}

	static string Describe(object value)
	{
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		return value == null ? "null" : value.ToString();
	}

	static IEnumerable<T> Components<T>() where T : Component
	{
		// GetComponent gives at most one component per object, so a second GUIText or AudioSource
		// on the same object would not be listed.
		return Host.objects.Select(o => o.GetComponent<T>()).Where(c => c != null);
	}
}
