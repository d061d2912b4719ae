/*
 * Assigns the layer named targetlayerName to this object through ExtensityMethod, in Awake or,
 * when initInAwake is false, in Start.
 */
using UnityEngine;
using ExtensityMethodLibrary;

public class SetGameObjectLayer : MonoBehaviour {
	public string targetlayerName = "Ground";
	public bool initInAwake = true;


	public void Awake(){
		if (initInAwake) {
			SetToTargetLayer ();
		}
	}

	public void Start(){
		if (!initInAwake) {
			SetToTargetLayer ();
		}
	}

	[ContextMenu("SetToTargetLayer")]
	public void SetToTargetLayer(){
		//将该物体挂载到地图网格检测层上
		ExtensityMethod.SetGameObjectLayer (this.gameObject, LayerMask.NameToLayer (targetlayerName), true);
	}
}
