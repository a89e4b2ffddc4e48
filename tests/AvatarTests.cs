/*
 * Drives the avatar with held keys and game time and checks walking, turning, sitting at the
 * bench, face and head motion, footsteps, the camera's trailing, the light's following and that
 * the trial never ends in death. Each test starts with Play.Start, which resets the Host and loads
 * a fresh scene. Time then advances through Host.Run, Host.Frame or Play.Until, with keys pressed
 * and let go through Host.Hold and Host.Release.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AvatarTests
{
	[Fact]
	public void UpWalksDownBacksArrowsTurnAndNothingMovesWhileSeated()
	{
		Play.Start();
		Host.Hold("up");
		Host.Run(3);
		Assert.Equal(33.1f, Play.Avatar.position.z, 0.01f);
		Host.Release("up");
		Host.Hold("down");
		Host.Run(2);
		// Backing up for 2 s shifts z by 0.6, from 33.1 to 33.7.
		Assert.Equal(33.7f, Play.Avatar.position.z, 0.01f);
		Host.Release("down");
		Host.Hold("right");
		Host.Run(2);
		Assert.InRange(Play.Avatar.rotation.eulerAngles.y, 5, 90);
		Host.Release("right");
		Play.Sit();
		Host.Hold("down");
		Host.Hold("left");
		Host.Run(2);
		// Play.Sit placed her at z 5 with the identity rotation, so an exact z of 5 and a zero y
		// component show that down and left were both ignored while she was seated.
		Assert.Equal(1, Play.Figure.sitting);
		Assert.Equal(5, Play.Avatar.position.z);
		Assert.Equal(0, Play.Avatar.rotation.y, 0.001f);
	}

	[Fact]
	public void WalkStylesHaltIdleAndTurnsPlayTheirClips()
	{
		Play.Start();
		Animation clips = Play.Avatar.animation;
		Host.Hold("up");
		Host.Run(1);
		Assert.Equal("walk normal", Play.Figure.currentWalk);
		// The first walking frame uses the normal walk, and within 10 s a style numbered above
		// zero is chosen and its clip must be playing.
		Assert.True(Play.Until(() => Play.Figure.currentWalkNum > 0, 10));
		Assert.True(clips.IsPlaying(Play.Figure.currentWalk));
		Host.Release("up");
		Host.Frame();
		// Letting go of up starts the halt clip and the idle clip in the same frame.
		Assert.True(clips.IsPlaying("halt"));
		Assert.True(clips.IsPlaying("idle"));
		Host.Hold("left");
		Host.Frame();
		Assert.True(clips.IsPlaying("turn left"));
	}

	[Fact]
	public void StillAtTheBenchSheSitsTheSongRisesAndUpGetsHerUpAndFadesItOut()
	{
		Play.Start();
		AudioSource song = Play.Avatar.audio;
		Play.Avatar.position = new Vector3(0, 0, 5);
		// Standing still at z 5, she has not sat after 2.9 s but has after 3.2 s, so sitting
		// starts near 3 s of stillness.
		Host.Run(2.9f);
		Assert.Equal(0, Play.Figure.sitting);
		Host.Run(0.3f);
		Assert.Equal(1, Play.Figure.sitting);
		Assert.True(Play.Until(() => song.isPlaying, 6));
		float volume = song.volume;
		Host.Run(2);
		Assert.True(song.volume > volume);
		Host.Hold("up");
		Host.Frame();
		// Sitting becomes -1 on the frame up is pressed, which marks getting up, and returns to 0
		// once the get-up clip has ended.
		Assert.Equal(-1, Play.Figure.sitting);
		Assert.True(Play.Until(() => Play.Figure.sitting == 0, 3));
		Assert.False(Play.Avatar.animation.IsPlaying("get up"));
		Assert.True(Play.Until(() => !song.isPlaying, 10));
		// The fade-out ends with the volume below zero, not at zero.
		Assert.True(song.volume < 0);
	}

	[Theory]
	[InlineData(1.6f, 0)]
	[InlineData(0, 10)]
	public void OffTheBenchOrTurnedAwayFromItSheDoesNotSit(float x, float yaw)
	{
		// Being 1.6 to the side, or turned 10° away, is each enough on its own to keep her
		// standing for 5 s.
		Play.Start();
		Play.Avatar.position = new Vector3(x, 0, 5);
		Play.Avatar.rotation = Quaternion.Euler(0, yaw, 0);
		Host.Run(5);
		Assert.Equal(0, Play.Figure.sitting);
	}

	[Fact]
	public void LidsBlinkTheJawMovesAndTheEyesGlance()
	{
		Play.Start();
		AvatarFace face = Play.Avatar.GetComponent<AvatarFace>();
		float lid = 0, jaw = 360, eye = 0;
		// At the 30 frames a second that Play.Until counts, 1200 frames is 40 s; the loop keeps
		// the largest lid angle, the smallest jaw angle and the largest eye offset from 270°.
		for (int i = 0; i < 1200; i++)
		{
			Host.Frame();
			lid = System.Math.Max(lid, face.leftLid.localEulerAngles.z);
			jaw = System.Math.Min(jaw, face.jaw.localEulerAngles.z);
			eye = System.Math.Max(eye, System.Math.Abs(face.rightEye.localEulerAngles.z - 270));
		}
		Assert.InRange(lid, 285, 291);
		Assert.InRange(jaw, 252, 254);
		Assert.True(eye > 5);
	}

	[Fact]
	public void TheHeadTurnsTowardTheBenchWhenSheIsReadyAndLookAddsItsOffset()
	{
		Play.Start();
		Transform head = GameObject.Find("Head").transform;
		Quaternion before = head.rotation;
		Host.Frame();
		// SameRotation compares the absolute dot product, so q and -q count as the same rotation.
		Play.SameRotation(before * Quaternion.Euler(100, 0, 0), head.rotation);
		Play.Avatar.position = new Vector3(0, 0, 5);
		Host.Run(1);
		Assert.True(Play.Figure.lookFactor < -0.5f);
		before = head.rotation;
		Host.Frame();
		float look = Play.Figure.lookFactor;
		// For a look of -0.6, the extra turn expected is Euler(-42, -8.4, 0), applied before the
		// same 100° turn about x.
		Play.SameRotation(before * Quaternion.Euler(70 * look, 14 * look, 0) * Quaternion.Euler(100, 0, 0), head.rotation);
	}

	[Fact]
	public void StepsSoundOnWalkFramesAtWalkVolumeAndOnTurnAndBackwardFramesAtTurnVolume()
	{
		Play.Start();
		foreach (string key in new[] { "up", "left", "down" })
		{
			Host.Hold(key);
			Host.Run(4);
			Host.Release(key);
			// Only one-shots whose clip name starts with "step" are counted.
			float[] volumes = Host.oneShots.Where(s => s.clip.name.StartsWith("step")).Select(s => s.volume).ToArray();
			Assert.NotEmpty(volumes);
			// Walking with up plays steps at 0.6; turning with left and backing with down both
			// play them at 0.3.
			Assert.All(volumes, v => Assert.Equal(key == "up" ? 0.6f : 0.3f, v));
			// Steps made while she comes to a stop are cleared with the rest, so they are never
			// counted against the next key.
			Host.Run(1);
			Host.oneShots.Clear();
		}
	}

	[Fact]
	public void TheCameraTrailsBlendsFromChapelToGateAndZoomsOutSidewaysOrAfterSittingLong()
	{
		Play.Start();
		Transform view = GameObject.Find("Main Camera").transform;
		Play.Avatar.position = new Vector3(0, 0, 6);
		Host.Run(3);
		// After 3 s at z 6, the camera settles at a field of view of 44, a height of 1.16, z 10.6
		// and a 1° turn about x.
		Assert.Equal(44, view.camera.fieldOfView, 0.01f);
		Assert.Equal(1.16f, view.position.y, 0.01f);
		Assert.Equal(10.6f, view.position.z, 0.05f);
		Assert.Equal(1, view.rotation.eulerAngles.x, 0.01f);
		Play.Avatar.position = new Vector3(3, 0, 6);
		Host.Run(3);
		// Moving her 3 to the side pulls the camera back to z 13.6, 3 further than when she was
		// centred.
		Assert.Equal(13.6f, view.position.z, 0.05f);
		Play.Sit();
		Host.Run(36);
		// Once she has been seated for 30 s, the camera recedes 0.1 per second of sitTime; a
		// sitTime of 35 gives z 10.167.
		Assert.Equal(9.667f + (Play.Figure.sitTime - 30) * 0.1f, view.position.z, 0.1f);
		Play.Avatar.position = new Vector3(0, 0, 45);
		Host.Run(3);
		Assert.Equal(42, view.position.z);
	}

	[Fact]
	public void TheTrialNeverDiesHoweverLongSheSitsAndTheSongPlaysOnce()
	{
		Play.Start();
		Play.Sit();
		// After 300 s seated she is not dead, control is still enabled, the stored Dead value is
		// 0, she is still sitting and the song has stopped instead of repeating.
		Host.Run(300);
		Assert.False(Play.Avatar.GetComponent<Death>().dead);
		Assert.True(Play.Avatar.GetComponent<AvatarControl>().enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("Dead"));
		Assert.Equal(1, Play.Figure.sitting);
		Assert.False(Play.Avatar.audio.isPlaying);
	}

	[Fact]
	public void TheLightKeepsItsOffsetFromTheAvatarOrBecomesItsChild()
	{
		Play.Start();
		Transform light = GameObject.Find("Avatar light").transform;
		Host.Hold("up");
		Host.Run(2);
		Assert.Equal(Play.Avatar.position.z, light.position.z, 0.001f);
		Assert.Equal(3, light.position.y, 0.001f);
		light.GetComponent<Parent>().fullParent = true;
		Host.Frame();
		// Setting fullParent makes the light a child of her transform within one frame.
		Assert.Same(Play.Avatar, light.parent);
	}
}
