/*
 * Drives a 2D physics car from keyboard input. CarCtrl, called from Update, turns the arrow keys
 * and F into direction fields and timers and measures frame speed. FixedUpdate turns those fields
 * into torque, wheel motor force and engine pitch, then casts a ray to check for ground. InitCar,
 * run from Start, adds the car's base stats, its four upgrade levels and any matching scene entry,
 * then puts a Wheel on each WheelJoint2D's connected body and sends it friction and speed. Boosts,
 * slowdowns and body flashing run on countdown timers or on Invoke and CancelInvoke of named
 * methods.
 */
using UnityEngine;

public class Car : MonoBehaviour {

	[Space(50)]
	public Wheel[] wheelList;
	[Header("能量槽:")]
	public float boostBar;	
	/// <summary>
	/// LoadDate overwrites this Inspector value when InitCar runs, and likewise every stat field
	/// from here down to subSpeedScale except carAngle.
	/// </summary>
	[Header("重置的时间:")]
	public float resetTime;
	[Header("车子的最大速度:")]
	public float carSpeed = 15;
	/// <summary>
	/// InitCar raises the loaded value to at least 0.5 before the wheels receive it, so the 0.3
	/// default never reaches them.
	/// </summary>
	[Header("轮胎摩擦力:")]
	public float wheelFriction = 0.3f;
	[Header("旋转的扭矩力:")]
	public float rotatePower = 10;
	[Header("旋转最大速度:")]
	public float rotateMaxSpeed = 500;
	[Header("扭矩的增加速度:")]
	public float motoForceAddSpeed = 10;
	[Header("最高扭矩:")]
	public float motoMaxForce = 50;
	[Header("每次加能量的时间:")]
	public float addBoostSpeed = 0.05f;
	[Header("大加速时间:")]
	public float bigBoostTime = 1;
	[Header("小加速时间:")]
	public float smallBoostTime = 1;
	[Header("大加速度:")]
	public float bigBoostSpeed = 20;
	[Header("小加速度:")]
	public float smallBoostSpeed = 17;
	/// <summary>
	/// A running total of angularVelocity times deltaTime, in degrees, never wrapped to 0–360.
	/// </summary>
	[Header("车的旋转角度:")]
	public float carAngle;
	[Header("被撞减速比例:")]
	public float subSpeedScale = 1;
	[Header("马达声音:")]
	public string motoSound = "carmoto1";
	public LayerMask roadHitLayer;
	/// <summary>
	/// Set at the end of each FixedUpdate, so the checks earlier in the next step use the previous
	/// step's result.
	/// </summary>
	public bool isground = false;
	public float groundDistance = 1;

	
	/// <summary>
	/// World units per second, from the position change between two Update frames.
	/// </summary>
	public Vector3 realSpeed = Vector3.zero;
	/// <summary>
	/// Vector3.zero means "not yet set", so a car standing exactly at the origin reseeds this every
	/// frame and reads a speed of 0.
	/// </summary>
	private Vector3 oldPosition = Vector3.zero;
	//车子旋转方向
	public int carRotateDir;
	//车子马达方向
	public int carMotoDir;
	//大加速
	public float nowBigBoostTime;
	//小加速
	public float nowSmallBoostTime;
	/// <summary>
	/// Ramps up toward motoMaxForce while the throttle is held. The engine pitch is also derived
	/// from it.
	/// </summary>
	private float nowMotoForce;
	
	public Gun gun;
	
	
	/// <summary>
	/// Engine sound handle. FixedUpdate recreates it if it is lost, unless Garage.single exists.
	/// </summary>
	public AudioObject moto;
	
	
	
	//加速指示光
	private SpriteRenderer boostEffect;
	private SpriteRenderer boostEffectBig;
	private SpriteRenderer[] bodyImageList;
	private MeshRenderer[] bodyMeshList;
	/// <summary>
	/// Rotate direction from the previous physics step, used to spot a newly pressed direction.
	/// </summary>
	private int oldRoatteDir;

	
	private void Start () {
		// LoadRender fills bodyImageList and bodyMeshList 0.1 s later. Until then they are null,
		// so FlashBody must not run earlier.
		Invoke("LoadRender",0.1f);
		// Both the boostEffect and boostEffectBig children must exist, because GetComponent is
		// called on the FindChild result without a check.
		boostEffect = transform.FindChild("boostEffect").GetComponent<SpriteRenderer>();
		boostEffectBig =  transform.FindChild("boostEffectBig").GetComponent<SpriteRenderer>();
		gun = transform.GetComponentInChildren<Gun>();
		//将所有data取出自动transfer
		InitCar();

	
	}
	
	private void LoadRender()
	{
		bodyImageList = transform.GetComponentsInChildren<SpriteRenderer>();
		bodyMeshList = transform.GetComponentsInChildren<MeshRenderer>();
	}
	/// <summary>
	/// 加载赛车数据
	/// </summary>
	private void LoadDate()
	{
		// The stats come from the entry for Main's current car name.
		CarDate carDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
		
		// Each stat is the base value plus the entry at the current level in each of the four
		// upgrade tables. For example, base carSpeed 15 with upgrades +1, +2, 0 and +0.5 gives
		// 18.5. Each level must be a valid index into its table.
		carSpeed = carDate.carSpeed + carDate.nosUp[carDate.GetNosLevel()].carSpeed 
			+ carDate.motoUp[carDate.GetMotoLevel()].carSpeed 
				+ carDate.rotateUp[carDate.GetRotateLevel()].carSpeed 
				+ carDate.wheelUp[carDate.GetWheelLevel()].carSpeed;
		
		wheelFriction = carDate.wheelFriction + carDate.motoUp[carDate.GetMotoLevel()].wheelFriction 
			+ carDate.nosUp[carDate.GetNosLevel()].wheelFriction
				+ carDate.rotateUp[carDate.GetRotateLevel()].wheelFriction
				+ carDate.wheelUp[carDate.GetWheelLevel()].wheelFriction;
		
		rotatePower = carDate.rotatePower + carDate.motoUp[carDate.GetMotoLevel()].rotatePower 
			+ carDate.nosUp[carDate.GetNosLevel()].rotatePower
				+ carDate.rotateUp[carDate.GetRotateLevel()].rotatePower
				+ carDate.wheelUp[carDate.GetWheelLevel()].rotatePower;
		
		rotateMaxSpeed = carDate.rotateMaxSpeed + carDate.motoUp[carDate.GetMotoLevel()].rotateMaxSpeed 
			+ carDate.nosUp[carDate.GetNosLevel()].rotateMaxSpeed
				+ carDate.rotateUp[carDate.GetRotateLevel()].rotateMaxSpeed
				+ carDate.wheelUp[carDate.GetWheelLevel()].rotateMaxSpeed;
		
		motoForceAddSpeed = carDate.motoForceAddSpeed + carDate.motoUp[carDate.GetMotoLevel()].motoForceAddSpeed 
			+ carDate.nosUp[carDate.GetNosLevel()].motoForceAddSpeed
				+ carDate.rotateUp[carDate.GetRotateLevel()].motoForceAddSpeed
				+ carDate.wheelUp[carDate.GetWheelLevel()].motoForceAddSpeed;
		
		motoMaxForce = carDate.motoMaxForce + carDate.motoUp[carDate.GetMotoLevel()].motoMaxForce 
			+ carDate.nosUp[carDate.GetNosLevel()].motoMaxForce
				+ carDate.rotateUp[carDate.GetRotateLevel()].motoMaxForce
				+ carDate.wheelUp[carDate.GetWheelLevel()].motoMaxForce;
				
		addBoostSpeed = carDate.addBoostSpeed + carDate.motoUp[carDate.GetMotoLevel()].addBoostSpeed 
			+ carDate.nosUp[carDate.GetNosLevel()].addBoostSpeed
				+ carDate.rotateUp[carDate.GetRotateLevel()].addBoostSpeed
				+ carDate.wheelUp[carDate.GetWheelLevel()].addBoostSpeed;
		
		bigBoostTime = carDate.bigBoostTime + carDate.motoUp[carDate.GetMotoLevel()].bigBoostTime 
			+ carDate.nosUp[carDate.GetNosLevel()].bigBoostTime
				+ carDate.rotateUp[carDate.GetRotateLevel()].bigBoostTime
				+ carDate.wheelUp[carDate.GetWheelLevel()].bigBoostTime;
				
		smallBoostTime = carDate.smallBoostTime + carDate.motoUp[carDate.GetMotoLevel()].smallBoostTime 
			+ carDate.nosUp[carDate.GetNosLevel()].smallBoostTime
				+ carDate.rotateUp[carDate.GetRotateLevel()].smallBoostTime
				+ carDate.wheelUp[carDate.GetWheelLevel()].smallBoostTime;
		
		bigBoostSpeed = carDate.bigBoostSpeed + carDate.motoUp[carDate.GetMotoLevel()].bigBoostSpeed 
			+ carDate.nosUp[carDate.GetNosLevel()].bigBoostSpeed
				+ carDate.rotateUp[carDate.GetRotateLevel()].bigBoostSpeed
				+ carDate.wheelUp[carDate.GetWheelLevel()].bigBoostSpeed;
				
		smallBoostSpeed = carDate.smallBoostSpeed + carDate.motoUp[carDate.GetMotoLevel()].smallBoostSpeed 
			+ carDate.nosUp[carDate.GetNosLevel()].smallBoostSpeed
				+ carDate.rotateUp[carDate.GetRotateLevel()].smallBoostSpeed
				+ carDate.wheelUp[carDate.GetWheelLevel()].smallBoostSpeed;
				
		resetTime = carDate.resetTime + carDate.wheelUp[carDate.GetWheelLevel()].resetTime 
			+ carDate.motoUp[carDate.GetMotoLevel()].resetTime
				+ carDate.nosUp[carDate.GetNosLevel()].resetTime
				+ carDate.rotateUp[carDate.GetRotateLevel()].resetTime;
				
		subSpeedScale = carDate.subSpeedScale + carDate.motoUp[carDate.GetMotoLevel()].subSpeedScale 
			+ carDate.nosUp[carDate.GetNosLevel()].subSpeedScale
				+ carDate.rotateUp[carDate.GetRotateLevel()].subSpeedScale
				+ carDate.wheelUp[carDate.GetWheelLevel()].subSpeedScale;
		
		
		// Only the first scene entry whose name matches the current scene is added on top. If none
		// matches, the upgraded values stand.
		for (int i = 0; i < carDate.scenes.Length; i++) {
			if(carDate.scenes[i].sceneName == Main.Sington().nowScene)
			{
				LevelUp levelUp = carDate.scenes[i];
				carSpeed +=levelUp.carSpeed;
				wheelFriction +=levelUp.wheelFriction;;
				rotatePower += levelUp.rotatePower;
				rotateMaxSpeed +=levelUp.rotateMaxSpeed;
				motoForceAddSpeed +=levelUp.motoForceAddSpeed;
				motoMaxForce += levelUp.motoMaxForce;
				addBoostSpeed +=levelUp.addBoostSpeed;
				bigBoostTime +=levelUp.bigBoostTime;
				smallBoostTime +=levelUp.smallBoostTime ;
				bigBoostSpeed += levelUp.bigBoostSpeed;
				smallBoostSpeed += levelUp.smallBoostSpeed;
				resetTime += levelUp.resetTime;
				subSpeedScale +=levelUp.subSpeedScale;
				break;
			}
		}
		
	}
	
	public void InitCar()
	{
		LoadDate();
		// Friction floor of 0.5, applied after LoadDate so the summed value cannot fall below it.
		if(wheelFriction < 0.5f)
		{
			wheelFriction = 0.5f;
		}
		// AddData runs after the stats are loaded and before any values are sent to the wheels.
		if(transform.GetComponentInChildren<CarHullAdd>())
		{
			transform.GetComponentInChildren<CarHullAdd>().AddData();
		}
		moto = Main.Sington().PlaySound(motoSound,transform.position,transform,1,1,0,0);
		// Each joint's connected body gets a Wheel that reads that joint's settings, so
		// wheelList[i] matches joint i.
		WheelJoint2D[] wheelj2ds = GetComponents<WheelJoint2D>();
		wheelList = new Wheel[wheelj2ds.Length];
		for (int i = 0; i < wheelList.Length; i++) {
			wheelj2ds[i].connectedBody.gameObject.AddComponent<Wheel>();
			wheelList[i] = wheelj2ds[i].connectedBody.GetComponent<Wheel>();
			wheelList[i].GetDataWithWheelJoint(wheelj2ds[i]);
		}
		// Friction and motor speed are sent only after every wheel exists, using the final stats.
		for (int i = 0; i < wheelList.Length; i++) {
			wheelList[i].SetFriction(wheelFriction);
			wheelList[i].SetMotoBySpeed(carSpeed);
			
		}
		// An optional "center" child's local position becomes the Rigidbody2D's center of mass.
		if(transform.FindChild("center") != null)
		{
			rigidbody2D.centerOfMass = transform.FindChild("center").localPosition;
		}
	}
	
	/// <summary>
	/// Adds x steps of addBoostSpeed and caps the result at 1. For example, with 0.05 per step and
	/// x = 3, a bar at 0.9 becomes 1, not 1.05. There is no lower bound.
	/// </summary>
	public void AddBoostBar(int x)
	{
		boostBar +=  x* addBoostSpeed;
		if(boostBar > 1)
		{
			boostBar = 1;
		}
		
	}
	
	
	
	
	/// <summary>
	/// Sets the timer rather than adding to it, so a running small boost restarts. For example, x =
	/// 2 with smallBoostTime 1 gives 2 seconds, which BoostCtrl then counts down.
	/// </summary>
	public void SmallBoost(int x = 1)
	{
		Main.Sington().Play2DSound("nosSamll",1,1,0,0);
		nowSmallBoostTime = smallBoostTime * x ;
	}
	
	/// <summary>
	/// Restarts the big-boost timer at its full length. The F key does the same without playing the
	/// sound.
	/// </summary>
	public void BigBoost()
	{
		Main.Sington().Play2DSound("nosBig",1,1,0,0);
		nowBigBoostTime = bigBoostTime;
	}
	
	// Update is called once per frame
	void Update () {
		// Input is read before the boost override runs, so a boost started this frame already sets
		// velocity this frame.
		CarCtrl();
		BoostCtrl();
		CarAngleCtrl();

	}
	private void CarAngleCtrl()
	{
		carAngle +=  Time.deltaTime * rigidbody2D.angularVelocity ;
	}
	
	private void FixedUpdate()
	{
		// While grounded, a constant force of 20 along the car's down axis keeps it pressed to the
		// road.
		if(isground)
		{
			rigidbody2D.AddForce(-transform.up *20);	
		}
		// When the rotate direction changes to a nonzero value, whether from 0 or from the
		// opposite side, existing spin is cancelled before new torque is applied.
		if(carRotateDir != 0 && oldRoatteDir != carRotateDir)
		{
			rigidbody2D.angularVelocity = 0;
		}
		// In the air with no rotate input, spin decays toward 0 by a factor of 10 * deltaTime per
		// step.
		if(carRotateDir == 0 && !isground)
		{
			rigidbody2D.angularVelocity = Mathf.Lerp (rigidbody2D.angularVelocity,0,10 * Time.deltaTime);
		}
		// Direction 1 (right arrow) gives negative, clockwise torque, direction -1 gives
		// counterclockwise torque, and 0 adds none.
		rigidbody2D.AddTorque(- carRotateDir * rotatePower);
		oldRoatteDir = carRotateDir;
		if(Mathf.Abs (rigidbody2D.angularVelocity)  > rotateMaxSpeed)
		{
			if(rigidbody2D.angularVelocity  > 0)
			{
				rigidbody2D.angularVelocity = rotateMaxSpeed;
			}
			else
			{
				rigidbody2D.angularVelocity = -rotateMaxSpeed;
			}
		}
		// With the throttle released, motor wheels get half of motoMaxForce with a target speed of
		// 0.
		if(carMotoDir == 0)
		{
			for (int i = 0; i < wheelList.Length; i++) {
				if(wheelList[i].isMoto)
				{
					wheelList[i].SetMoto(motoMaxForce/2,0);
				}
			}
			// The force drops to a single ramp step from 0, so the next throttle press starts low.
			// For example, motoForceAddSpeed 10 at 0.02 s gives 0.2.
			nowMotoForce = Mathf.MoveTowards(0,motoMaxForce,motoForceAddSpeed * Time.deltaTime );
		}
		if(carMotoDir == 1)
		{
			// Holding the throttle ramps the force linearly. With motoMaxForce 50 and
			// motoForceAddSpeed 10, full force takes 5 seconds.
			nowMotoForce = Mathf.MoveTowards(nowMotoForce,motoMaxForce,motoForceAddSpeed * Time.deltaTime );
			for (int i = 0; i < wheelList.Length; i++) {
				if(wheelList[i].isMoto)
				{
					// Each motor wheel is driven toward the negation of its own needMotoSpeed.
					wheelList[i].SetMoto(nowMotoForce,-wheelList[i].needMotoSpeed);
				}
			}
		}
		if(moto)
		{
			if(isground)
			{
				// The pitch target is the force fraction times 1.2 on the ground, or times 1.5 in
				// the air, changing by at most 1 per second. For example, half force on the ground
				// targets 0.6.
				moto.pitch = Mathf.MoveTowards(moto.pitch,nowMotoForce/motoMaxForce * 1.2f,1 * Time.deltaTime);
			}
			else
			{
				moto.pitch = Mathf.MoveTowards(moto.pitch,nowMotoForce/motoMaxForce * 1.5f,1 * Time.deltaTime);
			}
		}
		else if( Garage.single == null)
		{
			// A lost engine sound is recreated, except while Garage.single exists.
			moto = Main.Sington().PlaySound(motoSound,transform.position,transform,1,1,0,0);
		}
		// Runs last, so its result applies from the next physics step.
		IsGroundDetect();
	}
	/// <summary>
	///车是否在地上的检测
	/// </summary>
	private void IsGroundDetect()
	{
		// A miss is detected by a hit point of (0,0), so a real hit exactly at the world origin
		// also counts as "not grounded".
		if(Physics2D.Raycast(transform.position,-transform.up,groundDistance,roadHitLayer).point == Vector2.zero)
		{
			isground = false;
			Debug.DrawLine(transform.position,transform.position - transform.up * groundDistance,Color.yellow);
		}
		else
		{
			isground = true;
			Debug.DrawLine(transform.position,transform.position - transform.up * groundDistance,Color.red);
		}

	}
	/// <summary>
	/// 车子控制
	/// </summary>
	private void CarCtrl()
	{
		//车子朝向
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			carRotateDir = -1;
		}
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			carRotateDir = 1;
		}
		// Releasing either arrow stops rotation, even if the other arrow is still held.
		if(Input.GetKeyUp(KeyCode.LeftArrow))
		{
			carRotateDir = 0;
		}
		if(Input.GetKeyUp(KeyCode.RightArrow))
		{
			carRotateDir = 0;
		}
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			carMotoDir = 1;
		}
		if(Input.GetKeyUp(KeyCode.UpArrow))
		{
			carMotoDir = 0;
		}
		
		if(Input.GetKeyDown(KeyCode.F))
		{
			nowBigBoostTime = bigBoostTime;
		}
		// Seeds the previous position on the first frame so that realSpeed starts at 0 instead of
		// a jump from the origin.
		if(oldPosition == Vector3.zero)
		{
			oldPosition = transform.position;
		}
		// For example, moving 0.3 units in a 0.02 s frame gives 15 units per second.
		realSpeed = (transform.position - oldPosition) /Time.deltaTime;
		oldPosition = transform.position;
	}
	/// <summary>
	/// 加速器开关控制
	/// </summary>
	private void BoostCtrl()
	{
		// Each active timer overwrites horizontal velocity every frame and keeps y. If both run,
		// the small boost is applied last and wins.
		if (nowBigBoostTime > 0)
		{
			nowBigBoostTime -= Time.deltaTime;
			rigidbody2D.velocity = new Vector2(bigBoostSpeed,rigidbody2D.velocity.y);
		}
		if (nowSmallBoostTime > 0)
		{
			nowSmallBoostTime -= Time.deltaTime;
			rigidbody2D.velocity = new Vector2(smallBoostSpeed,rigidbody2D.velocity.y);
		}
		// The glow fades in and out at 2 alpha per second, taking about 0.5 s. The big glow below
		// uses 4 per second, about 0.25 s. Alpha can overshoot 0 or 1 by one frame's step.
		if(boostEffect)
		{
			if(nowSmallBoostTime > 0 || nowBigBoostTime > 0)
			{
				if(boostEffect.color.a <1)
				{
					boostEffect.color = new Color(1,1,1,boostEffect.color.a + 2* Time.deltaTime);
				}
			}
			else
			{
				if(boostEffect.color.a >0)
				{
					boostEffect.color = new Color(1,1,1,boostEffect.color.a -2* Time.deltaTime);
				}
			}
		}
		else
		{
			Debug.Log("noEffect");
		}
		
		if(boostEffectBig)
		{
			if(nowBigBoostTime > 0)
			{
				if(boostEffectBig.color.a <1)
				{
					boostEffectBig.color = new Color(1,1,1,boostEffectBig.color.a + 4* Time.deltaTime);
				}
			}
			else
			{
				if(boostEffectBig.color.a >0)
				{
					boostEffectBig.color = new Color(1,1,1,boostEffectBig.color.a -4* Time.deltaTime);
				}
			}
		}
		else
		{
			Debug.Log("noEffect");
		}
	}
	
	/// <summary>
	/// 车子闪烁
	/// </summary>
	public void FlashBody()
	{
		CancelInvoke("Flash");
		CancelInvoke("FlashOver");
		InvokeRepeating("Flash",0.0001f,0.1f);
		Invoke("FlashOver",2);
	}
	
	/// <summary>
	/// Each renderer is flipped, so one that was disabled becomes enabled on the first tick.
	/// </summary>
	private void Flash()
	{
		for (int i = 0; i < bodyImageList.Length; i++) {
			if(bodyImageList[i].enabled)
			{
				bodyImageList[i].enabled = false;
			}
			else
			{
				bodyImageList[i].enabled = true;
			}
		}
		for (int i = 0; i < bodyMeshList.Length; i++) {
			if(bodyMeshList[i].enabled)
			{
				bodyMeshList[i].enabled = false;
			}
			else
			{
				bodyMeshList[i].enabled = true;
			}
		}
	}
	/// <summary>
	/// Forces every collected renderer on, including any that were off before flashing began.
	/// </summary>
	private void FlashOver()
	{
		CancelInvoke("Flash");
		for (int i = 0; i < bodyImageList.Length; i++) {
			bodyImageList[i].enabled = true;
		}
		for (int i = 0; i < bodyMeshList.Length; i++) {
			bodyMeshList[i].enabled = true;
		}
	}
	
	/// <summary>
	/// 车子加血
	/// </summary>
	public void AddBlood()
	{
		// Needs a CarHull in the children with its blood field assigned.
		transform.GetComponentInChildren<CarHull>().blood.ShowBlood();
	}
	/// <summary>
	/// 车子减速
	/// </summary>
	/// <param name="subTime">Sub time.</param>
	public void SubSpeed(float subTime)
	{
		carMotoDir = 0;
		CancelInvoke("SubSpeedOver");
		Invoke("SubSpeedOver",subTime * subSpeedScale);
		if(nowSmallBoostTime >0)
		{
			nowSmallBoostTime -= 0.2f;
			if(nowSmallBoostTime <0)
			{
				nowSmallBoostTime = 0;
			}
		}
		
	}
	/// <summary>
	/// Same throttle cut without the subSpeedScale factor and without touching the boost.
	/// </summary>
	public void SubNoamrlSpeed(float subTime)
	{
		carMotoDir = 0;
		CancelInvoke("SubSpeedOver");
		Invoke("SubSpeedOver",subTime);
	}
	/// <summary>
	/// Sets the throttle on whether or not the up arrow is held.
	/// </summary>
	private void SubSpeedOver()
	{
		carMotoDir = 1;
	}
	
	/// <summary>
	/// Returns the "sawPoint" child if there is one, otherwise the car's own transform.
	/// </summary>
	public Transform GetSawTarget()
	{
		if(transform.FindChild("sawPoint"))
		{
			return transform.FindChild("sawPoint");
		}
		else
		{
			return transform;
		}
	}
	
	public void OnCollisionEnter2D(Collision2D coll)
	{
		// The game's CarExplo runs when the first contact's otherCollider is named "carTop" and
		// the other object is on the Road layer.
		if(coll.contacts[0].otherCollider.gameObject.name == "carTop"
			&& LayerMask.LayerToName(coll.gameObject.layer) == "Road")
		{
			InGame.single.CarExplo();
		}
		// Hitting a Zombie-tagged object slows the car for 3 * subSpeedScale seconds.
		if(coll.gameObject.tag == "Zombie")
		{
			this.SubSpeed(3);
		}
		
	}
	
}
