/*
 * Shows one randomly chosen sprite from list when started; list must not be empty.
 */
using UnityEngine;

public class EyeChange : MonoBehaviour
{
	public Sprite[]
		list;

	// Use this for initialization
	void Start ()
	{
		GetComponent<SpriteRenderer> ().sprite = list [Random.Range (0, list.Length)];
	}
}
