using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Points class.
/// </summary>
public class Points : MonoBehaviour
{
    /// <summary>
    /// The on end game event.
    /// </summary>
    public delegate void OnEndGameEvent(bool winFlag);
    /// <summary>
    /// Occurs when on end game.
    /// </summary>
    public static event OnEndGameEvent OnEndGame;

	/// <summary>
	/// The game controller.
	/// </summary>
	private GameObject gameController;
    /// <summary>
    /// The start time.
    /// </summary>
    private float startTime;
    /// <summary>
    /// The allow time.
    /// </summary>
    public float allowTime = 10;
    /// <summary>
    /// The end game.
    /// </summary>
    private bool endGame;
	/// <summary>
	/// The destination tapesh sound.
	/// </summary>
	public GameObject DestinationTapeshSound;
	/// <summary>
	/// The terkidan.
	/// </summary>
	public AudioClip terkidan;
	/// <summary>
	/// The beat.
	/// </summary>
	public AudioClip beat;

    /// <summary>
    /// The point.
    /// </summary>
    private int point = 0;
    /// <summary>
    /// The total point.
    /// </summary>
    private int totalPoint = 100;
	/// <summary>
	/// The needed point.
	/// </summary>
	private int neededPoint = 70;

    /// <summary>
    /// The enter tags.
    /// </summary>
    private List<Vector3> enterTags = new List<Vector3>();

    /// <summary>
    /// The tapesh sound created.
    /// </summary>
    private bool tapeshSoundCreated= false;

    private List<Sprite> loadFrames = new List<Sprite>();
    private int frameNumber = 15;
    private Quaternion firstRotation;

    private RuntimeAnimatorController terekidan;
    private RuntimeAnimatorController scale;
    private bool onEndAnimation;
    private bool terekSoundPlayed;

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        GameController.OnRefresh += HandleOnRefresh;
        // The sphere listens to its own static event so endGame is set when it or any other raiser
        // reports the end.
        OnEndGame += HandleOnEndGame;
    }

    /// <summary>
    /// Raises the disable event.
    /// </summary>
    void OnDisable()
    {
        GameController.OnRefresh -= HandleOnRefresh;
        // Unsubscribing matches OnEnable so a disabled sphere ignores refreshes and end events.
        OnEndGame -= HandleOnEndGame;
    }

    /// <summary>
    /// Handles the on end game event.
    /// </summary>
    /// <param name="winFlag">If set to <c>true</c> win flag.</param>
    private void HandleOnEndGame(bool winFlag)
    {
        endGame = true;
    }

    /// <summary>
    /// Handles the on refresh event.
    /// </summary>
    private void HandleOnRefresh()
    {
        Reset();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
		gameController = GameObject.FindGameObjectWithTag("GameController");
        // Kept so Reset and the 100-point case can undo the first-hit rotation.
        firstRotation = transform.FindChild("Fill").rotation;
        // Loads frames 1 to 14 from Resources; the 15th slot is filled next with the current
        // season's full sphere.
        for(int i=0; i<frameNumber-1;i++)
        {
            loadFrames.Add(Resources.Load<Sprite>("Seasons/Frames/" + (i + 1)));
        }
        loadFrames.Add(Resources.Load<Sprite>("Seasons/Season" + PlayerPrefs.GetInt("NowSeason") + "/FullSphere"));
        terekidan = Resources.Load<RuntimeAnimatorController>("Seasons/Season" + PlayerPrefs.GetInt("NowSeason") + "/Terekidan");
        scale = Resources.Load<RuntimeAnimatorController>("Seasons/Season" + PlayerPrefs.GetInt("NowSeason") + "/Scale");
        startTime = Time.time;
        Reset();
    }

    private void OnTouch ()
    {
        // A touch bursts the sphere only while the game is running and the needed points are
        // reached.
        if (Input.touches[0].phase == TouchPhase.Began && endGame == false && point>=neededPoint)
        {
            DestroyDestination();
        }
    }

    /// <summary>
    /// Raises the collision enter2 d event.
    /// </summary>
    /// <param name="collision">Collision.</param>
    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Asteroid")
        {
            point++;
            bool isBefore = false;
			Vector3 tag = collision.gameObject.GetComponent<Asteroid>().myTag;
			// A tag is recorded once; asteroids sharing a tag already seen still score but are not
			// sent goodWaySave.
			for(int i=0; i<enterTags.Count; i++)
            {
				if(tag == enterTags[i])
                {
                    isBefore = true;
                }
            }
            if(isBefore == false)
            {
				enterTags.Add (tag);
				// Receives the count of distinct tags so far, 1 for the first new tag.
				collision.gameObject.SendMessage ("goodWaySave",enterTags.Count,SendMessageOptions.DontRequireReceiver);
            }
            // Passes the seconds elapsed since the last Start or Reset.
            gameController.SendMessage("EatPoint", Time.time - startTime, SendMessageOptions.DontRequireReceiver);
            Destroy(collision.gameObject);
            // On the first hit only, the fill is turned so its bottom, the (0, -1) direction,
            // faces the contact point; Vector2.Angle is unsigned, so the sign is taken from the
            // contact's x offset.
            if (point == 1)
            {
                Vector2 spherePosition = transform.position;
                Vector2 contactOffset = collision.contacts[0].point - spherePosition;
                float Angle = Vector2.Angle(new Vector2(0, -1), contactOffset);
                if (contactOffset.x < 0)
                {
                    Angle = Angle * -1;
                }
                transform.FindChild("Fill").Rotate(Vector3.forward, Angle);
            }
            // At 100 points the fill is the full sphere sprite, so it goes back to its starting
            // rotation.
            if (point == totalPoint)
            {
                transform.FindChild("Fill").rotation = firstRotation;
            }
            // The frame index is point * 14 / totalPoint with integer division, so with totalPoint
            // 100 and 15 frames, point 0-7 picks frame 0, point 70 picks frame 9, and point 100
            // picks index 14, the seasonal full sphere, which stays past 107 points.
            gameObject.transform.FindChild("Fill").gameObject.GetComponent<SpriteRenderer>().sprite = loadFrames[Mathf.Min(point * 14/ totalPoint, frameNumber - 1)];
            if (point>=neededPoint)
            {
                GetComponent<Animator>().enabled = true;
                // The glow sound is made once per round even though every later hit also passes
                // the threshold.
                if (tapeshSoundCreated == false)
                {
                    tapeshSoundCreated = true;
                    // Sound plays only when the SoundEffect preference is 0.
                    if (PlayerPrefs.GetInt("SoundEffect") == 0)
                    {
					    // The clone is parented to the main camera and later found by its
					    // "(Clone)" name there, so Reset and DestroyDestination can remove it.
					    GameObject newDestinationTapeshSound = Instantiate(DestinationTapeshSound,Camera.main.transform.position,new Quaternion(0,0,0,0)) as GameObject;
                        newDestinationTapeshSound.transform.parent = Camera.main.transform;
                        newDestinationTapeshSound.transform.localPosition = new Vector3(0,0,0);
                        
                    }
                }
            }
        }
    }

    void Update()
    {
        if (onEndAnimation)
        {
            // normalizedTime above 1 means the burst state has played through once; the win is
            // reported only after that.
            if (gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(gameObject.layer).normalizedTime > 1)
            {
                FinishGame();
                // Cleared so the win is reported once per burst.
                onEndAnimation = false;
            }
        }
    }

    /// <summary>
    /// Reset point.
    /// </summary>
    private void Reset()
    {
        terekSoundPlayed = false;
        tapeshSoundCreated = false;
		if (Camera.main.transform.FindChild("DestinationTapeshSound(Clone)") != null)
		{
            Destroy(Camera.main.transform.FindChild("DestinationTapeshSound(Clone)").gameObject);
		}
        endGame = false;
        startTime = Time.time;
        point = 0;
        // A new list drops every tag seen in the last round.
        enterTags = new List<Vector3>();
        transform.FindChild("Fill").rotation = firstRotation;
        gameObject.transform.FindChild("Fill").gameObject.GetComponent<SpriteRenderer>().sprite = null;
        // The animator goes back to the scale controller, disabled until the needed points are
        // reached.
        gameObject.GetComponent<Animator>().runtimeAnimatorController = scale;
        GetComponent<Animator>().enabled = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>() != null)
            {
                transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i).gameObject != gameObject)
            {
                transform.parent.GetChild(i).gameObject.SetActive(true);
            }
        }
        onEndAnimation = false;
        // Shadow and sphere sprites are reloaded for the current season each reset, after the
        // burst hid them.
        gameObject.transform.FindChild ("Saye").gameObject.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite>("Seasons/Season" + PlayerPrefs.GetInt("NowSeason") + "/Shadow");
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Seasons/Season" + PlayerPrefs.GetInt("NowSeason") + "/Sphere");
    }

    /// <summary>
    /// Save tag.
    /// </summary>
    /// <param name="savedTag">Comet tag.</param>
    private void SaveTag(Vector3 savedTag)
    {
        enterTags.Add(savedTag);
    }

    /// <summary>
    /// Bursts the destination and starts its end animation.
    /// </summary>
    private void DestroyDestination()
    {
		// The glow sound stops before the burst sound starts.
		if (Camera.main.transform.FindChild ("DestinationTapeshSound(Clone)") != null) {
		Destroy (Camera.main.transform.FindChild ("DestinationTapeshSound(Clone)").gameObject);
		}
        // terekSoundPlayed keeps repeated bursts in one round from playing the burst sound again.
        if (PlayerPrefs.GetInt("SoundEffect") == 0 && terekSoundPlayed == false)
        {
            AudioSource.PlayClipAtPoint(terkidan, Camera.main.transform.position);
            terekSoundPlayed = true;
        }
        gameObject.GetComponent<Animator>().runtimeAnimatorController = terekidan;
        for (int i=0; i<transform.childCount; i++)
        {
            if (transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>() != null)
            {
                transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
        // Hides every sibling of the sphere under the same parent; Reset reactivates them.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i).gameObject != gameObject)
            {
                transform.parent.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Update reports the win when the burst animation finishes.
        onEndAnimation = true;
    }
    private void FinishGame()
    {
        if (OnEndGame != null)
        {
            OnEndGame(true);
        }
    }
}
