/*
 * Checks the interface through the Host's list of screen draws: which image effects each quality
 * level turns on, the fade in and out, the end screen's buttons, the credit pictures, the help
 * screen and the cameras that use a render texture. Draws are compared as text lines by their
 * prefix. Play.Alpha reads the alpha printed at the end of a line, or returns -1 when the draw is
 * absent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InterfaceTests
{
	/// <summary>
	/// The fade box for a 1024 by 768 screen, matched by prefix so that its alpha can vary.
	/// </summary>
	const string FadeBox = "Box (0, 0, 1024, 768) \"\"";

	[Theory]
	[InlineData(2, "")]
	[InlineData(3, "GrayscaleEffect")]
	[InlineData(4, "Blur GrayscaleEffect")]
	[InlineData(5, "Blur GrayscaleEffect NoiseEffect GlowEffect")]
	public void TheCamerasImageEffectsFollowTheQualityLevel(int quality, string effects)
	{
		Play.Start(quality);
		string[] names = { "Blur", "GrayscaleEffect", "NoiseEffect", "GlowEffect" };
		// Components come in GetComponentsInChildren order, the camera's own first, so each
		// expected string fixes their order as well as which ones are enabled; quality 2 enables
		// none.
		var on = GameObject.Find("Main Camera").GetComponentsInChildren(typeof(Behaviour)).Cast<Behaviour>()
			.Where(b => b.enabled && names.Contains(b.GetType().Name)).Select(b => b.GetType().Name);
		Assert.Equal(effects, string.Join(" ", on));
	}

	[Fact]
	public void TheGameFadesInAndWalkingOutDarkensThenFadesToTheTrialsEndScreen()
	{
		Play.Start();
		Assert.Equal(1, Play.Alpha(FadeBox), 0.01f);
		Host.Run(8);
		// After 8 s the fade-in is over and its box is no longer drawn.
		Assert.Equal(-1, Play.Alpha(FadeBox));
		Play.Avatar.position = new Vector3(0, 0, 37);
		Host.Frame();
		// At z 37 the darkening has reached a quarter.
		Assert.Equal(0.25f, Play.Alpha(FadeBox), 0.01f);
		Play.Avatar.position = new Vector3(0, 0, 40);
		Host.Run(6);
		Assert.Equal(1, Play.Alpha(FadeBox));
		Assert.Contains(Host.screen, l => l.StartsWith("DrawTexture (128, 0, 768, 768) buy"));
		foreach (string button in new[] { "Button (384, 576, 256, 32) \"Buy", "Button (384, 704, 128, 32) \"Quit\"", "Button (512, 704, 128, 32) \"Restart\"" })
			Assert.Contains(Host.screen, l => l.StartsWith(button));
	}

	[Theory]
	[InlineData(500, 590, true, true, false)]
	[InlineData(450, 720, true, false, false)]
	[InlineData(570, 720, false, false, true)]
	[InlineData(100, 100, false, false, false)]
	public void OnTheEndScreenBuyOpensTheAddressAndQuitsQuitQuitsRestartReloadsAndElsewhereNothing(float x, float y, bool quits, bool opens, bool reloads)
	{
		Play.Start();
		Host.Run(8);
		Play.Avatar.position = new Vector3(0, 0, 40);
		Host.Run(8);
		// (500, 590) falls inside Buy, which spans x 384 to 640 and y 576 to 608, and both opens
		// the page and quits; (450, 720) falls in Quit, (570, 720) in Restart, and (100, 100) in
		// no button.
		Host.Click(x, y);
		Host.Run(0.1f);
		Assert.Equal(quits, Host.quit);
		Assert.Equal(opens, Play.Log.ToString().Contains("OpenURL http://studio.example/"));
		// A reload puts her back at z 34; otherwise she stays at the z 40 set above.
		Assert.Equal(reloads ? 34 : 40, Play.Avatar.position.z);
	}

	[Fact]
	public void TheFourCreditPicturesFadeInEveryTwentySecondsAndThenTheCreditsTurnOff()
	{
		Play.Start();
		Host.Run(19);
		Assert.DoesNotContain(Host.screen, l => l.StartsWith("DrawTexture (0,"));
		Credits credits = GameObject.Find("Interface/Credits").GetComponent<Credits>();
		float time = credits.creditsTime;
		// A mouse-up passed straight to OnGUI must leave creditsTime unchanged.
		Event.current = new Event { type = EventType.MouseUp };
		credits.OnGUI();
		Assert.Equal(time, credits.creditsTime);
		// In each 20 s slot, in this order, the picture is drawn 2.5 s in and is gone by the
		// slot's end.
		foreach (string picture in new[] { "studio", "title", "authors", "press escape" })
		{
			Host.Run(2.5f);
			Assert.Contains(Host.screen, l => l.StartsWith("DrawTexture (0,") && l.Contains(picture));
			Host.Run(17.5f);
			Assert.DoesNotContain(Host.screen, l => l.StartsWith("DrawTexture (0,"));
		}
		Host.Run(2);
		// 2 s after the fourth slot, the Credits component is disabled.
		Assert.False(credits.enabled);
	}

	[Fact]
	public void EscapeShowsTheHelpWithTheVersionAndTheStudioLinkAndEscapeAgainHidesIt()
	{
		Play.Start();
		Host.Key(KeyCode.Escape);
		Host.Run(0.2f);
		Assert.Contains("Label (5, 748, 200, 20) \"Trial 1.01\" alpha 1.00", Host.screen);
		Assert.Contains(Host.screen, l => l.StartsWith("DrawTexture (128, 0, 768, 768) help"));
		Assert.False(GameObject.Find("Interface/Credits").GetComponent<Credits>().enabled);
		Host.Click(100, 100);
		Host.Frame();
		// A click away from the link logs no OpenURL call, while the click at (512, 744) logs one.
		Assert.DoesNotContain("OpenURL", Play.Log.ToString());
		Host.Click(512, 744);
		Host.Frame();
		Assert.Contains("OpenURL http://studio.example", Play.Log.ToString());
		Host.Key(KeyCode.Escape);
		Host.Run(0.2f);
		Assert.DoesNotContain(Host.screen, l => l.Contains("Trial"));
	}

	[Fact]
	public void OneCameraRendersIntoAScreenSizedTextureAndTheOtherDrawsItsTextureAtSixtyPercent()
	{
		Play.Start();
		RenderTexture texture = GameObject.Find("Full-screen camera").camera.targetTexture;
		Assert.Equal(new[] { 1024, 768 }, new[] { texture.width, texture.height });
		Assert.True(GameObject.Find("Full-screen camera").camera.enabled);
		// The second camera draws the texture in a box 614 wide, which is 60% of 1024 (614.4) with
		// the fraction dropped.
		Assert.Contains(Host.screen, l => l.StartsWith("Box (0, 0, 614, 768) render texture"));
	}
}
