/*
 * Gives the bottle a random sprite and keeps its smoke hidden until DownCap is called.
 */
using UnityEngine;

public class Bottle : MonoBehaviour
{
    public int bottletype;
    public GameObject BubbleObject;
    public GameObject SmokeObject;
    public Sprite[] SpriteArray;
	// Use this for initialization
	void Start ()
    {
        // Integer Range excludes its top, so type is 0 to 2 and SpriteArray needs at least three
        // entries.
        int type = Random.Range(0, 3);
        SpriteRenderer sr=GetComponent<SpriteRenderer>();
        sr.sprite = SpriteArray[type];
        SmokeObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void DownCap()
    {
        SmokeObject.SetActive(true);
    }
}
