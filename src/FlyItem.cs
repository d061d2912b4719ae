/*
 * Moves a flying item alongside the player's car. Start takes the car from InGame.single, sets
 * speed 20 above the car's x velocity and lets a pet2 object, if one is found, attack it. Update
 * eases speed toward the car's velocity plus a lead; the first collision sets ishit, which adds 5
 * upward velocity and releases the item.
 */
using UnityEngine;

public class FlyItem : MonoBehaviour {
    public Transform target;
    public GameObject lightimage;
    public GameObject itemimage;
    public GameObject item;
    public ParticleSystem effect;
    public bool ishit;
    private float speed;
    public float xSpeed=5;
    // Use this for initialization
	void Start () {
	   target = InGame.single.car.transform ;
       speed = target.rigidbody2D.velocity.x + 20;
       Main.Sington().Play2DSound("robotin", 1, 1.2f);
       if (GameObject.Find("pet2")) {
           GameObject.Find("pet2").GetComponent<Pet2>().Attack(this);
       }
	}
	
	// Update is called once per frame
	void Update () {
        if (!target) {
            target = InGame.single.car.transform;
        }
        // Within 3 units ahead of the car the lead is 10, otherwise xSpeed: a car moving at 8
        // gives 18 or 13.
        if (transform.position.x < target.position.x+3) {
            speed = Mathf.MoveTowards(speed,( target.rigidbody2D.velocity.x + 10),100 * Time.deltaTime);
        }
        else
        {
            speed = Mathf.MoveTowards(speed,( target.rigidbody2D.velocity.x + xSpeed),100 * Time.deltaTime);
        }
        if (ishit)
        {
            rigidbody2D.velocity = new Vector2(speed, 5); 
        }
        else
        {
            rigidbody2D.velocity = new Vector2(speed, 0);
        }
	}
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Only the first collision counts, since ishit stays true afterward.
        if (ishit) {
            return;
        }
        Main.Sington().Play2DSound("robotHit");
        effect.Play();
        ishit = true;
        item.SetActive(true);
        item.rigidbody2D.velocity = rigidbody2D.velocity ;
        item.transform.parent = transform.parent ;
        GetComponent<BoxCollider2D>().enabled = false;
        lightimage.SetActive(false);
        itemimage.SetActive(false);
    }
}
