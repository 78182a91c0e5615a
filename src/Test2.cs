/*
 * Makes GPGSocial the active social platform; touching the object named Lead shows leaderboards,
 * and touching Sign signs in, then submits a score.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Test2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Later Social calls in this class go to this platform.
        Social.Active = new GPGSocial();
	}

    void OnTouch()
    {
        if (Input.touches[0].phase == TouchPhase.Began)
        {
            if (transform.name == "Lead")
                Social.ShowLeaderboardUI();
            else if (transform.name == "Sign")
            {
                Social.localUser.Authenticate(OnAuthCB);
            }
        }
    }
    void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
        // Runs whatever the sign-in result was.
        Social.ReportScore(80, "YOUR_LEADERBOARD_ID", OnSubmitScore);
    }

    public void OnSubmitScore(bool result)
    {
        Debug.Log("GPGUI: OnSubmitScore: " + result);
    }
}
