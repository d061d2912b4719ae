/*
 * Shows the effect on the ground below this object, turned to match the slope there, while the car
 * is fast enough. Otherwise it hides the effect by setting its scale to zero. The hit data is kept
 * in static fields, so every instance writes to the same values and the last one to run wins.
 */
using UnityEngine;

public class JianRoot : MonoBehaviour {

    public LayerMask layer;
    public float distance;
    public Transform effect;
    public static RaycastHit2D _hit2;
    public static Vector3 saveposition;
    public static Vector3 newpoint;
    public static Vector3 dir;
    /// <summary>
    /// Seconds to wait before casting again. Reset to 0.3 whenever the effect is hidden.
    /// </summary>
    float delaytime= 0.3f;

    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (effect == null)
        {
            return;
        }
        if(delaytime>0)
        {
            delaytime-=Time.deltaTime;
            return ;
        }
        if(InGame.single!=null)
        {   
            if(InGame.single.car.rigidbody2D.velocity.magnitude<5f)
            {
                delaytime=0.3f;
                effect.localScale=Vector3.zero;
                return;
            }
        }        
        _hit2 = Physics2D.Raycast(transform.position,-Vector2.up,distance,layer);
        Debug.DrawLine(transform.position, transform.position + Vector3.down * distance);
        // A zero hit point counts as a miss. The else branch then hides the effect and restarts
        // the wait.
        if (_hit2.point != Vector2.zero)
        {
            Debug.DrawLine(transform.position, transform.position+Vector3.down * distance,Color.red);
            saveposition = _hit2.point;
            newpoint = transform.position;
            newpoint.x -= 0.3f;
            _hit2 = Physics2D.Raycast(newpoint, -Vector2.up, 100f, layer);
            newpoint = _hit2.point;
            // The second ray starts 0.3 to the left and reaches 100 units, so dir runs from that
            // ground point to the first one. For example, hits (-0.3,0) and (0,0.3) give dir
            // (0.71,0.71).
            dir = (saveposition - newpoint).normalized;
            effect.transform.position = saveposition;
            effect.transform.right = dir;
            effect.localScale = Vector3.one;
        }
        else
        {
            delaytime=0.3f;
            effect.localScale = Vector3.zero;
        }
        
	}
    
}
