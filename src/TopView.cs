using UnityEngine;

/// <summary>
/// Foreground decoration made by BgCtrl; it removes itself once the camera is far past it.
/// </summary>
public class TopView : MonoBehaviour {

	public float removeDistance = 400f;

	void Start()
	{
		// BgCtrl places it relative to itself, and BgCtrl keeps up with the camera; the decoration
		// stays where it was put.
		transform.parent = null;
	}

	void Update()
	{
		if (InGame.single == null)
		{
			return;
		}
		if (InGame.single.gameCamera.transform.position.x - transform.position.x > removeDistance)
		{
			Destroy(gameObject);
		}
	}
}
