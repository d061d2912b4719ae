/*
 * A tenth of a second after start, three blood points are dropped straight down onto whatever lies
 * below three matching source points.
 */
using UnityEngine;

public class Blood : MonoBehaviour {

	public LayerMask layer;

	public Transform[] makeBloodPoints;
	public Transform[] bloodPoints;
	// Use this for initialization
	void Start ()
	{
		Invoke ("FixPosition", 0.1f);
	}
	//调整位置适应地形的
	void FixPosition()
	{
		// Each ray goes down at most 100 units and only hits colliders on the layers in layer;
		// only the first three entries of each array are used.
		RaycastHit2D hit0 = Physics2D.Raycast (makeBloodPoints [0].position, -Vector2.up, 100, layer.value);
		RaycastHit2D hit1 = Physics2D.Raycast (makeBloodPoints [1].position, -Vector2.up, 100, layer.value);
		RaycastHit2D hit2 = Physics2D.Raycast (makeBloodPoints [2].position, -Vector2.up, 100, layer.value);
		bloodPoints [0].position = hit0.point;
		bloodPoints [1].position = hit1.point;
		bloodPoints [2].position = hit2.point;
	}    
}
