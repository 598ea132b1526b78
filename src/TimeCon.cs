/*
 * Tracks the round's countdown and score. Remaining time is worked out each frame from the start
 * mark RecTime, so adding or removing time only shifts that mark. When the fraction left reaches
 * zero, Update sets the shared game-over flag and hands off to the game-over panel and the fail
 * sound.
 */
using UnityEngine;

public class TimeCon : MonoBehaviour
{
	private const float TimeTotal = 30f;
	private const float FillLen = 9.2f;
	private float RecTime;
	private float LeftTime = TimeTotal;
	private float PerLeft;
	public GameObject TimeFill;
	public TextMesh ScoreTxt;
	int iScore = 0;
	public static TimeCon TimeCh;
	public GameObject ButCap1;
	public GameObject ButCap2;
	//time
	// Use this for initialization
	void Start ()
	{  
	
		// Backdating by 15s on a 30s total starts the bar half full: (30 - 15) / 30 = 0.5.
		RecTime = Time.fixedTime - 15;
		LeftTime = 15;
		TimeCh = this;
		ScoreTxt.gameObject.SetActive (false);
	}

	public void	ReStart ()

	{
		RecTime = Time.fixedTime - 15;
		LeftTime = 15;
		TimeCh = this;
	}

	public int GetScore ()
	{

		return iScore;
	}

	public void AddScore (int Add)
	{
		iScore += Add;
		Tip.GlobalTip.DisplayScore (iScore);
	}

	public void AddTime (float Add)
	{
		// Moving the mark later adds time. Update clamps only the displayed fraction to 1, so
		// RecTime keeps any surplus beyond 30s.
		RecTime += Add;
	}

	public void ReduceTime (float Reduce)
	{

		RecTime -= Reduce;

	}
	// Update is called once per frame
	void Update ()

	{
		if (ControlHand.bGameOver == true)
			return;
		PerLeft = (TimeTotal - (Time.fixedTime - RecTime)) / TimeTotal;
		if (PerLeft > 0) {
			if (PerLeft > 1)
				PerLeft = 1;
			DisplayTimeBar (PerLeft);
		} else {
			ControlHand.bGameOver = true;

			ControlHand.GlobalCh.overscript.SetEnabel ();
			ControlHand.GlobalCh.PlayGameSound (ControlHand.GlobalCh.failac, 3f);
		}

	}

	public void DisplayScore ()

	{
		ScoreTxt.text = string.Empty + iScore;
		iTween.Stop (ScoreTxt.gameObject);
		ScoreTxt.gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
		iTween.ShakeScale (ScoreTxt.gameObject, new Vector3 (0.6f, 0.6f, 1f), 0.5f);
	}

	void DisplayTimeBar (float Percent)
	{
		TimeFill.transform.localScale = new Vector3 (Percent, 1, 1);
		// The centre is -4.6 plus half of FillLen times Percent: a full bar centres at 0 and a
		// half bar at -2.3.
		float XPos = -4.6f + FillLen * Percent / 2;
		TimeFill.transform.position = new Vector3 (XPos, TimeFill.transform.position.y, TimeFill.transform.position.z);


	}
}
