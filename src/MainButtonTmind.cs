/*
 * Each frame copies the button's color onto remin, and shows this object only while some rminds
 * entry has exactly unit scale.
 */
using UnityEngine;

public class MainButtonTmind : MonoBehaviour 
{
    public Transform[] rminds;
    public SpriteRenderer remin;
    public SpriteRenderer button;
	void Start () {
	
	}
	
	void Update () 
    {
        this.remin.color = button.color;
        // Hidden by default; the loop below shows it again.
        transform.localScale = Vector3.zero;
        for (int i = 0; i < this.rminds.Length; i++)
        {
            Transform r = this.rminds[i];

            if (r.localScale == Vector3.one)
            {
                transform.localScale = Vector3.one;
                break;
            }
        }
	}
}
