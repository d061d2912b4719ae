using UnityEngine;

/// <summary>
/// Pooled car explosion. ClearExplorer bursts the pieces up and forward; with toTarget they are
/// then pulled into the target and hidden on arrival. The effect goes back to "Pool" after lifeTime.
/// </summary>
public class CarExplorer : MonoBehaviour {

	public Rigidbody2D[] pieces;
	public float lifeTime = 3f;
	[Header("开始吸向目标的时间:")]
	public float drawDelay = 0.3f;
	public float drawSpeed = 20f;

	private Vector3 target;
	private bool toTarget;
	private float drawTime;

	public void ClearExplorer(Vector3 target, float power, bool toTarget)
	{
		this.target = target;
		this.toTarget = toTarget;
		drawTime = drawDelay;
		// Same burst as CarExpoEffect: an angle of 0 to 90 degrees and an impulse of 0.5 to power.
		for (int i = 0; i < pieces.Length; i++) {
			pieces[i].gameObject.SetActive(true);
			pieces[i].transform.localPosition = Vector3.zero;
			pieces[i].velocity = Vector2.zero;
			pieces[i].angularVelocity = 0;
			float degree = Random.Range(0, Mathf.PI / 2);
			float force = Random.Range(0.5f, power);
			pieces[i].AddTorque(Random.Range(0.05f, 0.1f), ForceMode2D.Impulse);
			pieces[i].AddForce(new Vector2(force * Mathf.Cos(degree), force * Mathf.Sin(degree)), ForceMode2D.Impulse);
		}
		CancelInvoke("Clear");
		Invoke("Clear", lifeTime);
	}

	void Update()
	{
		if (!toTarget) {
			return;
		}
		if (drawTime > 0) {
			drawTime -= Time.deltaTime;
			return;
		}
		for (int i = 0; i < pieces.Length; i++) {
			if (!pieces[i].gameObject.activeSelf) {
				continue;
			}
			Vector2 toMouth = target - pieces[i].transform.position;
			if (toMouth.magnitude < drawSpeed * Time.deltaTime + 0.1f) {
				pieces[i].gameObject.SetActive(false);
			} else {
				pieces[i].velocity = toMouth.normalized * drawSpeed;
			}
		}
	}

	void Clear()
	{
		PathologicalGames.PoolManager.Pools["Pool"].Despawn(transform);
	}
}
