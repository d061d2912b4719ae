using UnityEngine;

public class Bullet : MonoBehaviour {
	//射击角度偏移
	[Header("射击角度偏移:")]
	public float randomAngle;
	public Vector2 speedVec;
	private Vector3 oldPosition;
	//子弹速度
	[Header("子弹速度:")]
	public float speed = 10f;
	//子弹威力
	[Header("子弹威力:")]
	public float power = 20f;
	//子弹生命
	[Header("子弹生命:")]
	public float lifeTime = 3f;
	//撞击火星特效
	public GameObject hitRoadEffect;
	Vector3 vec = Vector3.zero;
	// Use this for initialization
	void Start () {
		transform.Rotate (0f, 0f, Random.Range (-randomAngle, randomAngle));
		Invoke ("Dispose", lifeTime);
		oldPosition = transform.position;
	}
	
	public Vector2 GetPowerForce(){
		return transform.right * power;
	}

	void Dispose(){
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		// Adds the carrier velocity from SetBullet in world space before the bullet's own forward
		// movement.
		transform.position = transform.position + vec * Time.deltaTime;
		transform.Translate (speed * Time.deltaTime, 0f, 0f);
		// Measured velocity over the last frame; the first frame measures from where Start found
		// the bullet.
		speedVec = (transform.position - oldPosition)/Time.deltaTime;
		oldPosition = transform.position;
	}

	public void SetBullet(Vector2 speedVec){
		vec.x = speedVec.x;
		vec.y = speedVec.y;
		vec.z = 0.0f;
	}

	void OnCollisionEnter2D(Collision2D coll){
		// Only hits on the Road layer spawn sparks and remove the bullet; other collisions leave
		// it to lifeTime.
		if (LayerMask.LayerToName (coll.gameObject.layer) == "Road") {
			Instantiate(hitRoadEffect,transform.position,Quaternion.Euler(0.0f, 0.0f, 0.0f));
			Destroy(gameObject);
		}
	}
}
