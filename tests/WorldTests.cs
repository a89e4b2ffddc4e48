/*
 * Each test starts the scene through Play.Start, advances it frame by frame with Host.Frame,
 * Host.Run or Play.Until, and then checks behaviour through objects found by name or tag. Tests
 * share static state in Play and Host, such as the avatar position and the recorded one-shot
 * sounds, so each test calls Play.Start first. Where a test needs conditions that would otherwise
 * take too long to reach, such as the hour, a sound's distance or a camera's fog, it sets them
 * directly.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

public class WorldTests
{
	[Fact]
	public void OnTheHourTheBellStrikesAsOftenAsTheHourFiveSecondsApart()
	{
		Play.Start();
		Clock clock = GameObject.Find("Clock").GetComponent<Clock>();
		System.DateTime now = System.DateTime.Now;
		// The offset is chosen so that hour*60 + minute + minuteOffset comes to 65 before Start;
		// after the extra 60 it comes to 125, and the test then expects two strikes.
		clock.minuteOffset = 65 - now.Hour * 60 - now.Minute;
		clock.Start();
		clock.minuteOffset += 60;
		Stopwatch watch = Stopwatch.StartNew();
		Host.Frame();
		Assert.True(clock.chime);
		// The 12000 ms cap stops the loop if the chime never ends.
		while (clock.chime && watch.ElapsedMilliseconds < 12000)
		{
			Thread.Sleep(20);
			Host.Frame();
		}
		Assert.Equal(2, clock.chimecount);
		Assert.Equal(2, Regex.Matches(Play.Log.ToString(), "ding").Count);
		// Two strikes five seconds apart need at least about 4 seconds. The upper bound allows for
		// frame delays.
		Assert.InRange(watch.ElapsedMilliseconds, 4000, 11000);
	}

	[Fact]
	public void SoundsPlayNearTheObjectQuieterWithDistanceSilentFarAwayAndAClipObjectGoesAfterItsClip()
	{
		Play.Start();
		SoundsInSpace space = GameObject.Find("Sounds in space").GetComponent<SoundsInSpace>();
		Host.Run(30);
		var sounds = Host.oneShots.Where(s => s.clip.name.StartsWith("sound")).ToList();
		Assert.NotEmpty(sounds);
		// Every recorded "sound" one-shot must be within 20 units of (0,0,20) and no louder than
		// 0.3.
		Assert.All(sounds, s => Assert.True(Vector3.Distance(s.position, new Vector3(0, 0, 20)) <= 20 && s.volume <= 0.3f));
		Assert.Equal(0.3f, space.distanceFactor, 0.001f);
		// Moving the avatar to z = 45 should put it beyond hearing, so no new "sound" one-shots
		// may appear.
		Play.Avatar.position = new Vector3(0, 0, 45);
		Host.oneShots.Clear();
		Host.Run(30);
		Assert.DoesNotContain(Host.oneShots, s => s.clip.name.StartsWith("sound"));
		AudioSource source = space.PlayAudioClip(space.sound1, new Vector3(1, 2, 3), 0.5f);
		Assert.True(source.isPlaying);
		Assert.Equal(3, GameObject.Find("One shot audio").transform.position.z);
		// After 2.1 seconds of play, the temporary "One shot audio" object must have been
		// destroyed.
		Host.Run(2.1f);
		Assert.Null(GameObject.Find("One shot audio"));
	}

	[Fact]
	public void EveryFiveSecondsTheCityJumpsLeftOrRight()
	{
		Play.Start();
		Transform city = GameObject.Find("City").transform;
		var seen = new HashSet<float>();
		for (int i = 0; i < 16; i++)
		{
			Host.Run(5.1f);
			// Each jump must leave |x| between 100 and 199. Requiring more than 12 distinct values
			// over 16 jumps, with both signs, rules out a fixed pair of positions.
			Assert.InRange(System.Math.Abs(city.position.x), 100, 199);
			seen.Add(city.position.x);
		}
		Assert.True(seen.Count > 12 && seen.Min() < 0 && seen.Max() > 0);
	}

	[Fact]
	public void TenBirdsAppearFlyInAnArchLandSitAndFlyAgain()
	{
		Play.Start();
		Host.Run(3);
		GameObject[] birds = Enumerable.Range(0, 10).Select(i => GameObject.Find("Bird" + i)).ToArray();
		Assert.All(birds, Assert.NotNull);
		Assert.Contains(birds, b => b.GetComponentsInChildren(typeof(Renderer)).Any(r => ((Renderer)r).material.mainTexture != null));
		BirdMotion bird = birds[0].GetComponent<BirdMotion>();
		Renderer flying = GameObject.Find("Bird0/Armature_Fly/Bird_Flying").renderer;
		Renderer sitting = GameObject.Find("Bird0/Armature_Sit/Bird_Sitting").renderer;
		Assert.True(flying.enabled && !sitting.enabled);
		GameObject[] spots = GameObject.FindGameObjectsWithTag("spot");
		Vector3[] perches = spots.Select(spot => spot.transform.position).ToArray();
		float arch = 0;
		Assert.True(Play.Until(() =>
		{
			// The arch is the bird's greatest height above the straight line from startY to endY
			// at the current fraction of its flight.
			arch = System.Math.Max(arch, bird.transform.position.y - Mathf.Lerp(bird.startY, bird.endY, bird.fraction));
			return !bird.flying;
		}));
		Assert.True(arch > 0.4f);
		Assert.Contains(spots, spot => System.Math.Abs(spot.transform.position.x - bird.transform.position.x) <= 2 && System.Math.Abs(spot.transform.position.z - bird.transform.position.z) <= 2);
		// Landing must not move any perch.
		Assert.Equal(perches, spots.Select(spot => spot.transform.position));
		Assert.True(Play.Until(() => !bird.flying && sitting.enabled && !flying.enabled));
		Assert.True(Play.Until(() => bird.flying));
		Host.Frame();
		Assert.True(flying.enabled && !sitting.enabled);
		Assert.True(Play.Until(() => bird.flying && bird.audio.isPlaying));
	}

	[Fact]
	public void TenTreesSwayAboutZEachAtItsOwnSpeedAndStrength()
	{
		Play.Start();
		Wind wind = GameObject.Find("Wind").GetComponent<Wind>();
		Transform[] trees = wind.trees.Cast<Transform>().ToArray();
		float[] sway = new float[10];
		for (int frame = 0; frame < 300; frame++)
		{
			Host.Frame();
			for (int i = 0; i < 10; i++)
			{
				// Removing the base Euler(270, 0, 0) rotation leaves only the sway. A pure z
				// rotation has x and y quaternion components of zero.
				Quaternion r = Quaternion.Inverse(Quaternion.Euler(270, 0, 0)) * trees[i].rotation;
				Assert.Equal(0, r.x * r.x + r.y * r.y, 0.00001f);
				// The angle is 2*asin(|z|), converted to degrees. For example, z = 0.0436 gives
				// about 5 degrees.
				sway[i] = System.Math.Max(sway[i], (float)(System.Math.Asin(System.Math.Abs(r.z)) * 360 / System.Math.PI));
			}
		}
		Assert.All(sway, s => Assert.InRange(s, 0.5f, 5.01f));
		// Distinct maxima show that each tree sways with its own strength.
		Assert.Equal(10, sway.Distinct().Count());
	}

	[Fact]
	public void TheFloorsAndTheSkysTexturesScroll()
	{
		Play.Start();
		Material clouds = GameObject.Find("Cloud shadows").renderer.material;
		Material sky = GameObject.Find("Sky").GetComponent<SkyMotion>().theSkybox;
		Vector2 before = clouds.mainTextureOffset;
		float skyBefore = sky.mainTextureOffset.x;
		Host.Run(1);
		// After one second, the cloud offset should have advanced by 0.02 in x and 0.01 in y, and
		// the sky offset by 15 in x.
		Assert.Equal(before.x + 0.02f, clouds.mainTextureOffset.x, 0.001f);
		Assert.Equal(before.y + 0.01f, clouds.mainTextureOffset.y, 0.001f);
		Assert.Equal(skyBefore + 15, sky.mainTextureOffset.x, 0.001f);
	}

	public class FogProbe : MonoBehaviour
	{
		public bool fog = true;

		/// <summary>
		/// Unity calls this before the camera it is attached to renders, so fog records the fog
		/// setting during that camera's render.
		/// </summary>
		public void OnPreRender()
		{
			fog = RenderSettings.fog;
		}
	}

	[Fact]
	public void FogIsOffWhileTheCloseUpCameraRendersAndOnAfter()
	{
		Play.Start();
		FogProbe probe = GameObject.Find("Close-up camera").AddComponent<FogProbe>();
		Host.Frame();
		Assert.False(probe.fog);
		Assert.True(RenderSettings.fog);
	}

	[Fact]
	public void OnlyGravesTaggedToReceiveShadowsReceiveThemAndNoneCasts()
	{
		Play.Start();
		Renderer[] graves = GameObject.Find("Graves").GetComponentsInChildren(typeof(Renderer)).Cast<Renderer>().ToArray();
		Assert.All(graves, r => Assert.False(r.castShadows));
		// A grave receives shadows exactly when it carries the "receive shadows" tag.
		Assert.All(graves, r => Assert.Equal(r.CompareTag("receive shadows"), r.receiveShadows));
		Assert.Contains(graves, r => r.receiveShadows);
	}

	[Fact]
	public void GravesFarBehindTheCameraAreHiddenButThoseReceivingShadows()
	{
		Play.Start();
		Host.Run(1);
		Assert.False(GameObject.Find("Grave 5").renderer.enabled);
		Assert.True(GameObject.Find("Grave 15").renderer.enabled);
		Assert.True(GameObject.Find("Grave 20").renderer.enabled);
		// Moving the avatar to z = 6 should bring Grave 5 back into view within three seconds.
		Play.Avatar.position = new Vector3(0, 0, 6);
		Host.Run(3);
		Assert.True(GameObject.Find("Grave 5").renderer.enabled);
	}
}
