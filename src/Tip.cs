/*
 * Shows the combo counter as up to three digit sprites, and plays a tiered particle burst and
 * sound for a CorrectNum count. Other scripts reach it through the static GlobalTip, which Start
 * assigns, so calls made before this Start runs find it null. Each digit shown is stopped, reset
 * to unit scale and shaken again, so rapid updates restart the pulse from scale 1.
 */
using UnityEngine;

public class Tip : MonoBehaviour
{
	public GameObject GoodPar;
	public GameObject PerfectPar;
	public GameObject CoolPar;
	public GameObject AmazingPar;
	public AudioClip GoodSd;
	public AudioClip PerfectSd;
	public AudioClip CoolSd;
	public AudioClip AmazingSd;
	public GameObject SoundPre;
	/// <summary>
	/// Indexed by digit value 0 to 9, so it needs at least ten sprites in digit order.
	/// </summary>
	public Sprite[] ComboNumArray;

	public GameObject ComboObj;
	public GameObject NumObj;
	public GameObject NumObj1;
	public GameObject NumObj2;
	//tip
	public static Tip GlobalTip;

	// Use this for initialization
	void Start ()
	{
		ComboObj.SetActive (false);
		GlobalTip = this;
	}
	// Update is called once per frame
	void Update ()
	{
	}

	void PlayGameSound (AudioClip ac, float destroytime)
	{
		GameObject ClipObj = Object.Instantiate (SoundPre);
		ClipObj.GetComponent<AudioSource> ().clip = ac;
		ClipObj.GetComponent<AudioSource> ().Play ();
		// DontDestroyOnLoad lets the sound keep playing across a scene change. The timed destroy
		// still removes it after destroytime seconds.
		Object.DontDestroyOnLoad (ClipObj);
		Object.DestroyObject (ClipObj, destroytime);
	}

	public void DisplayScore (int Score)

	{
		ComboObj.SetActive (true);
		// Scores of 0, negative values, or 1000 and up match no branch. They leave the previous
		// digits showing, with ComboObj now active.
		if (Score < 10 && Score > 0) {

			NumObj.SetActive (true);
			SpriteRenderer nRender = NumObj.GetComponent<SpriteRenderer> ();
		
			nRender.sprite = ComboNumArray [Score];
			
			NumObj1.SetActive (false);
			
			NumObj2.SetActive (false);
			
			// Stopping the running shake and resetting the scale first keeps back-to-back updates
			// from starting a new shake on an already distorted scale.
			iTween.Stop (NumObj);
			
			NumObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			iTween.ShakeScale (NumObj, new Vector3 (0.6f, 0.6f, 1f), 0.5f);
			
			
		} else if (Score < 100 && Score >= 10) {
			NumObj1.SetActive (true);
			
			NumObj.SetActive (true);
			
			NumObj2.SetActive (false);
		
			//get the number
			int Ten = Score / 10;
			// For 58: Ten is 5 and goes into NumObj, One is 8 and goes into NumObj1, and NumObj2
			// stays hidden.
			int One = Score % 10;
			
			SpriteRenderer nRender = NumObj.GetComponent<SpriteRenderer> ();
			nRender.sprite = ComboNumArray [Ten];
			
			nRender = NumObj1.GetComponent<SpriteRenderer> ();
			nRender.sprite = ComboNumArray [One];
			
			
			iTween.Stop (NumObj);
			
			NumObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			iTween.ShakeScale (NumObj, new Vector3 (0.6f, 0.6f, 1f), 0.5f);
			
			iTween.Stop (NumObj1);
			
			NumObj1.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			iTween.ShakeScale (NumObj1, new Vector3 (0.6f, 0.6f, 1f), 0.5f);
			
		} else if (Score < 1000 && Score >= 100) {
			NumObj1.SetActive (true);
			
			NumObj.SetActive (true);
			
			NumObj2.SetActive (true);
		
			//get the number
			int Hunder = Score / 100;
			// For 347: Hunder is 3, Ten is (347 - 300) / 10 = 4, and One is 347 - 300 - 40 = 7.
			// They are shown left to right in NumObj, NumObj1 and NumObj2.
			int Ten = (Score - Hunder * 100) / 10;
			int One = Score - Hunder * 100 - Ten * 10;
			SpriteRenderer nRender = NumObj.GetComponent<SpriteRenderer> ();
			nRender.sprite = ComboNumArray [Hunder];
			
			nRender = NumObj1.GetComponent<SpriteRenderer> ();
			nRender.sprite = ComboNumArray [Ten];
			
			nRender = NumObj2.GetComponent<SpriteRenderer> ();
			nRender.sprite = ComboNumArray [One];

			iTween.Stop (NumObj);
			
			NumObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			iTween.ShakeScale (NumObj, new Vector3 (0.6f, 0.6f, 1f), 0.5f);
			
			iTween.Stop (NumObj1);
			
			NumObj1.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			iTween.ShakeScale (NumObj1, new Vector3 (0.6f, 0.6f, 1f), 0.5f);
			
			iTween.Stop (NumObj2);
			
			NumObj2.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			iTween.ShakeScale (NumObj2, new Vector3 (0.6f, 0.6f, 1f), 0.5f);
			
			
		}
		
	}

	public void DealCorrect (int CorrectNum)
	{
		// Tiers are 2-9 Good, 10-19 Cool, 20-49 Perfect, and 50 and up Amazing; below 2 nothing
		// happens. Each tier activates its effect object and emits one particle, so that object
		// must carry a ParticleSystem.
		if (CorrectNum >= 2 && CorrectNum < 10) {
			GoodPar.SetActive (true);
			ParticleSystem par = GoodPar.GetComponent<ParticleSystem> ();
			par.Emit (1);
		
			PlayGameSound (GoodSd, 3f);
		} else if (CorrectNum >= 10 && CorrectNum < 20) {
			CoolPar.SetActive (true);
			ParticleSystem par = CoolPar.GetComponent<ParticleSystem> ();
			par.Emit (1);
		
			PlayGameSound (CoolSd, 3f);
		} else if (CorrectNum >= 20 && CorrectNum < 50) {
			PerfectPar.SetActive (true);
			ParticleSystem par = PerfectPar.GetComponent<ParticleSystem> ();
			par.Emit (1);
		
			PlayGameSound (PerfectSd, 3f);
		} else if (CorrectNum >= 50) {
			AmazingPar.SetActive (true);
			ParticleSystem par = AmazingPar.GetComponent<ParticleSystem> ();
			par.Emit (1);
			PlayGameSound (AmazingSd, 3f);
		}
	}


}
