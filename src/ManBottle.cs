/*
 * Runs the conveyor of bottles. It builds a row of eight spaced 2.8 apart, and on each DoMove it
 * recycles the backdrop pieces and the bottle row, then Update slides the whole container one
 * spacing left. When the slide ends it points bt, which ControlHand reads, at the bottle under the
 * hand and restarts the hand's swing through ControlHand.GlobalCh.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManBottle : MonoBehaviour
{
    public GameObject[] CapArray;
    private float CountTime;
    public ControlHand ch;
    public static ManBottle GlobalMb;
    private float Speed;
    private float OldPosx;

    private List<GameObject> CapList = new List<GameObject>();
    private int CurrentBottle;
    public Bottle bt;

    public List<GameObject> BrandList = new List<GameObject>();

    private float CapDis =2.8f;



	// Use this for initialization
	void Start ()
    {
        CountTime = Time.fixedTime;
        InitCap();
        GlobalMb = this;
	}

    private void InitCap()
    {
        int type = 0;
        // The first eight bottles come only from CapArray entries 0 and 1, at world x = 0, 2.8 …
        // 19.6, so the hand's first target is index 0.
        for(int i=0;i<8;i++)
        {
            type = Random.Range(0, 2);
            GameObject tp = Instantiate<GameObject>(CapArray[type]);
            tp.transform.position = new Vector3(CapDis * i, tp.transform.position.y, tp.transform.position.z);
            tp.transform.SetParent(gameObject.transform, true);
            CapList.Add(tp);
        }
        CurrentBottle = 0;
        bt = CapList[CurrentBottle].GetComponent<Bottle>();
        ch.StartMove();
    }

    private void MoveCap()
    {
        // No slide starts after game over.
        if (!ControlHand.bGameOver)
        {
            CountTime = Time.fixedTime;
            // Update slides the container only while Speed is below -1, and OldPosx marks where
            // this slide began.
            Speed = -20.0f;
            OldPosx = transform.position.x;
        }
    }

    private void CheckBrand()
    {
        // BrandList holds two backdrop pieces spaced 19.2 apart. Once the front one reaches -19.2
        // or further, it is moved 19.2 past the other and becomes second, so the pair keeps
        // tiling.
        if (BrandList[0].transform.position.x <= -19.2f)
        {
            GameObject temp = BrandList[0];
            GameObject temp1 = BrandList[1];
            BrandList.Clear();
            BrandList.Add(temp1);
            BrandList.Add(temp);
            temp.transform.position = new Vector3(temp1.transform.position.x + 19.2f, temp.transform.position.y,
                temp.transform.position.z);
        }
    }

    private void CheckBottle()
    {
        if (CapList.Count > 0)
        {
            // Once the front bottle is three spacings left (x ≤ -8.4), each step appends one
            // bottle after the last and destroys the front, so the count stays at eight. The test
            // is half a spacing early, since float steps leave the front a hair right of -8.4.
            if (CapList[0].transform.position.x <= -CapDis * 2.5f)
            {
                GameObject tc = CapList[CapList.Count - 1];
                // Two in three new bottles come from CapArray 0 or 1 and one in three from 2 or 3,
                // so CapArray needs four entries.
                int pick = Random.Range(0, 3);
                if (pick < 2)
                {
                    GameObject tp = Instantiate<GameObject>(CapArray[pick]);
                    tp.transform.position = new Vector3(CapDis + tc.transform.position.x, tp.transform.position.y, tp.transform.position.z);
                    tp.transform.SetParent(gameObject.transform, true);
                    CapList.Add(tp);
                }
                else
                {
                    int type = Random.Range(2, 4);
                    GameObject tp = Instantiate<GameObject>(CapArray[type]);
                    tp.transform.position = new Vector3(CapDis+tc.transform.position.x, tp.transform.position.y, tp.transform.position.z);
                    tp.transform.SetParent(gameObject.transform, true);
                    CapList.Add(tp);
                }
                tc = CapList[0];
                CapList.RemoveAt(0);
                
                DestroyObject(tc);
            }
        }
    }

    public void DoMove()
    {
        // The recycling checks run before the slide starts, so they see the row as it stood after
        // the previous step.
        CheckBrand();
        CheckBottle();
        MoveCap();
    }

	// Update is called once per frame
	void Update ()
    {
        if (Speed < -1.0f)
        {
            transform.Translate(Speed * Time.deltaTime,0,0);
            // The slide stops at exactly one spacing and snaps back any overshoot from the last
            // frame; for example, starting from OldPosx 0 it ends at -2.8.
            if(transform.position.x <= OldPosx - CapDis)
            {
                transform.position = new Vector3(OldPosx - CapDis, transform.position.y, transform.position.z);
                Speed = 0.0f;
                CurrentBottle = (CurrentBottle + 1) % 8;
                // From then on the list shifts every step, so the bottle under the hand (x = 0) stays
                // at index 3, three spacings after the front one.
                if(CapList[0].transform.position.x <= -CapDis * 2.5f)
                {
                    CurrentBottle = 3;
                }
                bt = CapList[CurrentBottle].GetComponent<Bottle>();
                CountTime = Time.fixedTime;
                ControlHand.GlobalCh.StartMove();
            }
        }
	}
}
