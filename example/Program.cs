// The host's part, as the engine would play it: builds the scene the scripts look up, then feeds
// touches, collisions and time from standard input, one command a line.
using System;
using System.Globalization;
using UnityEngine;

public class Program
{
	/// <summary>
	/// The object Collide sends every collision to; BuildScene sets it again on each build, so it
	/// is the current scene's sphere.
	/// </summary>
	public static GameObject sphere;
	public static GameController gameController;

	public static void Main()
	{
		// The scene is built, and its first frame run, before any command is read.
		BuildScene();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Execute(line);
		}
	}

	// Destroys the last scene first, so that each build starts afresh.
	public static void BuildScene()
	{
		// A copy is walked because Destroy removes from Engine.objects. A child already destroyed
		// with its parent is met again, but by then it is childless, inactive and out of the list,
		// so the second Destroy changes nothing.
		foreach (GameObject old in Engine.objects.ToArray())
		{
			UnityEngine.Object.Destroy(old);
		}
		// Removing before adding keeps a single PrintEndGame on the static event however often the
		// scene is rebuilt, so each end prints once.
		Points.OnEndGame -= PrintEndGame;
		Points.OnEndGame += PrintEndGame;
		GameObject camera = Make("Main Camera", null, 0, 0, 0);
		// Camera.main finds the camera by this tag, and GameController's raycast starts from it.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		// Size 5 makes the view 10 units high and 10 × 800 / 480 = 50/3 wide, which sets where
		// each screen point lands.
		camera.AddComponent<Camera>().orthographicSize = 5;
		// Behind everything else, and larger than the view, so that both screen corners hit it.
		GameObject background = Make("BackGround", camera.transform, 0, 0, 18);
		// Raycast keeps the nearest box front. At z 10 this box faces at 9.5, behind the faces at
		// -0.5 of the boxes at z 0, so a touch on a button hits the button and a touch elsewhere
		// hits the background.
		background.transform.position = new Vector3(0, 0, 10);
		Make("Freeze On", background.transform, 0, 0, 0).SetActive(false);
		GameObject controller = Make("GameController", null, 0, 0, 0);
		controller.tag = "GameController";
		gameController = controller.AddComponent<GameController>();

		// Screen (64, 48) maps to ((64/800 - 0.5) × 50/3, (48/480 - 0.5) × 10) = (-7, -4), this
		// button's centre.
		GameObject freeze = Make("FreezeButton", null, -7, -4, 1.5f);
		FreezeButton button = freeze.AddComponent<FreezeButton>();
		button.on = Resources.Load<Sprite>("FreezeButton/On");
		button.off = Resources.Load<Sprite>("FreezeButton/Off");
		button.freezeOn = Resources.Load<AudioClip>("freezeOn");
		button.freezeOff = Resources.Load<AudioClip>("freezeOff");
		freeze.AddComponent<SpriteRenderer>().sprite = button.off;

		GameObject destination = Make("Destination", null, 0, 0, 0);
		// The box is 3 wide at the origin, so screen (400, 240), the view's centre, touches it.
		sphere = Make("Sphere", destination.transform, 0, 0, 3);
		sphere.AddComponent<SpriteRenderer>();
		sphere.AddComponent<Animator>();
		Make("Fill", sphere.transform, 0, 0, 0).AddComponent<SpriteRenderer>();
		Make("Saye", sphere.transform, 0, 0, 0).AddComponent<SpriteRenderer>();
		Make("Orbit", destination.transform, 0, 0, 0).AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Orbit");
		Points points = sphere.AddComponent<Points>();
		points.DestinationTapeshSound = Make("DestinationTapeshSound", null, 0, 0, 0);
		points.terkidan = Resources.Load<AudioClip>("terkidan");

		// (6, 4) is reached from screen (688, 432): 6 / (50/3) + 0.5 = 0.86 of 800, and 4 / 10 +
		// 0.5 = 0.9 of 480. Lead at (6, 2) is reached from (688, 336).
		Make("Sign", null, 6, 4, 1.5f).AddComponent<Test2>();
		Make("Lead", null, 6, 2, 1.5f).AddComponent<Test2>();
		// The first frame runs every Start.
		Engine.Frame(0);
	}

	/// <summary>
	/// The parent is set before the position so that x and y are world coordinates; a colliderSize
	/// of 0 or less leaves the object out of raycasts.
	/// </summary>
	private static GameObject Make(string name, Transform parent, float x, float y, float colliderSize)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.position = new Vector3(x, y, 0);
		if (colliderSize > 0)
		{
			made.AddComponent<BoxCollider>().size = new Vector3(colliderSize, colliderSize, 1);
		}
		return made;
	}

	private static void PrintEndGame(bool winFlag)
	{
		Console.WriteLine("end game: " + winFlag);
	}

	public static void Execute(string line)
	{
		// Runs of spaces count as one, and a blank line gives an empty command, which falls to the
		// usage text.
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		try
		{
			if (command == "touch" && words.Length == 3)
			{
				Touch touch = new Touch();
				touch.position = new Vector2(Number(words[1]), Number(words[2]));
				touch.phase = TouchPhase.Began;
				// The touch lasts one zero-length frame in phase Began and is cleared afterwards,
				// so later frames see no touch.
				Input.touches = new Touch[] { touch };
				Engine.Frame(0);
				Input.touches = new Touch[0];
			}
			else if (command == "asteroid" && words.Length == 6)
			{
				GameObject asteroid = new GameObject("Asteroid");
				asteroid.tag = "Asteroid";
				asteroid.AddComponent<Asteroid>().myTag = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
				Collide(asteroid, new Vector2(Number(words[4]), Number(words[5])));
			}
			else if (command == "wait" && words.Length == 2)
			{
				// Time moves in steps of at most 0.05 s, the last step taking what is left: wait
				// 0.12 runs frames of 0.05, 0.05 and about 0.02.
				for (float left = Number(words[1]); left > 0; left -= 0.05f)
				{
					Engine.Frame(Math.Min(0.05f, left));
				}
			}
			else if (command == "refresh" && words.Length == 1)
			{
				gameController.Refresh();
			}
			else if (command == "pref" && words.Length == 3)
			{
				PlayerPrefs.SetInt(words[1], int.Parse(words[2], CultureInfo.InvariantCulture));
			}
			else if (command == "show" && words.Length == 1)
			{
				Show();
			}
			else
			{
				// Unknown commands and wrong word counts reach the same usage line as numbers that
				// fail to parse.
				throw new FormatException();
			}
		}
		catch (FormatException)
		{
			Console.WriteLine("commands: touch X Y | asteroid TX TY TZ PX PY | wait SECONDS | refresh | pref KEY N | show");
		}
	}

	// The physics' part: the asteroid hits the sphere at a world point.
	public static void Collide(GameObject asteroid, Vector2 point)
	{
		Collision2D collision = new Collision2D();
		collision.gameObject = asteroid;
		ContactPoint2D contact = new ContactPoint2D();
		contact.point = point;
		collision.contacts = new ContactPoint2D[] { contact };
		// With RequireReceiver the message throws when no component of the sphere has
		// OnCollisionEnter2D, and Execute catches only FormatException.
		sphere.SendMessage("OnCollisionEnter2D", collision, SendMessageOptions.RequireReceiver);
	}

	private static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private static void Show()
	{
		foreach (GameObject shown in Engine.objects)
		{
			SpriteRenderer renderer = shown.GetComponent<SpriteRenderer>();
			// The text is none without a renderer, blank without a sprite, and otherwise the
			// sprite's name, which is its load path; a disabled renderer adds (hidden).
			string sprite = renderer == null ? "none" : (renderer.sprite == null ? "blank" : renderer.sprite.name) + (renderer.enabled ? "" : " (hidden)");
			Vector3 position = shown.transform.position;
			Vector3 scale = shown.transform.localScale;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1}, sprite {2}, position ({3:0.##}, {4:0.##}), scale ({5:0.##}, {6:0.##}), rotation {7:0.#}",
				shown.name, shown.activeSelf ? "active" : "inactive", sprite, position.x, position.y, scale.x, scale.y, shown.transform.rotation.eulerAngles.z));
		}
	}
}
