/*
 * Runs the title menu. On load it makes sure one ad object named GoogleAd exists and shows its ad,
 * and on teardown it asks that ad to close. Start then launches a bobbing loop for each of six
 * menu objects, some delayed with Invoke so they drift out of step. Each loop is a method that
 * tweens its object 0.2 units up or down over one second and names itself as the tween's
 * completion callback, so it keeps repeating. GlobalAd is static so other scripts, such as the
 * game-over panel, reach the same ad component.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
	public GameObject StartBut;
	public GameObject MoreBut;
	public GameObject HightBut;
	public GameObject ShareBut;
	public GameObject ExitBut;
	public GameObject LogoObj;
	public GameObject GoogleAd;
	/// <summary>
	/// Filled only in the branch that creates the ad object. The other branch relies on the value a
	/// previous Awake left behind.
	/// </summary>
	public static PlayMy GlobalAd;

	void Awake()
	{
		// Looking up by name keeps a single ad object: a new instance is renamed to exactly this
		// string, so the next lookup finds it instead of making another.
		GameObject AdObj = GameObject.Find ("GoogleAd");

		if (AdObj == null) {
			AdObj = Object.Instantiate (GoogleAd);
			AdObj.transform.name = "GoogleAd";
			GlobalAd = AdObj.GetComponent<PlayMy> ();
			GlobalAd.PlayAd (2);
		} else {
			// An existing object means an earlier load already filled GlobalAd, so it is reused
			// here.
			GlobalAd.PlayAd (2);
		}
	}

	/// <summary>
	/// Runs whenever the menu object is destroyed, including on scene unload, so leaving the menu
	/// closes the ad that Awake started.
	/// </summary>
	void OnDestroy ()
	{
		GlobalAd.CloseAd ();
	}


	void Start ()
	{
		MoveStartMenu ();

		// Invoke calls methods by name, so renaming a Move method quietly stops its loop. The
		// delays of 0 to 1 second put the bobs out of phase.
		Invoke ("MoveMoreMenu", 0.3f);
		Invoke ("MoveHightMenu", 0.7f);
		Invoke ("MoveShareMenu", 1f);
		Invoke ("MoveExitMenu", 0.7f);
		Invoke ("MoveLogoMenu", 0.3f);

	}
	// Update is called once per frame
	void Update ()
	{
	}
	void MoveStartMenu ()
	{
		// The threshold 2.78 is the midpoint of the targets 2.68 and 2.88. At 2.88 the test passes
		// and the button heads down to 2.68; at 2.68 it fails and the button heads back up. The
		// oncomplete callback re-enters this method on this GameObject after each 1s tween, giving
		// an endless 2s cycle.
		if (StartBut.transform.position.y > 2.78f)
			iTween.MoveTo (StartBut, iTween.Hash ("position", new Vector3 (StartBut.transform.position.x, 2.68f, StartBut.transform.position.z), 
			                                      "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveStartMenu"));
		else
			iTween.MoveTo (StartBut, iTween.Hash ("position", new Vector3 (StartBut.transform.position.x, 2.88f, StartBut.transform.position.z), 
			                                      "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveStartMenu"));
		
	}

	void MoveMoreMenu ()
	{
		// Same ping-pong, between y 0 and 0.2 around 0.1. A starting y at or below 0.1 sends it up
		// first.
		if (MoreBut.transform.position.y > 0.1f)
			iTween.MoveTo (MoreBut, iTween.Hash ("position", new Vector3 (MoreBut.transform.position.x, 0, MoreBut.transform.position.z), 
			                                     "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveMoreMenu"));
		else
			iTween.MoveTo (MoreBut, iTween.Hash ("position", new Vector3 (MoreBut.transform.position.x, 0.2f, MoreBut.transform.position.z), 
			                                     "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveMoreMenu"));
		
	}

	void MoveHightMenu ()
	{
		// Ping-pong between -2.75 and -2.55, split at -2.65.
		if (HightBut.transform.position.y > -2.65f)
			iTween.MoveTo (HightBut, iTween.Hash ("position", new Vector3 (HightBut.transform.position.x, -2.75f, HightBut.transform.position.z), 
			                                      "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveHightMenu"));
		else
			iTween.MoveTo (HightBut, iTween.Hash ("position", new Vector3 (HightBut.transform.position.x, -2.55f, HightBut.transform.position.z), 
			                                      "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveHightMenu"));
		
	}

	void MoveShareMenu ()
	{
		// Ping-pong between -5.6 and -5.4, split at -5.5. X and z are read fresh on each call, so
		// only y changes.
		if (ShareBut.transform.position.y > -5.5f)
			iTween.MoveTo (ShareBut, iTween.Hash ("position", new Vector3 (ShareBut.transform.position.x, -5.6f, ShareBut.transform.position.z), 
			                                      "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveShareMenu"));
		else
			iTween.MoveTo (ShareBut, iTween.Hash ("position", new Vector3 (ShareBut.transform.position.x, -5.4f, ShareBut.transform.position.z), 
			                                      "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveShareMenu"));
		
	}

	void MoveExitMenu ()
	{
		// Uses the same band as the share button but starts 0.3s sooner (0.7s vs 1s), so the two
		// move out of step.
		if (ExitBut.transform.position.y > -5.5f)
			iTween.MoveTo (ExitBut, iTween.Hash ("position", new Vector3 (ExitBut.transform.position.x, -5.6f, ExitBut.transform.position.z), 
			                                     "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveExitMenu"));
		else
			iTween.MoveTo (ExitBut, iTween.Hash ("position", new Vector3 (ExitBut.transform.position.x, -5.4f, ExitBut.transform.position.z), 
			                                     "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveExitMenu"));
		
	}

	void MoveLogoMenu ()
	{
		// The logo bobs between 6.86 and 7.06, split at 6.96, and starts with the 0.3s group.
		if (LogoObj.transform.position.y > 6.96f)
			iTween.MoveTo (LogoObj, iTween.Hash ("position", new Vector3 (LogoObj.transform.position.x, 6.86f, LogoObj.transform.position.z), 
			                                     "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveLogoMenu"));
		else
			iTween.MoveTo (LogoObj, iTween.Hash ("position", new Vector3 (LogoObj.transform.position.x, 7.06f, LogoObj.transform.position.z), 
			                                     "time", 1f, "delay", 0f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveLogoMenu"));
		
	}
}
