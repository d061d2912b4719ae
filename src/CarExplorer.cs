using UnityEngine;

/// <summary>
/// Pooled car explosion. ClearExplorer bursts the pieces up and forward through the CarExpoEffect
/// beside it; with toTarget they are then pulled into the target and hidden on arrival. The effect
/// goes back to "Pool" after lifeTime.
/// </summary>
public class CarExplorer : MonoBehaviour {

	public Rigidbody2D[] pieces;
	public float lifeTime = 3f;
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
		// A pooled effect's pieces are shown again and stilled before the burst.
		for (int i = 0; i < pieces.Length; i++) {
			pieces[i].gameObject.SetActive(true);
			pieces[i].velocity = Vector2.zero;
			pieces[i].angularVelocity = 0;
		}
		GetComponent<CarExpoEffect>().Init(power);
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
