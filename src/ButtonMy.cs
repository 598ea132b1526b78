/*
 * Swaps a clickable sprite between pressed and released images and, on release, acts according to
 * the GameObject's name. The three in-game buttons drive ControlHand.DownHand, while the menu
 * buttons reload scenes, read the stored high score or call StartGame.GlobalAd. The static
 * ControlHand.bGameOver flag blocks play input after a loss and is cleared before any scene load
 * that starts a round.
 */
using UnityEngine;

public class ButtonMy : MonoBehaviour
{
    public Sprite DwonPic;
    public Sprite UpPic;
    public Sprite DisablePic;
    public GameObject butsound;
    public AudioClip butclip;
    private bool bEnable=true;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void DisableBut()
    {
        bEnable = false;
    }

    public void EnableBut()
    {
        bEnable = true;
    }

    /// <summary>
    /// Clones the butsound prefab to play butclip. DontDestroyOnLoad keeps the clone alive across
    /// the LoadLevel calls that follow on some buttons, and it is destroyed 1.5 seconds later.
    /// Nothing plays when butsound is unset.
    /// </summary>
    private void playbut()
    {
        if (butsound != null)
        {
            GameObject tempSound = Object.Instantiate(butsound);
            tempSound.GetComponent<AudioSource>().clip = butclip;
            tempSound.GetComponent<AudioSource>().Play();
            DontDestroyOnLoad(tempSound);
            DestroyObject(tempSound, 1.5f);
        }
    }
    


    void OnMouseDown()
    {
        if (DwonPic)
        {
            if (!ControlHand.bGameOver)
            {
                SpriteRenderer sr = GetComponent<SpriteRenderer>();
                sr.sprite = DwonPic;
            }else
            {
                // After game over the two cap buttons keep their current sprite, so they do not
                // look pressable; every other button, cap3 included, still shows its pressed
                // image.
                if (gameObject.name == "cap1" || gameObject.name == "cap2")
                {
                }
                else
                {
                    SpriteRenderer sr = GetComponent<SpriteRenderer>();
                    sr.sprite = DwonPic;
                }
            }
        }
    }

    /// <summary>
    /// Hovering shows the same pressed image as a click, with the same game-over exception.
    /// </summary>
    void OnMouseEnter()
    {
        if (DwonPic)
        {
            if (!ControlHand.bGameOver)
            {
                SpriteRenderer sr = GetComponent<SpriteRenderer>();
                sr.sprite = DwonPic;
            }else
            {
                if (gameObject.name == "cap1" || gameObject.name == "cap2")
                {
                }
                else
                {
                    SpriteRenderer sr = GetComponent<SpriteRenderer>();
                    sr.sprite = DwonPic;
                }
            }
        }
    }

    void OnMouseUp()
    {
        if (UpPic)
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            sr.sprite = UpPic;
        }
        // Dispatch is by exact GameObject name, so a renamed button keeps its sprite swap but
        // loses its action. cap1, cap2 and cap3 map to DownHand types 0, 1 and 2.
        if(gameObject.name=="cap1")
        {
            playbut();
            if (!ControlHand.bGameOver)
            {
                ControlHand.GlobalCh.DownHand(0);
            }
        }else if(gameObject.name=="cap2")
        {
            playbut();
            if (!ControlHand.bGameOver)
            {
                ControlHand.GlobalCh.DownHand(1);
            }
        }
        else if (gameObject.name == "cap3")
        {
            playbut();
            if (!ControlHand.bGameOver)
            {
                ControlHand.GlobalCh.DownHand(2);
            }
        }
        else if(gameObject.name=="btn_replay")
        {
            playbut();
            // bGameOver is static, so it survives the scene load and must be reset here; otherwise
            // the new round would ignore DownHand and never move the hand.
            ControlHand.bGameOver = false;
            if (TimeCon.TimeCh != null)
            {
                TimeCon.TimeCh.ReStart();
            }
            Application.LoadLevel("play");
        }
        else if(gameObject.name=="btn_menu")
        {
            playbut();
            ControlHand.bGameOver = false;
            if (TimeCon.TimeCh != null)
            {
                TimeCon.TimeCh.ReStart();
            }
            Application.LoadLevel("menu");
        }
        else if(gameObject.name== "btn_highScore")
        {
            playbut();
            // The high score is read from PlayerPrefs, 0 if never saved, and handed on to
            // CallLeader.
            int HighScore = PlayerPrefs.GetInt("SodaWorkerH", 0);
            StartGame.GlobalAd.CallLeader(HighScore);
        }else if(gameObject.name == "m_btn_start_up")
        {
            playbut();
            ControlHand.bGameOver = false;
            if(TimeCon.TimeCh!=null)
            {
                TimeCon.TimeCh.ReStart();
            }
            Application.LoadLevel("play");
        }else if(gameObject.name == "m_btn_exit_up")
        {
            playbut();
            StartGame.GlobalAd.ExitApp();
        }else if(gameObject.name== "m_btn_moreGames_up")
        {
            playbut();
            StartGame.GlobalAd.MoreGame();
        }else if (gameObject.name == "m_btn_share_up")
        {
            playbut();
            StartGame.GlobalAd.ShareApp("Hey! Join me in this 'Soda Worker' game, Play it now. It 's lots of fun!");
        }else if(gameObject.name == "m_btn_highScore_up")
        {
            playbut();
            int HighScore = PlayerPrefs.GetInt("SodaWorkerH", 0);
            StartGame.GlobalAd.CallLeader(HighScore);
        }
    }

    void OnMouseExit()
    {
        if (UpPic)
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            sr.sprite = UpPic;
        }
    }
}
