using UnityEngine;

/// <summary>
/// GameController class: starts new rounds and hands touches on to the object touched.
/// </summary>
public class GameController : MonoBehaviour
{
	/// <summary>
	/// The on refresh event.
	/// </summary>
	public delegate void OnRefreshEvent();
	/// <summary>
	/// Occurs when a new round begins.
	/// </summary>
	public static event OnRefreshEvent OnRefresh;

	/// <summary>
	/// Starts a new round; the restart button calls it.
	/// </summary>
	public void Refresh()
	{
		if (OnRefresh != null)
		{
			OnRefresh();
		}
	}

	void Update()
	{
		// Sent on every frame the touch is down; the receivers act on TouchPhase.Began only.
		if (Input.touchCount > 0)
		{
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.touches[0].position), out hit))
			{
				hit.transform.gameObject.SendMessage("OnTouch", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
