/*
 * Plays a trail effect from the weiqis animators. On enable, each animator's "play" trigger fires
 * in turn, rate seconds apart. The object stays at zero scale for three seconds, and also whenever
 * InGame.single is null. After that, all sprites fade in while InGame.single.car is grounded and
 * faster than 5, and fade out otherwise.
 */
using UnityEngine;
using DG.Tweening;

public class CarYan : MonoBehaviour
{
    public Animator[] weiqis;
    int index = 0;
    public float rate = 0.1f;
    float time = 3;

    float alpha = 1;


	// Use this for initialization
	void Start ()
	{

    }

    void Play()
    {
        weiqis[index].SetTrigger("play");
        index++;
        if (index < weiqis.Length)
        {
            Invoke("Play", rate);
        }
   
    }

    void OnEnable()
    {
        index = 0;
        time = 3;
        Invoke("Play", 0.01f);
    }
	
	// Update is called once per frame
	void Update ()
	{
	    if (InGame.single == null)
	    {
	        transform.localScale = Vector3.zero;
            return;
	    }
	    if (time > 0)
	    {
	        time -= Time.deltaTime;
            transform.localScale = Vector3.zero;
        }
	    else
	    {
            transform.localScale = Vector3.one;
            if (InGame.single.car.rigidbody2D.velocity.magnitude>5&&InGame.single.car.isground)
            {
                // Alpha changes by 1 per second, so a full fade takes one second.
                alpha = Mathf.MoveTowards(alpha,1,1*Time.deltaTime);
            }
            else
            {
                alpha = Mathf.MoveTowards(alpha, 0, 1 * Time.deltaTime);
            }

        }
        for (int i = 0; i < weiqis.Length; i++)
	    {
	        weiqis[i].gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, alpha);
	    }
       
	}
}
