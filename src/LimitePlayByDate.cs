/*
 * Quits the application at start when the UTC year and the UTC month both meet the fixed
 * thresholds below.
 */
using UnityEngine;

public class LimitePlayByDate : MonoBehaviour 
{

	void Start ()
    {
        if (System.DateTime.UtcNow.Year >= 2015)
        {
            if (System.DateTime.UtcNow.Month >= 5)
            {
                Debug.Log("out");
                Application.Quit();
            }
        }
	}
	void Update () {
	
	}
}
