/*
 * Plays the "flashstart" clip again and again at random intervals.
 */
using UnityEngine;

public class Star : MonoBehaviour
{
    public Animation animation;
	// Use this for initialization
	void Start ()
	{
        // Random.Range with ints leaves out the upper bound, so each wait is 1 to 9 whole seconds.
        Invoke("PlayStart",Random.Range(1,10));
	}

	void PlayStart()
	{
        animation.Play("flashstart");
        Invoke("PlayStart",Random.Range(1,10));
	}
}
