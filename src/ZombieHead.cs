/*
 * Swaps the head for its chips. BreakHead also shows the break effect and gives each chip a small
 * spin and an impulse of 0.5 to 1 aimed into the upper half-plane. BreakHeadNoForce hides the
 * effect and only shows the chips.
 */
using UnityEngine;

public class ZombieHead : MonoBehaviour 
{
    public GameObject[] headChips;
    public GameObject breakEffect;
	void Start () 
    {
	}
	public void BreakHead()
    {
        // Chips must not be children of this object, or deactivating it keeps them hidden.
        this.gameObject.SetActive(false);
        breakEffect.SetActive(true);
        for (int i = 0; i < headChips.Length; i++)
        {
            headChips[i].SetActive(true);
            float dir = Random.Range(0, Mathf.PI);
            float speed = Random.Range(0.5f, 1f);
            headChips[i].rigidbody2D.AddTorque(Random.Range(0f, 0.1f),ForceMode2D.Impulse);
            headChips[i].rigidbody2D.AddForce(new Vector2(speed * Mathf.Cos(dir), speed * Mathf.Sin(dir)), ForceMode2D.Impulse);
        }
	}
    public void BreakHeadNoForce()
    {
        breakEffect.SetActive(false);
        this.gameObject.SetActive(false);
        for (int i = 0; i < headChips.Length; i++)
        {
            headChips[i].SetActive(true);
        }
    }
}
