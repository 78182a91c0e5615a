/*
 * Drives the game through Program.Execute as standard input would, then checks sprites, turns,
 * active flags and printed lines. Console output goes to a StringWriter for each test, and
 * Occurrences and the DoesNotContain checks read that output. xUnit makes a new instance per test,
 * so the constructor zeroes both prefs, rebuilds the scene and starts a new round before each
 * test, and Dispose puts the console back. The helpers find objects by name in Engine.objects,
 * where Find returns the first match.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's scene, time, prefs and events are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
	/// <summary>
	/// Console.SetOut is process-wide, so the old writer is kept for Dispose.
	/// </summary>
	private TextWriter console = Console.Out;
	private StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		// PlayerPrefs are static and outlive a test, so both keys are reset here.
		PlayerPrefs.SetInt("SoundEffect", 0);
		PlayerPrefs.SetInt("NowSeason", 0);
		Program.BuildScene();
		// EventManager's freeze state outlives a scene; a new round clears it.
		Program.Execute("refresh");
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	public class Recorder : MonoBehaviour
	{
		public int count;

		/// <summary>
		/// Engine.Call looks up non-public methods by name, so this private method can take the
		/// message. HitWithTag reads count afterwards, and it stays 0 if nothing sent the message.
		/// </summary>
		void goodWaySave(int distinctTags)
		{
			count = distinctTags;
		}
	}

	private static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Execute(line);
		}
	}

	private static GameObject Find(string name)
	{
		return Engine.objects.Find(delegate (GameObject found) { return found.name == name; });
	}

	private static string Sprite(string name)
	{
		Sprite sprite = Find(name).GetComponent<SpriteRenderer>().sprite;
		return sprite == null ? null : sprite.name;
	}

	private int Occurrences(string text, params string[] lines)
	{
		Run(lines);
		// Split yields one more piece than there are matches: "a-a" split on "a" gives three
		// pieces, so 2. The count covers all output since the test began.
		return output.ToString().Split(new string[] { text }, StringSplitOptions.None).Length - 1;
	}

	private static float Turn(string name)
	{
		return Find(name).transform.rotation.eulerAngles.z;
	}

	private static void Score(int hits)
	{
		for (int i = 0; i < hits; i++)
		{
			// Each asteroid gets its own tag (i, 0, 0) and hits the sphere at (1, 1).
			Program.Execute("asteroid " + i + " 0 0 1 1");
		}
	}

	// The count sent back to an asteroid of this tag, 0 when none is.
	private static int HitWithTag(float tag)
	{
		GameObject asteroid = new GameObject("Asteroid");
		asteroid.tag = "Asteroid";
		asteroid.AddComponent<Asteroid>().myTag = new Vector3(tag, 0, 0);
		Recorder recorder = asteroid.AddComponent<Recorder>();
		Program.Collide(asteroid, new Vector2(1, 1));
		return recorder.count;
	}

	[Fact]
	public void FreezeTurnsTheButtonUntilTappedAgain()
	{
		// Screen (64, 48) is world (-7, -4), the freeze button's centre.
		Run("touch 64 48");
		Assert.Equal("FreezeButton/On", Sprite("FreezeButton"));
		Transform overlay = Find("Freeze On").transform;
		Assert.True(overlay.gameObject.activeSelf);
		// The view is 50/3 by 10 at orthographic size 5, its lower-left corner at (-25/3, -5).
		Assert.Equal(-25f / 3, overlay.position.x, 3);
		Assert.Equal(-5f, overlay.position.y, 3);
		Assert.Equal(50f / 3 / 23 * 2, overlay.localScale.x, 3);
		Assert.Equal(10f / 13 * 2, overlay.localScale.y, 3);
		Run("wait 1");
		Assert.Equal(160f, Turn("FreezeButton"), 1);
		Run("touch 64 48", "wait 1");
		Assert.Equal("FreezeButton/Off", Sprite("FreezeButton"));
		Assert.False(overlay.gameObject.activeSelf);
		Assert.Equal(160f, Turn("FreezeButton"), 1);
		Assert.Contains("sound: freezeOn" + Environment.NewLine + "sound: freezeOff", output.ToString());
	}

	[Fact]
	public void NewRoundResetsTheFreezeButtonAndTheSphere()
	{
		Run("touch 64 48", "refresh", "wait 1");
		Assert.Equal("FreezeButton/Off", Sprite("FreezeButton"));
		Assert.False(Find("Freeze On").activeSelf);
		Assert.Equal(0f, Turn("FreezeButton"));
		Run("touch 64 48", "wait 1");
		Assert.Equal("FreezeButton/On", Sprite("FreezeButton"));
		Assert.Equal(160f, Turn("FreezeButton"), 1);

		Assert.Equal(1, HitWithTag(7));
		Score(69);
		// Screen (400, 240) is the view's centre, where the sphere sits.
		Run("touch 400 240", "pref NowSeason 2", "refresh");
		Assert.Null(Sprite("Fill"));
		Assert.Equal(0f, Turn("Fill"));
		// FindChild looks only at the camera's direct children.
		Assert.Null(Camera.main.transform.FindChild("DestinationTapeshSound(Clone)"));
		Assert.True(Find("Orbit").activeSelf);
		Assert.True(Find("Fill").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Find("Sphere").GetComponent<Animator>().enabled);
		Assert.Equal("Seasons/Season2/Sphere", Sprite("Sphere"));
		Assert.Equal("Seasons/Season2/Shadow", Sprite("Saye"));
		Assert.Equal(1, HitWithTag(7));
		Assert.Equal("Seasons/Frames/1", Sprite("Fill"));
	}

	[Fact]
	public void AsteroidsFillTheSphereAndItGlowsAtSeventy()
	{
		Run("asteroid 0 0 0 1 -1");
		Assert.Equal(45f, Turn("Fill"), 3);
		Assert.Equal("Seasons/Frames/1", Sprite("Fill"));
		// Find gives null once the asteroid has left Engine.objects.
		Assert.Null(Find("Asteroid"));
		Assert.Equal(2, HitWithTag(1));
		Assert.Equal(0, HitWithTag(1));
		Assert.Equal(3, HitWithTag(2));
		Score(4);
		Assert.Equal("Seasons/Frames/2", Sprite("Fill"));
		Score(61);
		Assert.False(Find("Sphere").GetComponent<Animator>().enabled);
		Assert.Null(Camera.main.transform.FindChild("DestinationTapeshSound(Clone)"));
		Score(2);
		Assert.Equal("Seasons/Frames/10", Sprite("Fill"));
		Assert.True(Find("Sphere").GetComponent<Animator>().enabled);
		Assert.Equal(1, Occurrences("DestinationTapeshSound(Clone)", "show"));
		Assert.Equal(Camera.main.transform, Find("DestinationTapeshSound(Clone)").transform.parent);
		Assert.Equal(45f, Turn("Fill"), 3);
	}

	[Fact]
	public void TappingAtSeventyBurstsTheSphereAndWinsOnce()
	{
		Score(69);
		Run("touch 400 240");
		Assert.True(Find("Orbit").activeSelf);
		Assert.DoesNotContain("terkidan", output.ToString());
		Score(1);
		Run("touch 400 240");
		Assert.Null(Find("DestinationTapeshSound(Clone)"));
		Assert.False(Find("Orbit").activeSelf);
		Assert.False(Find("Fill").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Find("Saye").GetComponent<SpriteRenderer>().enabled);
		// After 0.9 s there is no end yet, and 0.2 s later the end has come. The touch and wait
		// that follow must not give a second end or a second terkidan sound.
		Run("wait 0.9");
		Assert.DoesNotContain("end game", output.ToString());
		Run("wait 0.2", "touch 400 240", "wait 2");
		Assert.Equal(1, Occurrences("end game: True"));
		Assert.Equal(1, Occurrences("sound: terkidan"));
	}

	[Fact]
	public void SignReportsTheScoreAndLeadShowsIt()
	{
		// Sign is at screen (688, 432) and Lead at (688, 336); the whole output is compared, so
		// nothing else may be printed.
		Run("touch 688 432", "touch 688 336");
		Assert.Equal("GPGUI: Got Login Response: True" + Environment.NewLine + "GPGUI: OnSubmitScore: True" + Environment.NewLine
			+ "Play Games leaderboard YOUR_LEADERBOARD_ID: 80" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void LeadBeforeSignSaysNoPlayerIsSignedIn()
	{
		Run("touch 688 336");
		Assert.Equal("Play Games: no player is signed in" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void SoundEffectOffSilencesTheSoundsAndTheGlowClone()
	{
		// The two touches freeze and unfreeze with SoundEffect set to 1, and no sound line may
		// appear.
		Run("pref SoundEffect 1", "touch 64 48", "touch 64 48");
		Score(70);
		Run("touch 400 240");
		Assert.True(Find("Sphere").GetComponent<Animator>().enabled);
		Assert.Null(Find("DestinationTapeshSound(Clone)"));
		Assert.False(Find("Orbit").activeSelf);
		Assert.DoesNotContain("sound:", output.ToString());
	}

	[Fact]
	public void FullSphereAtHundredTurnsTheFillBackAndStaysPastIt()
	{
		Run("asteroid 0 0 0 1 -1");
		Score(99);
		Assert.Equal("Seasons/Season0/FullSphere", Sprite("Fill"));
		Assert.Equal(0f, Turn("Fill"));
		// Score sends tags 0 to 19 again, all of which Score(99) already sent.
		Score(20);
		Assert.Equal("Seasons/Season0/FullSphere", Sprite("Fill"));
	}
}
