/*
 * Toggles a freeze state from a sprite button. A touch swaps the sprite, shows or hides the
 * camera's "Freeze On" overlay, plays a sound when SoundEffect is 0, then fires FreezeEvent. The
 * freezedTime flag changes only through the event manager callback or a refresh, so each touch
 * acts on the state the previous event left.
 */
using UnityEngine;

public class FreezeButton : MonoBehaviour {
	public Sprite on;
	public Sprite off;
	private bool freezedTime = false;
	public AudioClip freezeOn;
	public AudioClip freezeOff;
	
	private Vector2 minScreen;
	private Vector2 maxScreen;
	
	private Vector2 deltaScreen;
	
	void OnEnable (){
		EventManager.getInstance().FreezeRegister (HandleOnFreeze);
		GameController.OnRefresh += HandleOnRefresh;
	}
	
	void OnDisable (){
		EventManager.getInstance().FreezeUnRegister (HandleOnFreeze);
		GameController.OnRefresh -= HandleOnRefresh;
	}
	
	private void HandleOnFreeze (bool freezed)
	{
		freezedTime = freezed;
	}
	
	private void HandleOnRefresh ()
	{
		freezedTime = false;
		GetComponent<SpriteRenderer>().sprite = off;
		Camera.main.transform.FindChild("BackGround").FindChild("Freeze On").gameObject.SetActive(false);
	}
	
	void Update () {
		if(freezedTime){
			//Rotazione
			Rotate ();
		}
	}
	
	void OnTouch () {
		// Only a Began phase on the first touch counts, so one tap toggles once.
		if(Input.touches[0].phase == TouchPhase.Began){
			//Freza tempo grafica e congellamento
			if(freezedTime){
				GetComponent<SpriteRenderer>().sprite = off;
				Camera.main.transform.FindChild("BackGround").FindChild("Freeze On").gameObject.SetActive(false);
				if(PlayerPrefs.GetInt("SoundEffect")==0){
					AudioSource.PlayClipAtPoint(freezeOff, Camera.main.transform.position);
				}
			} else {
				GetComponent<SpriteRenderer>().sprite = on;
				FindScreenPos ();
				Camera.main.transform.FindChild("BackGround").FindChild("Freeze On").gameObject.SetActive(true);
				Camera.main.transform.FindChild("BackGround").FindChild("Freeze On").position = minScreen;
				// Scale shrinks as the camera zooms out: a delta of (23,13) at orthographic size
				// 10 gives scale (1,1), and at size 20 gives (0.5,0.5).
				Camera.main.transform.FindChild("BackGround").FindChild("Freeze On").localScale = new Vector2(deltaScreen.x/23f, deltaScreen.y/13f)/(Camera.main.orthographicSize/10f);
				if(PlayerPrefs.GetInt("SoundEffect")==0){
					AudioSource.PlayClipAtPoint(freezeOn, Camera.main.transform.position);
				}
			}
			EventManager.getInstance().FreezeEvent ();
		}
	}
	
	private void Rotate (){
		// Spins clockwise at 200 degrees per second while frozen.
		transform.Rotate(-Vector3.forward*Time.deltaTime*200);
	}
	
	private void FindScreenPos () {
		Ray ray = Camera.main.ScreenPointToRay(new Vector2(0,0));
		RaycastHit hit;
		// If a ray hits nothing, the previous corner is kept, which is zero before any hit.
		if(Physics.Raycast(ray, out hit)){
			minScreen = hit.point;
		}
		ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width,Screen.height));
		if(Physics.Raycast(ray, out hit)){
			maxScreen = hit.point;
		}
		
		deltaScreen = maxScreen-minScreen;
	}
}
