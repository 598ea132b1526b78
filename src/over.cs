using UnityEngine;

/// <summary>
/// Game-over panel: blocks the play buttons, alternates adverts between rounds, then slides in with
/// the score and best score.
/// </summary>
public class over : MonoBehaviour
{
	bool bMoveEnd = false;
	bool bEnabelMove = false;
	public GameObject ScoreObj;
	public TextMesh ScoreTxt;
	public TextMesh HighScore;
	public static over OverGlobal;
	int AdCount;
	public GameObject ButCap1;
	public GameObject ButCap2;
	public GameObject ButCap3;

	// Use this for initialization
	void Start ()
	{
		OverGlobal = this;
		// The advert counter is kept in PlayerPrefs, so the alternation continues across sessions.
		AdCount = PlayerPrefs.GetInt ("SodaWorkerAd", 0);
	}

	void OnDestroy ()
	{
		StartGame.GlobalAd.CloseAd ();
	}

	public void SetEnabel ()
	{
		// Turn off the play buttons' colliders so no input reaches the finished round behind the
		// panel.
		BoxCollider Bbx = ButCap1.GetComponent<BoxCollider> ();
		Bbx.enabled = false;
		Bbx = ButCap2.GetComponent<BoxCollider> ();
		Bbx.enabled = false;
		Bbx = ButCap3.GetComponent<BoxCollider> ();
		Bbx.enabled = false;
		AdCount++;
		// Even counts show the full-screen advert and never call SetTrue here: the panel slides in
		// when the plugin reports the advert closed (PlayMy.FullAdClose). Odd counts show the
		// banner and panel after 2s.
		if (AdCount % 2 == 0) {
			StartGame.GlobalAd.CallFullAd ();
		} else {
			Invoke ("SetTrue", 2f);
		}

		PlayerPrefs.SetInt ("SodaWorkerAd", AdCount);
	}

	public void SetTrue ()
	{
		StartGame.GlobalAd.PlayAd (2);
		bEnabelMove = true;
		ScoreObj.SetActive (false);
		int MyScore = TimeCon.TimeCh.GetScore ();
		ScoreTxt.text = string.Empty + MyScore;
		//read hight score
		int Hight = PlayerPrefs.GetInt ("SodaWorkerH", 0);
		// Writes the best score only when beaten, then reads it back so the label always shows the
		// stored value.
		if (MyScore > Hight) {
			PlayerPrefs.SetInt ("SodaWorkerH", MyScore);
		}
		Hight = PlayerPrefs.GetInt ("SodaWorkerH", 0);
		HighScore.text = "Hight Score: " + Hight;
	}

	// Update is called once per frame
	void Update ()
	{
		if (ControlHand.bGameOver == true && bMoveEnd == false && bEnabelMove == true) {
			// Slides left at 40 units per second and snaps to x = 0 on arrival, so overshooting in
			// one frame is corrected.
			transform.Translate (-40 * Time.deltaTime, 0, 0);
			if (transform.position.x <= 0) {
				bMoveEnd = true;
				transform.position = new Vector3 (0, transform.position.y, transform.position.z);
			}
		}

	}
}
