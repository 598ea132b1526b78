/*
 * Drives the capping hand through a swing, drop and rise cycle. Update runs MoveHand only while
 * the static bGameOver is false, and Direction holds the phase: x is ±1 while swinging, y is -1
 * while dropping and +1 while rising, and all are zero while the belt moves. A cap button press
 * through DownHand starts the drop, and at the bottom the current bottle from ManBottle.GlobalMb
 * is either capped or the game ends. After the rise, DoMove shifts the belt and ManBottle calls
 * StartMove to resume the swing, while score, time and the streak go to TimeCon and TipScript.
 */
using UnityEngine;

public class ControlHand : MonoBehaviour
{
    public static ControlHand GlobalCh = null;
    private float RiseDis;
    private float MovexDis;
    public GameObject WhiteCap;
    public GameObject CollBottle;
    public GameObject[] BottleCap;
    private int DownCapType;
    /// <summary>
    /// x sets the swing speed and, because MoveHand turns at ±speed.x/2, the swing width too; y is
    /// the drop and rise speed.
    /// </summary>
    private Vector2 speed = new Vector2(1.4f, 30.0f);
    public Vector2 Direction = new Vector2(0.0f, 0.0f);
    public static bool bGameOver;
    private float CountAutoTime;
    private float HPosy = 9.59f;
    private float LPosy = 7.25f;
    public GameObject TipObj;
    public GameObject ErrorTip;
    public GameObject RightTip;
    public GameObject Particle;
    public over overscript;
    private int CorrectNum;
    public Tip TipScript;

	public GameObject SoundPre;
	public AudioClip moveleftac;
	public AudioClip downac;
	public AudioClip colliderac;
	public AudioClip failac;


    // Use this for initialization
    void Start ()
    {
        GlobalCh = this;
        // RiseDis must read HPosy before the next line lowers it: (9.59 - 7.25 - 1.1)/30 ≈ 0.0413,
        // so starting from 8.35 the top reaches the 9.59 cap after thirty drops.
        RiseDis = (HPosy - LPosy - 1.1f) / 30;
        HPosy = LPosy + 1.1f;
        transform.position = new Vector3(transform.position.x, HPosy, transform.position.z);
        // About 0.0467 per drop, taking speed.x from 1.4 to its 2.8 cap in thirty drops.
        MovexDis = (2.8f-1.4f)/30;
        CorrectNum = 0;
        Invoke("DisableTip",20);
    }

    private void DisableTip()
    {
        TipObj.SetActive(false);
    }


    private void MoveHand()
    {
        transform.Translate(speed.x * Direction.x * Time.deltaTime, speed.y * Direction.y * Time.deltaTime, 0);
        if (TipObj.activeSelf)
        {
            TipObj.transform.Translate(speed.x * Direction.x * Time.deltaTime, 0, 0);
        }
        if (Direction.x > 0)
        {
            // Example: at speed.x 1.4 the hand turns at x = ±0.7, and at 2.8 it turns at ±1.4.
            if (transform.position.x >= speed.x / 2.0f)
            {
                Direction = new Vector2(-1.0f, Direction.y);
            }
        }
        else if (Direction.x < 0)
        {
            if (transform.position.x <= -speed.x / 2.0f)
            {
                Direction = new Vector2(1.0f, Direction.y);
            }
        }
        if (Direction.y < 0)
        {
            if (transform.position.y <= LPosy)
            {
                // Every landing triggers the bottle's smoke. A bottletype of 0 or 1 gets a cap,
                // while 2 and above should have been skipped with the white button, so landing on
                // one ends the game.
                ManBottle.GlobalMb.bt.DownCap();
                if (ManBottle.GlobalMb.bt.bottletype < 2)//correct
                {
					PlayGameSound(downac,1.5f);
                    Direction = new Vector2(Direction.x, 1.0f);
                    CreateBottleCap();
                }
                else//wrong
                {
					PlayGameSound(colliderac,1.5f);
                    WhiteCap.SetActive(false);
                    StopMove();
                    bGameOver = true;
					PlayGameSound(failac,3f);
                    Quaternion endangle = Quaternion.identity;
                    endangle.eulerAngles = new Vector3(270, 0, 0);
                    Instantiate(Particle, new Vector3(0, 2.05f, -9.5f), endangle);
                    overscript.SetEnabel();

                }
            }
        }else if(Direction.y > 0)
        {
            //rise end
            if (transform.position.y >= HPosy)
            {
                StopMove();
                ManBottle.GlobalMb.DoMove();
				PlayGameSound(moveleftac,1.5f);
            }
        }
    }

	/// <summary>
	/// Each sound plays on its own clone of SoundPre, which is kept across scene loads and
	/// destroyed after destroytime seconds.
	/// </summary>
	public void PlayGameSound(AudioClip ac,float destroytime)
	{
		GameObject objtemp = Instantiate(SoundPre);
		objtemp.GetComponent<AudioSource>().clip=ac;
		objtemp.GetComponent<AudioSource>().Play();
		DontDestroyOnLoad(objtemp);
		DestroyObject(objtemp,destroytime);
	}

    /// <summary>
    /// Only cap types 0 and 1 are placed. Within 0.15 of x = 0 the cap is straight and counts as
    /// centered; otherwise it sits 0.1 toward the hand's side, tilted +15 degrees for negative x or
    /// -15 for positive x. For example, x = -0.2 gives a cap at (-0.1, 2.05) tilted +15.
    /// </summary>
    private void CreateBottleCap()
    {
        CollBottle = ManBottle.GlobalMb.bt.gameObject;
        if (DownCapType >= 0 && DownCapType < 2)
        {
            bool bMatch = false;
            if (Mathf.Abs(transform.position.x) < 0.15f)
            {
                GameObject tempcap = Instantiate(BottleCap[DownCapType], new Vector3(0.0f, 2.05f, WhiteCap.transform.position.z), Quaternion.identity);
                // Parenting to the bottle makes the cap move with the belt and be destroyed along
                // with the bottle.
                tempcap.transform.parent = CollBottle.transform;
                bMatch = true;
            }
            else if (transform.position.x < 0.0f)
            {
                Quaternion tilt = Quaternion.identity;
                tilt.eulerAngles = new Vector3(0, 0, 15.0f);
                GameObject tempcap = Instantiate(BottleCap[DownCapType], new Vector3(-0.1f, 2.05f, WhiteCap.transform.position.z), tilt);
                tempcap.transform.parent = CollBottle.transform;
            }
            else
            {
                Quaternion tilt = Quaternion.identity;
                tilt.eulerAngles = new Vector3(0, 0, -15.0f);
                GameObject tempcap = Instantiate(BottleCap[DownCapType], new Vector3(0.1f, 2.05f, WhiteCap.transform.position.z), tilt);
                tempcap.transform.parent = CollBottle.transform;
            }

            Bottle bot = ManBottle.GlobalMb.bt;
            bool bright = false;
            // Success needs both the matching type and a centered cap. A correct cap earns 1.4
            // seconds, against 0.3 for a correct white-button skip.
            if (bot.bottletype == DownCapType)
            {
                if (bMatch)
                {
                    TimeCon.TimeCh.AddTime(1.4f);
                    TimeCon.TimeCh.AddScore(1);
                    bright = true;
                }
            }
            if (bright)
            {
                GameObject tempc = Instantiate(RightTip, new Vector3(-0.1f, 3.5f, WhiteCap.transform.position.z), Quaternion.identity);
                tempc.transform.parent = CollBottle.transform;
                CorrectNum++;
                TipScript.DealCorrect(CorrectNum);
            }
            else
            {
                GameObject tempc = Instantiate(ErrorTip, new Vector3(-0.1f, 3.5f, WhiteCap.transform.position.z), Quaternion.identity);
                tempc.transform.parent = CollBottle.transform;
                // CorrectNum is the current streak; any error resets it to 0 before it is
                // reported.
                CorrectNum = 0;
                TipScript.DealCorrect(CorrectNum);
                WhiteCap.SetActive(false);
                StopMove();
                bGameOver = true;
				PlayGameSound(failac,3f);
                overscript.SetEnabel();
            }
        }
    }


    void OnTriggerEnter2D(Collider2D collision)
    {

    }

    public void StartMove()
    {
        if (Random.Range(0, 2) == 0)
        {
            Direction = new Vector2(1.0f, 0.0f);
        }
        else
        {
            Direction = new Vector2(-1.0f, 0.0f);
        }
    }

    public void StopMove()
    {
        Direction = new Vector2(0.0f, 0.0f);
    }

    public void DownHand(int type)
    {
        if (bGameOver)//game over
        {
            return;
        }
        // The white button is judged at once without moving the hand: a bottletype of 2 or above
        // is skipped and the belt advances, and anything else ends the game.
        if (type == 2)//click white button
        {
            if (ManBottle.GlobalMb.bt.bottletype >= 2)//corret
            {
                GameObject tempc = Instantiate(RightTip, new Vector3(-0.1f, 3.5f, WhiteCap.transform.position.z), Quaternion.identity);
                tempc.transform.parent = ManBottle.GlobalMb.bt.gameObject.transform;
                TimeCon.TimeCh.AddTime(0.3f);
                TimeCon.TimeCh.AddScore(1);
                CorrectNum++;
                TipScript.DealCorrect(CorrectNum);
                StopMove();
                ManBottle.GlobalMb.DoMove();
				PlayGameSound(moveleftac,1.5f);
            }
            else//wrong
            {
                GameObject tempc = Instantiate(ErrorTip, new Vector3(-0.1f, 3.5f, WhiteCap.transform.position.z), Quaternion.identity);
                tempc.transform.parent = ManBottle.GlobalMb.bt.gameObject.transform;
                CorrectNum = 0;
                TipScript.DealCorrect(CorrectNum);
                StopMove();
                bGameOver = true;
				PlayGameSound(failac,3f);
                overscript.SetEnabel();
            }
        }else if(Mathf.Abs(Direction.x)>0.5f)
        {
            DownCapType = type;
            // StopMove clears x first, so the drop goes straight down.
            StopMove();
            Direction = new Vector2(Direction.x, -1.0f);
            // Each accepted drop raises the rise target and speeds up the swing, both clamped at
            // their ceilings.
            HPosy += RiseDis;
            if (HPosy >= 9.59f)
            {
                HPosy = 9.59f;
            }
            speed.x += MovexDis;
            if (speed.x > 2.8f)
            {
                speed.x = 2.8f;
            }
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (!bGameOver)
        {
            MoveHand();
        }
        
	}


}
