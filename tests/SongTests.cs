/*
 * Checks what the seated song drives: the timing of the subtitles, the close-up and grave pictures
 * that fade in over the screen, and the volumes of the ambience and effects. Each test seats her
 * with Play.Sit and then advances game time until the song's clocks pass the points being checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SongTests
{
	[Fact]
	public void EachSubtitleShowsBetweenItsTimesInBothTextsAndIsBlankOtherwise()
	{
		Play.Start();
		Subtitles subtitles = GameObject.Find("Subtitles").GetComponent<Subtitles>();
		GUIText under = GameObject.Find("Subtitles under").guiText;
		string[] lines = subtitles.subtitles[0].text.Split('\n');
		Play.Sit();
		// Only this first wait's result is asserted; the later Until calls just advance time to
		// the next point, for at most 60 s each.
		Assert.True(Play.Until(() => subtitles.songTime > 7.5f));
		Assert.Equal("", subtitles.guiText.text);
		Play.Until(() => subtitles.songTime > 9);
		// The first line shows in both texts between songTime 9 and 15; the text is blank again
		// after 15, shows the second line after 18 and is blank after 50.
		Assert.Equal(lines[0], subtitles.guiText.text);
		Assert.Equal(lines[0], under.text);
		Play.Until(() => subtitles.songTime > 15);
		Assert.Equal("", under.text);
		Play.Until(() => subtitles.songTime > 18);
		Assert.Equal(lines[1], under.text);
		Play.Until(() => subtitles.songTime > 50);
		Assert.Equal("", under.text);
	}

	[Fact]
	public void AfterTwentySecondsSeatedTheCloseUpFadesInAndFadesOutWhenSheStands()
	{
		Play.Start();
		GameObject overlay = GameObject.Find("Close-up overlay");
		Play.Sit();
		Host.Run(19);
		// After 3.5 s of sitting plus 19 s, no render-texture box is drawn yet and the overlay is
		// hidden.
		Assert.Equal(-1, Play.Alpha("Box (0, 0, 1024, 768) render texture"));
		Assert.False(overlay.renderer.enabled);
		Host.Run(4);
		Assert.InRange(Play.Alpha("Box (0, 0, 1024, 768) render texture"), 0.01f, 0.7f);
		Assert.True(overlay.renderer.enabled);
		Assert.True(overlay.GetComponent<CameraOverlay>().enabled);
		Assert.True(GameObject.Find("Close camera").camera.enabled);
		float width = overlay.transform.localScale.x;
		GameObject.Find("Main Camera").transform.position += new Vector3(-2, 0, 0);
		Host.Frame();
		// Moving the main camera sideways must not change the overlay's width.
		Assert.Equal(width, overlay.transform.localScale.x, 0.0001f);
		Host.Hold("up");
		Host.Run(10);
		// Alpha returns -1 once the box is gone, so this check holds whether the close-up has
		// faded or has been removed.
		Assert.True(Play.Alpha("Box (0, 0, 1024, 768) render texture") < 0.05f);
	}

	[Fact]
	public void PastFortyFiveSecondsOfTheSongPicturesFromASpotFadeInAndOut()
	{
		Play.Start();
		GraveSpotting spotting = GameObject.Find("Graves overlay").GetComponent<GraveSpotting>();
		// devRender makes the overlay fully visible at maxAlpha and turns its camera on, and the
		// checks after sitting show that this does not last.
		spotting.devRender();
		Assert.Equal(spotting.maxAlpha, spotting.closeUpAlpha);
		Assert.True(spotting.renderer.enabled && spotting.gravesCamera.enabled);
		Play.Sit();
		Host.Run(44);
		Assert.False(spotting.renderer.enabled);
		Assert.True(Play.Until(() => spotting.closeUpAlpha > 0.1f, 60));
		Vector3 camera = spotting.gravesCamera.transform.position;
		// While a picture shows, the graves camera is at one of the spots, within 0.001.
		Assert.Contains(spotting.spots.Cast<Transform>(), spot => Vector3.Distance(spot.position, camera) < 0.001f);
		Assert.True(spotting.renderer.enabled && spotting.GetComponent<CameraOverlay>().enabled);
		// The overlay's tint alpha follows closeUpAlpha.
		Assert.Equal(spotting.closeUpAlpha, spotting.overlayMaterial.colors["_TintColor"].a);
		Assert.True(Play.Until(() => spotting.closeUpAlpha < 0.001f, 60));
		Assert.False(spotting.renderer.enabled);
	}

	[Fact]
	public void AmbienceFollowsTheAvatarsZAndEffectsDipWhileTheSongPlays()
	{
		Play.Start();
		Sounds sounds = GameObject.Find("Sounds").GetComponent<Sounds>();
		// Until returns false here, meaning maxSXvolume never dropped below zero during the first
		// 5 s.
		Assert.False(Play.Until(() => sounds.maxSXvolume < 0, 5));
		Host.Run(5);
		Assert.Equal(0.25f, Volume("AmbienceOutside"), 0.02f);
		Assert.Equal(0.15f, Volume("AmbienceInside"), 0.02f);
		Assert.Equal(0, Volume("AmbienceCenter"), 0.01f);
		Assert.True(Volume("AmbienceWind") > 0.03f);
		Play.Avatar.position = new Vector3(0, 0, 8);
		Host.Run(5);
		Assert.Equal(0, Volume("AmbienceOutside"), 0.01f);
		// At z 8 the outside and wind ambiences are silent, and the centre one is at 7% of
		// maxSXvolume.
		Assert.Equal(0.07f * sounds.maxSXvolume, Volume("AmbienceCenter"), 0.01f);
		Assert.Equal(0, Volume("AmbienceWind"), 0.01f);
		Play.Sit();
		Host.Run(30);
		// After 30 s of sitting, the effects level has dipped into the range 0.2 to 0.5.
		Assert.InRange(sounds.maxSXvolume, 0.2f, 0.5f);
	}

	static float Volume(string ambience)
	{
		// Reads the volume of the AudioSource on the scene object with that name.
		return GameObject.Find(ambience).audio.volume;
	}
}
