/*
 * Drives an animated hand that carries the car's gun in and out of view in the garage. PlayTakeIn
 * and PlayTakeOut start the clips and sounds. TakeInOK, TakeInOver, TakeOutOK and TakeOutOver
 * reparent the gun, change parts and bring back the Play button. isFixing decides whether Update
 * pins target to fix, and runing stays true from PlayTakeIn until TakeOutOver.
 */
using UnityEngine;

public class Hand : MonoBehaviour
{

    public Animator animator;
    public Transform fix;
    public bool isFixing=true;
    public Transform moveTarget;
    public Transform target;
    public Vector3 offset;
    public Vector3 positionOffset;
    public Vector3 fixPosition;

    public Transform tpx;
    public Transform tpy;

    public bool runing;
	public void PlayTakeIn()
	{
        UITweenCtrl.SingTon().Hide("Play");
        // Releases target from fix until TakeInOK sets isFixing again.
        isFixing = false;
		animator.Play ("TakeIn");
        runing = true;
		Main.Sington ().Play2DSound ("handmove", 0.8f, 1f, 0.5f, 0);
		Main.Sington ().Play2DSound ("change", 1f, 1f, 1.1f, 0);
	}
	public void PlayTakeOut()
	{
        isFixing = true;
		animator.Play ("TakeOut");
		Main.Sington ().Play2DSound ("handmove", 0.8f, 1f, 0.5f, 0);
		Main.Sington ().Play2DSound ("change", 1f, 1f, 1f, 0);
	}
	// Update is called once per frame
	void Update ()
	{
	    if (moveTarget)
	    {
		    // Example: moveTarget at (5,2,0), offset (1,0,0) and fixPosition (2,1,0) give
		    // positionOffset (2,1,0), so tpx gets local x 2 and tpy gets local y -0.3.
		    this.positionOffset = moveTarget.position - this.offset-fixPosition;	        
	    }
		tpx.SetLPX (positionOffset.x);
		tpy.SetLPY (positionOffset.y-1.3f);
        if (target&&isFixing)
        {
	          target.position = fix.position + offset;
        }
	}	


	void TakeInOK()
	{
	    // Parents the gun under the hull, so it follows the hull while parts change.
	    Garage.single.car.GetComponent<Car>().gun.transform.parent = Garage.single.car.transform.GetComponentInChildren<CarHull>().transform;
        isFixing = true;
		
	}
	void TakeInOver()
	{
		Garage.single.ChangeParts ();
	}
	
    void TakeOutOK()
	{
        isFixing = false;
		// Moves the gun back under the car root before the car is checked.
		Garage.single.car.GetComponent<Car> ().gun.transform.parent = Garage.single.car.transform;
		Garage.single.DetectCarIsK ();
	}
	void TakeOutOver()
	{
		UITweenCtrl.SingTon().Show("Play");
        runing = false;
	}
}
