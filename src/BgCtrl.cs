/*
 * Extends and trims an endless scrolling level around the camera target each frame: road pieces,
 * three background layers, pooled zombies, foreground sprites and occasional airborne items.
 * LateUpdate runs the steps in a fixed order, so a scene change flagged by ChangeSceneDetect is
 * built by RoadFreash in the same frame. Scene switching is driven by hasPassScene and
 * changeScene: once the distance since oldDistance reaches changeDistance, the next road extension
 * builds a flat road, the parking stage and the new scene's road, and ExitPark restarts the cycle.
 * Road and background pieces come from SceneData methods that receive this controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgCtrl : MonoBehaviour {

	public Transform parkStage;
	public NestStation nextstation;
	public GameCamera cameraTarget;
	public BgMover bg;
	/// <summary>
	/// Layers hit by the downward ray in BgFreash that finds the road under the camera.
	/// </summary>
	public LayerMask rayLayer;
	/// <summary>
	/// bg1s, bg2s and bg3s are trimmed together at index 0, so they must stay the same length; the
	/// last bg3s entry decides when more backgrounds are added.
	/// </summary>
	public List<SpriteRenderer> bg1s;
	public List<SpriteRenderer> bg2s; 
	public List<SpriteRenderer> bg3s;
	/// <summary>
	/// Ordered left to right: the last piece's x drives extension and the first piece's x drives
	/// removal.
	/// </summary>
	public List<GameObject> road;
	public SceneData sceneDate;
	/// <summary>
	/// Scene chosen by ChangeSceneDetect; it becomes sceneDate partway through ChangeScene.
	/// </summary>
	public SceneData sceneData2;

	[Header("僵尸每次添加的距离(多少距离加一只):")]
	public float zombieAddDistance = 10f;
	[Header("前景每次添加的距离(多少距离加一个):")]
	public float topViewAddDistance = 10f;

	[Header("道具刷新的时间间隔(飞起来的时候添加):")]
	public float itemAddTimeDistance = 5f;
	[Header("道具刷新的概率(飞起来的时候添加):")]
	public float itemAddChance = 0.1f;

	[Header("场景切换的距离:")]
	public float changeDistance = 1500f;
	public float nosItemChance = 0.5f;
	[Header("是否切换场景:")]
	public bool changeScene = false;
	public int changeCount = 0;
	public float maxY;
	public float minY;

	public GameObject[] zombies;
	public GameObject[] items;
	
	private bool isCanCreatItem = true;

	/// <summary>
	/// Zero means unset, so a camera standing exactly at x 0 re-seeds it.
	/// </summary>
	private float oldTopWiewX = 0f;
	private GameObject nowroad;
	private Vector3 targetPosition;
	private bool creatZombie = false;

	/// <summary>
	/// Kept in spawn order with rising x; the last entry sets where the next zombie goes.
	/// </summary>
	public List<GameObject> sceneZombieList = new List<GameObject> (); 

	//是否经过了一个场景
	private bool hasPassScene = true;
	private float oldDistance;
	void Start(){
		sceneDate = Main.Sington ().GetData ().GetSceneDateByName (Main.Sington ().nowScene);
		bg.ChangeBg (sceneDate.bgTexture);
		if (sceneDate.moveBg) {
			bg.SetMove();
		}else{
			bg.SetNotMove();
		}


		for (int i = 0; i < road.Count; i++){
			road[i].GetComponent<Ferr2DT_PathTerrain>().SetMaterial(sceneDate.roadSkin);
		}

		InGame.single.AddGroundEffect ();
	}

	
	/// <summary>
	/// Returns the tagged zombie nearest ahead of the camera, or null. With the camera at x 0 and
	/// zombies at -5, 8, 3: the first pick is -5, then 8 replaces it because -5 is behind, then 3
	/// replaces 8 because it is closer. If every zombie is behind, the pick stays behind and the
	/// final check returns null.
	/// </summary>
	public GameObject GetNestzombieWithCar(){
		GameObject[] zombies = GameObject.FindGameObjectsWithTag ("Zombie");

		if (zombies.Length == 0) {
			return null;
		}

		GameObject targetZombie = zombies [0];
		for (int i = 0; i < zombies.Length; i++){
			float targetOffset = targetZombie.transform.position.x - cameraTarget.transform.position.x;
			float zombieOffset = zombies[i].transform.position.x - cameraTarget.transform.position.x;
			if (zombieOffset > 0 && (targetOffset <= 0 || zombieOffset < targetOffset)) {
				targetZombie = zombies[i];
			}
		}
	
		if (targetZombie.transform.position.x < cameraTarget.transform.position.x) {
			return null;
		}
		return targetZombie;
	}

	void LateUpdate(){
		ChangeSceneDetect ();
		BgFreash ();
		RoadFreash ();
		ZombieFreash ();
		TopViewFreash ();
		ItemFreash ();
	}

	/// <summary>
	/// The cooldown starts before the chance roll, so a failed roll still waits
	/// itemAddTimeDistance; with itemAddChance 0.1 about one window in ten spawns an item.
	/// </summary>
	void ItemFreash(){
		if (cameraTarget.IsFarState () && isCanCreatItem) {
			isCanCreatItem = false;
			Invoke ("ItemCanCreat",itemAddTimeDistance);
			if (Random.Range(0f,1f) > itemAddChance){
				return;
			}
			Vector3 itemPostion  = cameraTarget.transform.position;
			// Items appear 10 units behind the camera.
			itemPostion.x = itemPostion.x - 10;
			itemPostion.y += Random.Range(-4,-5);
			if (Random.Range(0f,1f) < nosItemChance) {
				Instantiate(items[0],itemPostion,Quaternion.Euler(0.0f, 0.0f, 0.0f));
			}else{
				Instantiate(items[1],itemPostion,Quaternion.Euler(0.0f, 0.0f, 0.0f));

			}
		}
	}

	void ItemCanCreat(){
		isCanCreatItem = true;
	}


	public void SartFreashZombie(){
		creatZombie = true;
	}

	/// <summary>
	/// Despawned zombies stay in the list; ZombieFreash drops inactive ones from the front.
	/// </summary>
	public void StopFreashZombie(){
		creatZombie = false;
		for (int i = 0;i< sceneZombieList.Count;i++){
			if (sceneZombieList[i].activeSelf) {
				PathologicalGames.PoolManager.Pools["Pool"].Despawn(sceneZombieList[i].transform);
			}
		}
	}

	void ZombieFreash(){
		if (creatZombie) {
			if (sceneZombieList.Count > 0) {
				// Spawns while the last zombie is less than 30 ahead of the camera: with the
				// camera at 50 and the last zombie at 75, the next goes 1 to zombieAddDistance
				// past 75. At most one spawn happens per frame.
				if (sceneZombieList [sceneZombieList.Count - 1].transform.position.x < cameraTarget.transform.position.x + 30) {
					GameObject obj = PathologicalGames.PoolManager.Pools ["Pool"].Spawn (zombies [Random.Range (0, zombies.Length)], new Vector3 (sceneZombieList [sceneZombieList.Count - 1].transform.position.x + Random.Range (1, zombieAddDistance), 100, 0), Quaternion.Euler (0.0f, 0.0f, 0.0f)).gameObject;

					sceneZombieList.Add (obj);
				} 
			} else {
				GameObject obj = PathologicalGames.PoolManager.Pools ["Pool"].Spawn (zombies [Random.Range (0, zombies.Length)], new Vector3 (cameraTarget.transform.position.x + Random.Range (0, zombieAddDistance), 100, 0), Quaternion.Euler (0.0f, 0.0f, 0.0f)).gameObject;
				sceneZombieList.Add(obj);
			}
		}




		// Only the front entry is checked, so at most one inactive zombie leaves the list per
		// frame.
		if (sceneZombieList.Count > 0 && !sceneZombieList [0].activeSelf) {
			sceneZombieList.RemoveAt (0);
		}
	}

	void ChangeSceneDetect(){
		if (!hasPassScene) {
			return;
		}
		// After 500 distance the next station is placed at x = oldDistance + 805; with oldDistance
		// 0 and changeDistance 1500 that happens at 500 and the switch at 1500.
		if (!nextstation.startDetect && nextstation.iscanset && InGame.single.distance -oldDistance >= 500f) {
			nextstation.SetDistance(1000);
			nextstation.transform.position = new Vector3(oldDistance + 600f + 205,30,0);
		}
		if (InGame.single.distance - oldDistance  >= changeDistance) {
			sceneData2 = Main.Sington().GetData().ReturnSceneDateExceptName(Main.Sington().nowScene);
			Main.Sington().nowScene = sceneData2.roadName;
			GameObject.Find("ScenePai").GetComponent<SpriteRenderer>().sprite = sceneData2.paiimage;
			changeScene = true;
			// Clearing this stops detection until ExitPark sets it again.
			hasPassScene = false;
		}
	}
	
	void ChangeScene(){
		// The flat stretch and the background fill use the old scene's data; the second flat road
		// uses the new scene's.
		sceneDate.CreatFlatRoad (this, 100f);
		int batches = 0;
		// Fills backgrounds until the last bg3s x is within 70 of the road end, capped at 16
		// CreatBgs calls.
		while(bg3s[bg3s.Count-1].transform.position.x + 30 < road [road.Count - 1].transform.position.x + 100){
			sceneDate.CreatBgs(this);
			batches++;
			if(batches>15 ){
				break;
			}
		}
		sceneDate = sceneData2;
		parkStage.gameObject.GetComponent<BoxCollider2D>().enabled = true;
		// The parking stage sits 100 past the last road piece, at that piece's height.
		parkStage.transform.position = new Vector3 (road [road.Count - 1].transform.position.x + 100f, road [road.Count - 1].transform.position.y, 0);
		sceneDate.CreatFlatRoad (this, 100f);
	}

	public void ExitPark(){

		bg.ChangeBg (sceneDate.bgTexture);
		if (sceneDate.moveBg) {
			bg.SetMove();
		}else{
			bg.SetNotMove();
		}
		hasPassScene = true;
		// The next scene switch is measured from this distance.
		oldDistance = InGame.single.distance;
		nextstation.iscanset = true;
	}

	void ChangeBg(){

	}

	void RoadFreash(){
		// One extension per frame once the road end is less than 100 ahead; a pending scene change
		// replaces the normal piece.
		if (road [road.Count - 1].transform.position.x - cameraTarget.transform.position.x < 100f) {
			if(changeScene){
				changeScene = false;
				ChangeScene();
			}else{
				sceneDate.CreatNormalRoad(this);
			}
		}
		if (cameraTarget.transform.position.x - road [0].transform.position.x > 300f) {
			// Pieces named "road" are destroyed rather than despawned to RoadPool.
			if (road [0].name == "road") {
				Destroy (road [0]);
			} else {
				PathologicalGames.PoolManager.Pools["RoadPool"].Despawn (road [0].transform);
			}
			road.RemoveAt (0);
		}
	}

	void TopViewFreash(){
		if (!hasPassScene) {
			return;
		}
		if (oldTopWiewX == 0f) {
			oldTopWiewX = cameraTarget.transform.position.x;
		}
		// Every topViewAddDistance of camera travel there is a 30-in-100 chance, below camera y 6,
		// of a sprite at local y between -3.8 and -2.8, flipped half the time.
		if (cameraTarget.transform.position.x - oldTopWiewX >= topViewAddDistance) {
			oldTopWiewX = cameraTarget.transform.position.x;
			if (Random.Range (0, 100) < 30) {
				if (cameraTarget.transform.position.y < 6) {

					GameObject topView = new GameObject ();
					topView.name = "topview";
					topView.AddComponent<SpriteRenderer> ();
					topView.GetComponent<SpriteRenderer> ().sprite = sceneDate.topView [Random.Range (0, sceneDate.topView.Length)];
					topView.AddComponent<TopView> ();
					topView.transform.parent = transform;
					topView.transform.localPosition = new Vector3 (-90.0f, -2.8f - Random.Range (0.0f, 1.0f), 8.0f);
					if (Random.Range (0, 10) < 5) {
						topView.transform.localScale = new Vector3 (-1.0f, 1.0f, 1.0f);
					}
				}
			}
		}
	}

	
	void BgFreash(){

		// With xSpeed 20 the texture scrolls 0.1 of its width per second.
		bg.moveSpeed = cameraTarget.xSpeed * 0.005f;
		bg.Move (cameraTarget.cameraTransfrom.position);
		if (bg3s [bg3s.Count - 1].transform.position.x - cameraTarget.transform.position.x < 40f) {
			sceneDate.CreatBgs(this);
		}
		if (cameraTarget.transform.position.x - bg3s [0].transform.position.x > 400f) {
			Destroy(bg1s [0].gameObject);
			Destroy(bg2s [0].gameObject);
			Destroy(bg3s [0].gameObject);
			
			bg1s.RemoveAt (0);
			bg2s.RemoveAt (0);
			bg3s.RemoveAt (0);
		}
		
		
		Vector3 cameratargetPos = cameraTarget.transform.position;
		cameratargetPos.x += 10;
		// Casts downward from 10 units ahead of the camera for up to 1000 units.
		RaycastHit2D hit = Physics2D.Raycast (cameratargetPos, -Vector2.up, 1000, rayLayer); 
		if (null != hit.collider) {
			// Only a new road piece resets the target, whose y comes from the piece's transform,
			// not the hit point.
			if(nowroad != hit.collider.gameObject || nowroad == null)
			{
				nowroad = hit.collider.gameObject;
				
				targetPosition = new Vector3(transform.position.x ,nowroad.transform.position.y,transform.position.z);
			}
			cameraTarget.yOffset = hit.point.y - cameraTarget.transform.position.y;
			cameraTarget.hitPoint = hit.point;
		}
		// Eases toward the target by 0.8 × deltaTime of the gap per frame, about 1.3% at 60 frames
		// per second.
		transform.position = Vector3.Lerp(transform.position ,targetPosition,0.8f*Time.deltaTime);
		// Keeps the background between camera y − minY and camera y + maxY.
		if (bg.transform.position.y - cameraTarget.cameraTransfrom.position.y > maxY) {
			bg.transform.position = new Vector3 (bg.transform.position.x, cameraTarget.cameraTransfrom.position.y + maxY, bg.transform.position.z);
		}
		if (cameraTarget.cameraTransfrom.position.y - bg.transform.position.y > minY) {
			bg.transform.position = new Vector3 (bg.transform.position.x, cameraTarget.cameraTransfrom.position.y - minY, bg.transform.position.z);
		}
	}
}
