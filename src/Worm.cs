/*
 * Drives a Spine-animated worm that chases the target car along the ground. LateUpdate first
 * measures the horizontal gap to the car, then calls the four mode handlers. Each handler returns
 * at once unless wormType names its mode, so only one of them moves the worm in a frame. Every
 * handler casts two rays down to snap the worm onto the ground and find the slope, moves along
 * that slope at nowSpeed, and then sets nowSpeed for the next frame. SetTarget must be called
 * before the first LateUpdate, and follow mode also needs InGame.single.
 */
using UnityEngine;

public class Worm : MonoBehaviour 
{
    public enum WormType
    {
        moveTofar,
        animate,
        follow,
        scare,
        scareanimate
    }
    /// <summary>
    /// In follow mode startSpeed grows by addSpeed per second and is added to the car's x speed, so
    /// the worm closes the gap faster and faster.
    /// </summary>
    [Header("速度保存(也是开始速度):")]
    public float startSpeed = 5f;
    [Header("加速度速度:")]
    public float addSpeed = 0.1f;
    [Header("汽车被撞增加速度:")]
    public float carHitAddSpeed = 0.1f;
    [Header("汽车加速减少速度:")]
    public float carBoostSubSpeed = 0.1f;
    public Transform followPoint;
    public Transform xi;
    public Transform qi;
    /// <summary>
    /// offset.y raises both ray starts and offset.x moves the second ray ahead, so the two ground
    /// hits give the slope. For example, offset (1,5,0) with hits (0,0) and (1,0.5) gives moveDir
    /// (0.89,0.45).
    /// </summary>
    public Vector3 offset = Vector3.zero;
    public LayerMask layer;
    public ParticleSystem eatEffect;
    public GameObject blood;
    public WormType wormType = WormType.animate;
    public WormType oldwormType = WormType.animate;
    public SkeletonAnimation animator;
    /// <summary>
    /// This is a speed along moveDir, not along x. Dividing by moveDir.x turns an x speed into it.
    /// </summary>
    public float nowSpeed;
    private Vector3 moveDir;
    private Car target;
    /// <summary>
    /// Car x minus worm x, set in each LateUpdate; positive while the car is ahead.
    /// </summary>
    public float distance;
    private float scareTime;

	void Start ()
    {
        animator.state.Event += Tu;
        animator.state.SetAnimation(0, "run", true);
        Main.Sington().PlaySound("wormrun", this.transform.position, this.transform, 1f, 1f, 0f, 0f);
	}
    /// <summary>
    /// Runs for every Spine event on the worm's animation state, whatever its name, and spawns a
    /// pooled carExplode at the eat effect's position.
    /// </summary>
    private void Tu(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        PathologicalGames.PoolManager.Pools["Pool"].Spawn("carExplode", eatEffect.transform.position, Quaternion.Euler(0f, 0f, 0f)).GetComponent<CarExplorer>().ClearExplorer(eatEffect.transform.position, 3f, true);
    }
    //设置
    public void SetToNomarl()
    {
        wormType = WormType.follow;
    }
    public void SetToAnimate()
    {
        wormType = WormType.animate;
    }
    public void SetMoveFar()
    {
        wormType = WormType.moveTofar;
    }
    public void SetTarget(Car tcar)
    {
        target = tcar;
    }
    /// <summary>
    /// Scare mode counts time down in ScareSpeedDeal and falls back to follow, not to oldwormType.
    /// </summary>
    public void SetScare(float time)
    {
        scareTime = time;
        wormType = WormType.scare;
    }
    //设定各参数
    private void SetXSpeedSample(float xSpeed)
    {
        // Chosen so that the x part of each step equals xSpeed. For example, xSpeed 10 with
        // moveDir (0.8,0.6) gives 12.5, and 12.5 × 0.8 = 10.
        nowSpeed = xSpeed / moveDir.x;
    }
    //各种移动效果
    private void MoveToFar()
    {
        if (wormType != WormType.moveTofar)
        {
            return;
        }
        RaycastHit2D _hit = new RaycastHit2D();
        RaycastHit2D _hit2 = new RaycastHit2D();
        Vector3 temppoint = this.transform.position;
        temppoint.y += offset.y;
        _hit = Physics2D.Raycast(temppoint, -Vector2.up, 1000f, layer);
        _hit2 = Physics2D.Raycast(this.transform.position+offset, -Vector2.up, 1000f, layer);
        Vector3 newpoint = _hit2.point;
        Vector3 saveposition = _hit.point;
        temppoint = this.transform.position;
        // Snaps the worm's y onto the ground found below its own x.
        temppoint.y = _hit.point.y;
        this.transform.position = temppoint;
        moveDir = (newpoint - saveposition).normalized;
        if (_hit2.point != Vector2.zero)
        {
            this.transform.position += moveDir * nowSpeed * Time.deltaTime;
        }
        else
        {
            // When the ahead ray misses, the worm moves along its local x instead.
            this.transform.Translate(nowSpeed * Time.deltaTime, 0f, 0f);
        }
        if (distance < 40f)
        {
            SetXSpeedSample(target.realSpeed.x);
            // Within 40 units the worm moves 3 slower along the slope than the car's x speed, so
            // the gap grows. For example, car x speed 10 on flat ground gives 7. Beyond 40 units
            // the worm stops. The new speed takes effect next frame.
            nowSpeed -= 3;
        }
        else
        {
            nowSpeed = 0;
        }
    }
    private void AnimateSpeedDeal()
    {
        // This mode never changes nowSpeed, so the worm keeps whatever speed the previous mode
        // left.
        if (wormType != WormType.animate)
        {
            return;
        }
        RaycastHit2D _hit = new RaycastHit2D();
        RaycastHit2D _hit2 = new RaycastHit2D();
        Vector3 temppoint = this.transform.position;
        temppoint.y += offset.y;
        _hit = Physics2D.Raycast(temppoint, -Vector2.up, 1000f, layer);
        _hit2 = Physics2D.Raycast(this.transform.position+offset, -Vector2.up, 1000f, layer);
        Vector3 newpoint = _hit2.point;
        Vector3 saveposition = _hit.point;
        temppoint = this.transform.position;
        temppoint.y = _hit.point.y;
        this.transform.position = temppoint;
        moveDir = (newpoint - saveposition).normalized;
        if (_hit2.point != Vector2.zero)
        {
            this.transform.position += moveDir * nowSpeed * Time.deltaTime;
        }
        else
        {
            this.transform.Translate(nowSpeed * Time.deltaTime, 0f, 0f);
        }
    }
    private void NomarlSpeedDeal()
    {
        if (wormType != WormType.follow)
        {
            return;
        }
        RaycastHit2D _hit = new RaycastHit2D();
        RaycastHit2D _hit2 = new RaycastHit2D();
        Vector3 temppoint = this.transform.position;
        temppoint.y += offset.y;
        _hit = Physics2D.Raycast(temppoint, -Vector2.up, 1000f, layer);
        _hit2 = Physics2D.Raycast(this.transform.position + offset, -Vector2.up, 1000f, layer);
        Vector3 newpoint = _hit2.point;
        Vector3 saveposition = _hit.point;
        temppoint = this.transform.position;
        temppoint.y = _hit.point.y;
        this.transform.position = temppoint;
        moveDir = (newpoint - saveposition).normalized;
        if (_hit2.point != Vector2.zero)
        {
            //距离太近也不动
            if (nowSpeed >= 0f && distance > 5f)
            {
                this.transform.position += moveDir * nowSpeed * Time.deltaTime;
            }
        }
        else
        {
            this.transform.Translate(nowSpeed * Time.deltaTime, 0f, 0f);
        }

        //距离超过20的时候:
        if (distance > 20f)
        {
            // Beyond 20 units the worm's x speed is the car's plus startSpeed. For example, car 10
            // and startSpeed 5 on flat ground give 15, which closes the gap by 5 per second.
            startSpeed +=Time.deltaTime*addSpeed;
            nowSpeed = target.realSpeed.x / moveDir.x + startSpeed / moveDir.x;
        }
        else
        {
            //还未达到顶峰
            if (!target.isground && distance<10f)
            {
                // While the car is airborne and closer than 10 units, the worm matches its x speed
                // and holds the gap.
                SetXSpeedSample(target.realSpeed.x);
            }
            else
            {
                startSpeed +=Time.deltaTime*addSpeed;               
                nowSpeed = target.realSpeed.x / moveDir.x + startSpeed / moveDir.x;
            }
        }
        //车子被撞的情况下,虫子会增加速度
        if (InGame.single.car.nowBigBoostTime>0||InGame.single.car.nowSmallBoostTime>0)
        {
            // Every branch above reassigns nowSpeed, so these boost and hit adjustments do not add
            // up across frames. Each one shifts the worm's x speed by its own amount.
            nowSpeed -= carBoostSubSpeed / moveDir.x;
        }
        if (InGame.single.car.carMotoDir == 0)
        {
            nowSpeed += carHitAddSpeed / moveDir.x;
        }
        //特效
        if (distance<7f)
        {
            // Checking the current animation name makes the switch, and the wind sound, happen
            // once each time the worm crosses 7 units, not every frame.
            if (animator.AnimationName == "run")
            {
                xi.localScale = Vector3.one;
                qi.localScale = Vector3.zero;
                animator.state.SetAnimation(0, "run2", true);
                Main.Sington().Play2DSound("wind", 1f, 1f, 0f, 0f);
            }
        }
        else
        {
            if (animator.AnimationName == "run2")
            {
                animator.state.SetAnimation(0, "run", true);
                xi.localScale = Vector3.zero;
                qi.localScale = Vector3.one;
                AudioController.Stop("wind");
            }
        }
    }
    private void ScareSpeedDeal()
    {
        if (wormType != WormType.scare)
        {
            return;
        }
        RaycastHit2D _hit = new RaycastHit2D();
        RaycastHit2D _hit2 = new RaycastHit2D();
        Vector3 temppoint = this.transform.position;
        temppoint.y += offset.y;
        _hit = Physics2D.Raycast(temppoint, -Vector2.up, 1000f, layer);
        _hit2 = Physics2D.Raycast(this.transform.position + offset, -Vector2.up, 1000f, layer);
        Vector3 newpoint = _hit2.point;
        Vector3 saveposition = _hit.point;
        temppoint = this.transform.position;
        temppoint.y = _hit.point.y;
        this.transform.position = temppoint;
        moveDir = (newpoint - saveposition).normalized;
        if (_hit2.point != Vector2.zero)
        {
            // Dividing by a zero moveDir.x in SetXSpeedSample can leave NaN, which is set to zero
            // here before moving.
            if (double.IsNaN(nowSpeed))
            {
                nowSpeed = 0;
            }
            this.transform.position += moveDir * nowSpeed * Time.deltaTime;
        }
        else
        {
            this.transform.Translate(nowSpeed * Time.deltaTime, 0f, 0f);
        }
        //距离超过10的时候
        if (distance >10f)
        {
            // Beyond 10 units the speed is a fixed 20 along the slope, not converted from an x
            // speed.
            nowSpeed =20;
        }
        else
        {
            //还未接触汽车
            if (!target.isground && distance<10f)
            {
                SetXSpeedSample(target.realSpeed.x);
            }
            else
            {
                // Otherwise the worm gains on the car by 0.5 per second in x.
                SetXSpeedSample(target.realSpeed.x+0.5f);
            }
        }
        scareTime -= Time.deltaTime;
        if (scareTime < 0)
        {
            // This switch happens after NomarlSpeedDeal has already run, so follow movement starts
            // next frame.
            wormType = WormType.follow;
        }
    }
		
    private void LateUpdate ()
    {
        // Computed first because every mode handler reads it.
        distance = target.transform.position.x - this.transform.position.x;
        MoveToFar();
        AnimateSpeedDeal();
        NomarlSpeedDeal();
        ScareSpeedDeal();
        if (Input.GetKeyDown(KeyCode.S))
        {
            PlayAngry();
        }
	}
    public void PlayAngry()
    {        
        eatEffect.Play();
        Main.Sington().PlaySound("wormangry", this.transform.position, this.transform, 1f, 1f, 0f, 0f);
        animator.state.SetAnimation(0, "runangry", false);
        // Queued to follow the one-shot angry animation, so the run loop, and the run/run2 switch
        // in follow mode, resume.
        animator.state.AddAnimation(0,"run",true,0);
    }
    public void PlayEat()
    {
        Main.Sington().PlaySound("wormeat", this.transform.position, this.transform, 1f, 1f, 0f, 0f);
        // Nothing is queued after eat, so the follow-mode checks for run and run2 match neither
        // until another call sets run.
        animator.state.SetAnimation(0, "eat", false);
    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        //车子的碰撞
        if (LayerMask.LayerToName(coll.gameObject.layer) == "Car"|| LayerMask.LayerToName(coll.gameObject.layer) == "CarBody")
        {
            // Bullets and pets on the car layers do not end the game.
            if (coll.gameObject.tag == "Bullet" || coll.gameObject.tag == "Pet")
            {
                return;
            }
            InGame.single.Gameover();
        }
        //僵尸碰撞
        if (LayerMask.LayerToName(coll.gameObject.layer) == "Zombie")
        {
            // The zombie goes straight back to its pool with no dead body and no kill count. The
            // blood object is instantiated, not pooled.
            coll.gameObject.GetComponent<Zombie>().Dead();
            Main.Sington().PlaySound("wormeat", this.transform.position, this.transform, 1f, 1f, 0f, 0f);        
            Instantiate(blood,coll.gameObject.transform.position,Quaternion.Euler(0,0,0));
            eatEffect.Play();

        }
    }
}
