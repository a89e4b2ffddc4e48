// The scene "Main", built in code as the engine would load it: the objects that the scripts look
// up by name, path or tag, the scripts on them, the fields that the engine's inspector would set,
// and blank placeholder art.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Build keeps no state of its own, because Host.Frame empties the scene before each call, so every
/// load must make all the objects again.
/// </summary>
public static class MainLevel
{
	/// <summary>Registers the builder as the level "Main", so that Application.LoadLevel rebuilds it.</summary>
	public static void Register()
	{
		// This has to run before Application.LoadLevel("Main") takes effect: LoadLevel only
		// records the name, and the next Host.Frame looks the builder up in Host.levels, where a
		// missing key throws.
		Host.levels["Main"] = Build;
	}

	public static void Build()
	{
		// Host.Frame starts and updates behaviours object by object in the order the objects enter
		// Host.objects. Components added here get Start on the next frame, once each is enabled.
		GameObject avatar = Make("Avatar", 0, 0, 34);
		GameObject bench = Make("Bench", 0.5f, 0, 5);
		GameObject head = Make("Head", 0, 1.6f, 34, avatar);
		GameObject mainCamera = Make("Main Camera", 0, 1.8f, 37);
		// These two get their Camera components further down, next to the overlays that read them.
		GameObject closeCamera = Make("Close camera");
		GameObject gravesCamera = Make("Graves camera");
		// GUIStyle is a class, so every script handed this one instance shares it, and a change to
		// its alignment shows in all of them.
		GUIStyle style = new GUIStyle();

		mainCamera.AddComponent<Camera>().fieldOfView = 40;
		mainCamera.AddComponent<Follow>().target = avatar.transform;
		mainCamera.AddComponent<Blur>();
		mainCamera.AddComponent<GrayscaleEffect>();
		mainCamera.AddComponent<NoiseEffect>();
		mainCamera.AddComponent<GlowEffect>();
		FullScreenMainCam fullScreen = mainCamera.AddComponent<FullScreenMainCam>();
		fullScreen.totStyle = style;
		// The texture takes its size from Screen at build time, 1024 by 768 with the stub's
		// values, and is not resized if Screen changes later.
		fullScreen.fullScreenTexture = new RenderTexture(Screen.width, Screen.height, 24);

		Systeem system = Make("_System").AddComponent<Systeem>();
		// mainCamera.camera is read here, so the Camera must already have been added above.
		system.mainCamera = mainCamera.camera;
		system.blackTexture = Image("black");

		avatar.AddComponent<CharacterController>();
		avatar.AddComponent<AvatarControl>().avatar = avatar;
		AvatarAnimation animation = avatar.AddComponent<AvatarAnimation>();
		animation.bench = bench.transform;
		animation.head = head;
		animation.avatar = avatar;
		AvatarFace face = avatar.AddComponent<AvatarFace>();
		face.leftLid = Make("Left lid", 0, 1.7f, 34, head).transform;
		face.rightLid = Make("Right lid", 0, 1.7f, 34, head).transform;
		face.jaw = Make("Jaw", 0, 1.5f, 34, head).transform;
		face.leftEye = Make("Left eye", 0, 1.7f, 34, head).transform;
		face.rightEye = Make("Right eye", 0, 1.7f, 34, head).transform;
		avatar.AddComponent<Death>().avatar = avatar;
		Animation clips = avatar.AddComponent<Animation>();
		// In the stub Animation, a Once clip stops when its time reaches its length. At speed 1
		// and 1/30 s a frame, "halt" (length 1) stops after about 30 frames, while Loop clips keep
		// running until stopped.
		foreach (string clip in new[] { "idle", "sit" }) clips.AddClip(clip, 4, WrapMode.Loop);
		clips.AddClip("walk normal", 1.6f, WrapMode.Loop);
		foreach (string clip in new[] { "walk head up", "walk head down" }) clips.AddClip(clip, 1.2f, WrapMode.Loop);
		clips.AddClip("walk backwards", 2, WrapMode.Loop);
		foreach (string clip in new[] { "turn left", "turn right" }) clips.AddClip(clip, 2.8f, WrapMode.Loop);
		clips.AddClip("empty", 1, WrapMode.Loop);
		clips.AddClip("halt", 1, WrapMode.Once);
		foreach (string clip in new[] { "idle1", "idle2", "sit1", "sit2", "die" }) clips.AddClip(clip, 3, WrapMode.Once);
		foreach (string clip in new[] { "sit down", "get up" }) clips.AddClip(clip, 2, WrapMode.Once);
		clips.AddClip("dead", 1, WrapMode.Once);
		// Each object in this scene gets at most one AudioSource, which matters because Host.Frame
		// advances only o.audio. The song is neither looping nor started here.
		Audio(avatar, "song", 180, false, false);
		head.AddComponent<Look>();

		Parent light = Make("Avatar light").AddComponent<Parent>();
		light.myParent = avatar.transform;
		light.yOffset = -3;

		GameObject sounds = Make("Sounds");
		sounds.AddComponent<Sounds>().avatarLocation = avatar.transform;
		FootSteps steps = sounds.AddComponent<FootSteps>();
		steps.avatar = avatar;
		// FootSteps needs public fields step1 to step10. GetField gives null for a missing or
		// non-public field, and SetValue on that throws, which ends Build. Each clip lasts 0.4 s.
		foreach (int i in Enumerable.Range(1, 10)) typeof(FootSteps).GetField("step" + i).SetValue(steps, new AudioClip("step" + i, 0.4f));
		// Each ambience object and its clip share a name, and the 60 s clip loops and starts
		// playing at once.
		foreach (string ambience in new[] { "AmbienceOutside", "AmbienceInside", "AmbienceCenter", "AmbienceWind" })
			Audio(Make(ambience), ambience, 60, true, true);

		GameObject ui = Make("Interface");
		Credits credits = Make("Credits", 0, 0, 0, ui).AddComponent<Credits>();
		credits.creditsStyle = style;
		credits.totTexture = new[] { Image("studio") };
		credits.titleTexture = new[] { Image("title") };
		credits.authorTexture = new[] { Image("authors") };
		credits.instructTexture = new[] { Image("press escape") };
		GameObject subtitlesObject = Make("Subtitles", 0, 0, 0, ui);
		GameObject under = Make("Subtitles under", 0, 0, 0, ui);
		subtitlesObject.AddComponent<GUIText>();
		under.AddComponent<GUIText>();
		Subtitles subtitles = subtitlesObject.AddComponent<Subtitles>();
		// Both fields hold the same array instance, so replacing an element through one changes it
		// for the other.
		subtitles.titleFonts = subtitles.titleUnderFonts = new[] { new Font("subtitle font") };
		subtitles.titleMaterials = new[] { new Material { name = "subtitle" } };
		subtitles.titleUnderMaterials = new[] { new Material { name = "subtitle shadow" } };
		subtitles.subtitlesUnder = under;
		// Data reads from a data folder beside the program's base directory. A missing file makes
		// File.ReadAllText throw and stops Build.
		subtitles.subtitles = new[] { Data("subtitles.txt") };
		subtitles.lyricsTime = Data("subtitle-times.txt");
		Instructions instructions = Make("Instructions", 0, 0, 0, ui).AddComponent<Instructions>();
		instructions.instructionsStyle = style;
		instructions.instructions = new[] { Image("help") };
		// Each Image call makes a new Texture, so Instructions and Fade get different objects that
		// are both named "studio link".
		instructions.totUrl = Image("studio link");
		Fade fade = Make("Fade", 0, 0, 0, ui).AddComponent<Fade>();
		fade.totStyle = style;
		fade.avatarPos = avatar.transform;
		fade.fadeTexture = Image("fade");
		fade.totUrl = Image("studio link");
		fade.buyTexture = Image("buy");

		GameObject clock = Make("Clock");
		clock.AddComponent<Clock>();
		Audio(clock, "bell", 3, false, false);
		GameObject city = Make("City");
		city.AddComponent<SoundsFromCity>();
		Audio(city, "city", 30, true, true);
		SoundsInSpace space = Make("Sounds in space", 0, 0, 20).AddComponent<SoundsInSpace>();
		space.avatar = avatar.transform;
		// SoundsInSpace needs public fields sound1 to sound8, filled the same way as the
		// footsteps, each with a 2 s clip.
		foreach (int i in Enumerable.Range(1, 8)) typeof(SoundsInSpace).GetField("sound" + i).SetValue(space, new AudioClip("sound" + i, 2));

		GameObject closeUp = Make("Close-up camera");
		closeUp.AddComponent<Camera>();
		CloseUp close = closeUp.AddComponent<CloseUp>();
		close.totStyle = style;
		close.avatarLocation = avatar.transform;
		closeUp.AddComponent<NoFog>();
		closeCamera.AddComponent<Camera>();
		GameObject overlay = Make("Close-up overlay");
		overlay.AddComponent<Renderer>();
		overlay.AddComponent<CameraOverlay>().mainCamera = mainCamera.camera;
		CloseUpInWorld inWorld = overlay.AddComponent<CloseUpInWorld>();
		inWorld.closeCamera = closeCamera.camera;
		inWorld.avatar = avatar.transform;

		gravesCamera.AddComponent<Camera>();
		GameObject gravesOverlay = Make("Graves overlay");
		gravesOverlay.AddComponent<Renderer>();
		gravesOverlay.AddComponent<CameraOverlay>().mainCamera = mainCamera.camera;
		GraveSpotting spotting = gravesOverlay.AddComponent<GraveSpotting>();
		spotting.gravesCamera = gravesCamera.camera;
		// The last two arguments of Make are pitch and yaw. Spot A ends up at (-6, 1.5, 10),
		// pitched 10 degrees and turned 40 degrees about y.
		spotting.skySpot = Make("Sky spot", 0, 20, 20, null, -60).transform;
		spotting.spotA = Make("Spot A", -6, 1.5f, 10, null, 10, 40).transform;
		spotting.spotB = Make("Spot B", 6, 1.5f, 14, null, 10, -40).transform;
		spotting.spotC = Make("Spot C", -4, 1, 24, null, 5, 150).transform;
		spotting.spotD = Make("Spot D", 5, 1, 28, null, 5, 200).transform;
		spotting.spotE = Make("Spot E", 0, 2, 2, null, 15, 180).transform;
		// The stub Renderer makes its own Material, so GraveSpotting holds the same instance the
		// overlay renderer uses.
		spotting.overlayMaterial = gravesOverlay.renderer.material;

		GameObject fullScreenCamera = Make("Full-screen camera");
		fullScreenCamera.AddComponent<Camera>();
		fullScreenCamera.AddComponent<FullScreenRenderTexture>().totStyle = style;

		Make("Birds").AddComponent<Birds>();
		GameObject bird = Make("Bird", 0, 0.1f, 20);
		bird.AddComponent<BirdMotion>();
		bird.AddComponent<BirdAnimation>();
		BirdAppearance look = bird.AddComponent<BirdAppearance>();
		look.redbreastFlyTX = Image("robin flying");
		look.redbreastSitTX = Image("robin sitting");
		look.sparrowFlyTX = Image("sparrow flying");
		look.sparrowSitTX = Image("sparrow sitting");
		Animation wings = bird.AddComponent<Animation>();
		wings.AddClip("Fly", 1, WrapMode.Loop);
		wings.AddClip("Poses", 2, WrapMode.Loop);
		Audio(bird, "wings", 1, true, false);
		// The inner Make runs first, so Armature_Fly is made under Bird, and then Bird_Flying is
		// made under it.
		Make("Bird_Flying", 0, 0.1f, 20, Make("Armature_Fly", 0, 0.1f, 20, bird)).AddComponent<Renderer>();
		Make("Bird_Sitting", 0, 0.1f, 20, Make("Armature_Sit", 0, 0.1f, 20, bird)).AddComponent<Renderer>();
		// This makes three "spot"-tagged objects at (-8, 0, 12), (6, 0, 20) and (-3, 0, 30), each
		// scaled 2 by 1 by 2.
		foreach (float[] at in new[] { new[] { -8f, 12f }, new[] { 6f, 20f }, new[] { -3f, 30f } })
		{
			GameObject spot = Make("Bird spot", at[0], 0, at[1]);
			spot.tag = "spot";
			spot.transform.localScale = new Vector3(2, 1, 2);
		}

		Wind wind = Make("Wind").AddComponent<Wind>();
		foreach (int i in Enumerable.Range(0, 10))
			typeof(Wind).GetField("tree" + (char)('A' + i)).SetValue(wind, Make("Tree " + (char)('A' + i), i % 2 == 0 ? -9 : 9, 0, 4 * i).transform);

		GameObject clouds = Make("Cloud shadows");
		clouds.AddComponent<Renderer>();
		clouds.AddComponent<CloudMotion>().floor = clouds;
		Make("Sky").AddComponent<SkyMotion>().theSkybox = new Material { name = "skybox" };

		GameObject graves = Make("Graves");
		graves.AddComponent<Shadows>();
		graves.AddComponent<LevelOfDetail>().mainCamera = mainCamera.transform;
		// z runs 0, 5, ..., 40. Even z puts a grave at x -3 and odd z at x 3. Only z = 0, 15 and
		// 30 pass z % 15 == 0, so three graves get the "receive shadows" tag.
		foreach (int z in Enumerable.Range(0, 9).Select(i => i * 5))
		{
			GameObject grave = Make("Grave " + z, z % 2 == 0 ? -3 : 3, 0, z, graves);
			grave.AddComponent<MeshFilter>();
			grave.AddComponent<Renderer>();
			if (z % 15 == 0) grave.tag = "receive shadows";
		}
	}

	/// <summary>
	/// Position and rotation are set first and the parent after. The rotation is
	/// Quaternion.Euler(pitch, yaw, 0), with no roll.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, float pitch = 0, float yaw = 0)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.transform.rotation = Quaternion.Euler(pitch, yaw, 0);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}

	/// <summary>
	/// This is blank placeholder art: every texture is 512 by 512 and carries only its name.
	/// </summary>
	static Texture Image(string name)
	{
		return new Texture(name, 512, 512);
	}

	static TextAsset Data(string file)
	{
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file)));
	}

	/// <summary>
	/// When play is false, isPlaying stays false until a script calls Play on the source.
	/// </summary>
	static void Audio(GameObject o, string clip, float length, bool loop, bool play)
	{
		AudioSource source = o.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip, length);
		source.loop = loop;
		if (play) source.Play();
	}
}
