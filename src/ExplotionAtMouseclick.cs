using UnityEngine;

public class ExplotionAtMouseclick : MonoBehaviour 
{
	public float force;
	public float radius;

	Rigidbody[] rigidbodies;
	
	void Start () 
	{
		// Cached once here, so bodies created after Start never feel the explosion.
		rigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
	}
	
	void Update () 
	{
	    if(Input.GetMouseButtonDown(0))
		{
			var mouse = Input.mousePosition;

			// ScreenToWorldPoint reads z as the distance in front of the camera, so the point lands
			// on this object's plane.
			mouse.z = transform.position.z - Camera.main.transform.position.z;

			var explosionPosition = Camera.main.ScreenToWorldPoint(mouse);

			foreach (var body in rigidbodies)
			{
				// Bodies farther than radius from the click point get no force.
				body.AddExplosionForce(force, explosionPosition, radius);
			}
		}
	
	}
}
