/*
 * Keeps a copy of a wheel joint's motor so callers can change its torque and speed, and also sets
 * the wheel collider's friction and a needed motor speed.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {
	public bool
		isMoto;
	//车轮的马达转速
	public JointMotor2D
		moto;
	public WheelJoint2D
		wheelJoint;
	public float
		needMotoSpeed;
	public int
		motoDir;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isMoto) {
		}
	}

	public void GetDataWithWheelJoint(WheelJoint2D joint)
	{
		// JointMotor2D is a struct, so moto is a copy; SetMoto writes it back to wheelJoint, which
		// means this method must run first.
		moto = joint.motor;
		wheelJoint = joint;
		if(joint.useMotor)
		{
			isMoto = true;
		}
	}

	public void SetMoto(float force, float speed)
	{
		moto.maxMotorTorque = force;
		moto.motorSpeed = speed;
		wheelJoint.motor = moto;
	}

	public void SetFriction(float friction)
	{
		PhysicsMaterial2D mat = new PhysicsMaterial2D ();
		mat.friction = friction;
		// A new material with zero bounciness is made on each call.
		mat.bounciness = 0;
		GetComponent<CircleCollider2D> ().sharedMaterial = mat;
		GetComponent<CircleCollider2D> ().enabled = false;
		GetComponent<CircleCollider2D> ().enabled = true;
	}

	public void SetMotoBySpeed(float speed)
	{
		// Speed is divided by radius times 0.017375; radius 0.5 and speed 1 give 1 / 0.0086875,
		// about 115.1.
		needMotoSpeed = speed / (GetComponent<CircleCollider2D> ().radius * 0.017375f);
	}

	void OnCollisionEnter2D(Collision2D coll) {
	}
}
