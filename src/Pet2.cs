using UnityEngine;

/// <summary>
/// Robot pet ("pet2"): it follows the car at offset, and after Attack it flies into the flying
/// item until that item is hit, which releases the item's pickup.
/// </summary>
public class Pet2 : MonoBehaviour {

	public Vector3 offset = new Vector3(-1.5f, 3f, 0);
	public float followSpeed = 5f;
	public float attackSpeed = 40f;

	private FlyItem target;

	public void Attack(FlyItem item)
	{
		target = item;
	}

	void LateUpdate()
	{
		if (InGame.single == null || InGame.single.car == null) {
			return;
		}
		if (target != null && !target.ishit) {
			transform.position = Vector3.MoveTowards(transform.position, target.transform.position, attackSpeed * Time.deltaTime);
		} else {
			target = null;
			transform.position = Vector3.Lerp(transform.position, InGame.single.car.transform.position + offset, followSpeed * Time.deltaTime);
		}
	}
}
