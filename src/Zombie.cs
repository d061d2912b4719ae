/*
 * Moves a pooled zombie and decides how it dies. OnEnable, which also runs each time the pool
 * reuses the zombie, drops walkers onto the road and lifts flyers above it. FixedUpdate then sets
 * their velocity. On a bullet, car or saw hit, the zombie spawns a pooled ZombieDoll body, chooses
 * how it breaks and which sounds and scores follow, then returns itself to the pool through Dead.
 */
using UnityEngine;

public class Zombie : MonoBehaviour 
{
    public enum ZombieType
    {
        walk,
        fly
    }
    public LayerMask headHitLayer;
    public LayerMask roadLayer;
    public GameObject deadBody;
    private GameObject deadBodySave;
    public Transform target;
    public int coin = 1;
    public string zombiesound = "zombiemini";
    [Header("车子减慢的时间:")]
    public float breakspeed = 5f;
    [Header("行走速度:")]
    public float walkSpeed = 1f;
    public ZombieType type;
    public Transform headUp;
    public Transform headDown;
    void OnEnable()
    {
        if (type == ZombieType.walk)
        {
            RaycastHit2D _hit = Physics2D.Raycast(transform.position, -Vector2.up, 1000f, roadLayer);
            // A zero hit point counts as a miss, and the zombie stays where it was.
            if (_hit.point != Vector2.zero)
            {

                transform.position = _hit.point;
            }
        }
        if (type == ZombieType.fly)
        {
            // Without InGame.single, the target set in the inspector is kept.
            if (InGame.single)
            {
                target = InGame.single.car.transform;
            }

            RaycastHit2D _hit = Physics2D.Raycast(transform.position, -Vector2.up, 1000f, roadLayer);
            if (_hit.point != Vector2.zero)
            {
                // The int overload of Random.Range excludes 10, so the flyer sits 3 to 9 units
                // above the road.
                transform.position = new Vector3(_hit.point.x, _hit.point.y + Random.Range(3, 10), 0f);
            }

        }
    }
   	void FixedUpdate ()
    {
        //行走类型
        if (type == ZombieType.walk)
        {
            // Keeps the vertical velocity so gravity still acts on walkers.
            rigidbody2D.velocity = new Vector2(-walkSpeed, rigidbody2D.velocity.y);

        }
        //飞行类型
        if (type == ZombieType.fly)
        {
            // Flyers keep their physics velocity until they come within 15 units in x of the
            // target.
            if (transform.position.x - target.position.x < 15f)
            {
                // AB is the time needed to close the x gap at walkSpeed relative to the car. BC is
                // the vertical speed that reaches the target's height in that time. For example,
                // gaps of 10 in x and 4 in y with walkSpeed 2 give 5 seconds and a descent of 0.8
                // per second.
                float AB=(transform.position.x-target.position.x)/walkSpeed;
                float BC=(transform.position.y-target.position.y)/AB;
                rigidbody2D.velocity = new Vector2(target.rigidbody2D.velocity.x-walkSpeed,-BC);
            }
        }
    }
    GameObject CreatDeadBody()
    {
        // The body takes the zombie's pose and scale. Its Reset also schedules the body's own
        // despawn.
        GameObject temp = PathologicalGames.PoolManager.Pools["Pool"].Spawn(deadBody, transform.position, transform.rotation).gameObject;
        temp.transform.localScale = transform.localScale;
        temp.GetComponent<ZombieDoll>().Reset();
        return temp;
    }
    public void Dead()
    {
        // OnEnable places the zombie again when the pool spawns it next time.
        PathologicalGames.PoolManager.Pools["Pool"].Despawn(this.transform);
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Bullet")
        {
            InGame.single.KillOneZombie(this.coin);
			GameObject deadBody = CreatDeadBody ();
			//判断现在的高度是在僵尸的头下巴中间.
			if(this.transform.InverseTransformPoint(coll.gameObject.transform.position).y>headDown.transform.localPosition.y)
            {
                // This compares against the markers' localPosition, which matches this zombie's
                // local space only when headUp and headDown are direct children.
                if (this.transform.InverseTransformPoint(coll.gameObject.transform.position).y < headUp.transform.localPosition.y)
                {
                    deadBody.GetComponent<ZombieDoll>().GunShotHead();
                    Main.Sington().Play2DSound("hitbig", 1f, 1f, 0f, 0f);
                    InGame.single.AddHeadShot();
                }
				else
				{
					deadBody.GetComponent<ZombieDoll>().GunShot();
					Main.Sington().Play2DSound(zombiesound, 1f, 1f, 0f, 0f);
					Main.Sington().Play2DSound("carhit", 1f, 1f, 0f, 0f);
				}
            }
            else
            {
                deadBody.GetComponent<ZombieDoll>().GunShot();
                Main.Sington().Play2DSound(zombiesound, 1f, 1f, 0f, 0f);
                Main.Sington().Play2DSound("carhit", 1f, 1f, 0f, 0f);
            }
            // The bullet is destroyed, not pooled. Returning here skips the car checks below.
            Destroy(coll.gameObject);
            Dead();
            return;
        }
        if (LayerMask.LayerToName(coll.gameObject.layer) == "Car")
        {
            //车子碰死
            RaycastHit2D _hit = Physics2D.Raycast(transform.position, Vector2.up, 100f, headHitLayer);
            //是否大范围击杀:
            bool isBigShot = false;
            // Anything on headHitLayer within 100 units above the zombie turns the crush into a
            // big kill.
            if (_hit.point != Vector2.zero)
            {
                isBigShot = true;
            }
            // The Car component is taken from the parent when the parent is on the Car layer.
            // Otherwise it comes from the collider's own object.
            if (coll.gameObject.transform.parent != null)
            {
                if (LayerMask.LayerToName(coll.gameObject.transform.parent.gameObject.layer) == "Car")
                {
                    coll.gameObject.transform.parent.gameObject.GetComponent<Car>().SubSpeed(breakspeed);
                    coll.gameObject.transform.parent.gameObject.GetComponent<Car>().AddBlood();
                }
                else
                {
                    coll.gameObject.GetComponent<Car>().SubSpeed(breakspeed);
                    coll.gameObject.GetComponent<Car>().AddBlood();
                }
            }
            else
            {
                coll.gameObject.GetComponent<Car>().SubSpeed(breakspeed);
                coll.gameObject.GetComponent<Car>().AddBlood();
            }
            GameObject deadBody = CreatDeadBody();
            deadBody.transform.localScale = transform.localScale;
            // The body flies off at 80% of the zombie's velocity, with canshot cleared on every
            // part.
            deadBody.GetComponent<ZombieDoll>().SetBodySpeed(rigidbody2D.velocity);
            deadBody.GetComponent<ZombieDoll>().SetCanNotShot();
            //大范围击杀
            if (isBigShot)
            {
                InGame.single.CarSmallBoost(1);
                deadBody.GetComponent<ZombieDoll>().BreakAndChangeLayerNow();
                Main.Sington().Play2DSound("carhit", 1f, 1f, 0f, 0f);
                Main.Sington().Play2DSound("hitbig", 1f, 1f, 0f, 0f);
                InGame.single.AddDecapotation();
            }
            else
            {
                // Random.Range(0, 10) gives 0 to 9, so 8 in 10 crushes break the body slowly. Only
                // the other 2 in 10 call KillOneZombie here.
                if (Random.Range(0, 10) < 8)
                {
                    deadBody.GetComponent<ZombieDoll>().BreakBody();
                }
                else
                {
                    deadBody.GetComponent<ZombieDoll>().BreakAndChangeLayerNow();
                    InGame.single.KillOneZombie(this.coin);
                }
                Main.Sington().Play2DSound("carhit", 1f, 1f, 0f, 0f);
                Main.Sington().Play2DSound(zombiesound, 1f, 1f, 0f, 0f);
            }

            Dead();
        }
        if (LayerMask.LayerToName(coll.gameObject.layer) == "CarBody")
        {
            // Only a CarBody part named saw kills; other CarBody contacts are ignored here.
            if (coll.gameObject.name == "saw")
            {
                //被锯死
                InGame.single.KillOneZombie(this.coin);
                GameObject deadBody = CreatDeadBody();
                deadBody.transform.localScale = transform.localScale;
                deadBody.GetComponent<ZombieDoll>().SetBodySpeed(rigidbody2D.velocity);
                deadBody.GetComponent<ZombieDoll>().SetCanNotShot();
                Main.Sington().Play2DSound("carhit", 1f, 1f, 0f, 0f);
                Main.Sington().Play2DSound("saw", 1f, 1f, 0f, 0f);
                Main.Sington().Play2DSound("hitbig", 1f, 1f, 0f, 0f);
                deadBody.GetComponent<ZombieDoll>().BreakAndChangeLayerNow();
                // The saw's blood display comes from Pet1 on pets and from Saw otherwise.
                if (coll.gameObject.tag == "Pet")
                {
                    coll.gameObject.GetComponent<Pet1>().bloodshow.ShowBlood();
                }
                else
                {
                    coll.gameObject.GetComponent<Saw>().showout.ShowBlood();
                }
                Dead();
            }
            
        }
    }

}
