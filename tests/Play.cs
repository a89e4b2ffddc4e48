using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the example's scene and drives the engine stand-in's frame loop as a player would.</summary>
static class Play
{
	public static StringWriter Log;

	public static void Start(int quality = 3)
	{
		Host.Reset();
		Host.output = Log = new StringWriter();
		QualitySettings.SetQualityLevel(quality);
		MainLevel.Register();
		Application.LoadLevel("Main");
		Host.Frame();
	}

	public static Transform Avatar { get { return GameObject.Find("Avatar").transform; } }

	public static AvatarAnimation Figure { get { return Avatar.GetComponent<AvatarAnimation>(); } }

	/// <summary>The test's own set-up: she stands still at the bench, lined up with it, and sits after 3 s.</summary>
	public static void Sit()
	{
		Avatar.position = new Vector3(0, 0, 5);
		Avatar.rotation = Quaternion.identity;
		Host.Run(3.5f);
	}

	/// <summary>Runs frames until the condition holds, at most the given game time; false if it never did.</summary>
	public static bool Until(Func<bool> condition, float seconds = 60)
	{
		for (int i = 0; i < seconds * 30; i++)
		{
			if (condition()) return true;
			Host.Frame();
		}
		return condition();
	}

	public static void SameRotation(Quaternion a, Quaternion b)
	{
		Xunit.Assert.True(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f);
	}

	/// <summary>The alpha of the screen's first draw that starts with the text, or -1 if none.</summary>
	public static float Alpha(string draw)
	{
		string line = Host.screen.Find(l => l.StartsWith(draw));
		return line == null ? -1 : float.Parse(line.Substring(line.LastIndexOf(' ')), System.Globalization.CultureInfo.InvariantCulture);
	}
}
