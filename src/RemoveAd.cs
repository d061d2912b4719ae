/*
 * Button that opens the Shop prefab. Once the SDK's interstitial flag is false, FixedUpdate
 * shrinks the button to nothing, and nothing here scales it back up.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class RemoveAd : MonoBehaviour {
    public bool isinGarage;
	// Use this for initialization
	void Start () {
	
	}

    void FixedUpdate()
    {
        if (!ZallalinSDK.Instance().isAdmobInterstitialOpen)
        {
            transform.localScale = Vector3.zero;
        }
    } 

    void OnClick()
    {
        GameObject obj = (GameObject)Instantiate(Resources.Load("Shop"));
        // In the garage the shop keeps its spawned position; elsewhere it is placed inside the
        // in-game UI.
        if (!isinGarage)
        {
            obj.transform.parent = InGame.single.ui.transform;
            obj.transform.localPosition = new Vector3(0, 0, -4.16f);
        }
    }
}
