// The Game scene: the run. InGame with BgCtrl (road, backgrounds, park stage, station sign), the camera
// rig, the worm, GameUI's HUD and panels (Danger, Pause, gameover, DarkBg, ChangeCar with CarChangeUI),
// the tutorial panels, the pools "Pool" and "RoadPool", and the buttons wired to the scripts' messages.
using System.Linq;
using PathologicalGames;
using UnityEngine;

public static partial class World
{
	/// <summary>Where the scene's road starts (a hill at 300 to 340), where the car is made and the worm waits (x = 205 is 0 m).</summary>
	public const float RoadStart = 60, CarStartX = 255, WormStartX = 150;

	static partial void RegisterGame()
	{
		Engine.RegisterScene("Game", () =>
		{
			Obj("CarCreatPosition", null, CarStartX, 1);

			var rig = Add<GameCamera>("GameCamera", null, WormStartX, 1);
			rig.cameraTransfrom = Obj("cameraTransfrom", rig.transform, 3, 2).transform;
			rig.theCamera = Add<Camera>("tk2dCamera", rig.cameraTransfrom, 0, 0, c => { c.tag = "MainCamera"; c.orthographicSize = 7; });
			rig.nest = Obj("nest", rig.transform, 1, 1).transform;
			rig.farst = Obj("farst", rig.transform, 3, 2).transform;
			rig.superFarst = Obj("superFarst", rig.transform, 0, 3).transform;
			foreach (var t in new[] { rig.cameraTransfrom, rig.nest, rig.farst, rig.superFarst }) t.localPosition += new Vector3(0, 0, -10);

			var worm = Add<Worm>("worm", null, WormStartX, 0, w =>
			{
				w.layer = LayerMask.GetMask("Road");
				// Gains 3 a second (0.03 more each second, 1 more while the car has no throttle) and loses 6 while it boosts.
				(w.startSpeed, w.addSpeed, w.carHitAddSpeed, w.carBoostSubSpeed) = (3, 0.03f, 1, 6);
				w.offset = new Vector3(3, 10, 0);
				w.followPoint = Obj("followPoint", w.transform, 5.5f).transform;
				w.xi = Obj("xi", w.transform, 5, 2).transform;
				w.xi.localScale = Vector3.zero;
				w.qi = Obj("qi", w.transform, 5, 2).transform;
				w.eatEffect = Add<ParticleSystem>("eatEffect", w.transform, 5, 2);
				w.blood = wormBlood;
				w.animator = Add<SkeletonAnimation>("wormSkeleton", w.transform);
				w.animator.gameObject.AddComponent<SpineEvent>();
				// The worm's skeleton data: its animations' lengths in seconds.
				foreach (var (name, length) in new[] { ("run", 0.8f), ("run2", 0.6f), ("runangry", 1.5f), ("eat", 1.2f) })
					Spine.AnimationState.Durations[name] = length;
			});
			var wormBox = worm.gameObject.AddComponent<BoxCollider2D>();
			wormBox.size = new Vector2(10, 12);
			wormBox.offset = new Vector2(0, 6);
			rig.wormTarget = worm.transform;

			var bg = Add<BgCtrl>("BgCtrl");
			bg.gameObject.AddComponent<Follow>().target = Obj("BgCtrlPoint", rig.transform, 100).transform;
			var inGame = Add<InGame>("InGame");
			bg.cameraTarget = rig;
			bg.rayLayer = LayerMask.GetMask("Road");
			bg.maxY = 5;
			bg.minY = 5;
			bg.bg = Add<BgMover>("bg", null, 0, 0, m => m.gameObject.AddComponent<MeshRenderer>());
			var layers = Obj("Backgrounds").transform;
			bg.bg1s = new[] { "bg1", "bg2", "bg3" }.Select(n => Add<SpriteRenderer>(n, layers, CarStartX, 0, s => s.sprite = Blank(n))).ToList();
			bg.bg2s = bg.bg1s.GetRange(1, 1);
			bg.bg3s = bg.bg1s.GetRange(2, 1);
			bg.bg1s = bg.bg1s.GetRange(0, 1);
			bg.road = Enumerable.Range(0, 10).Select(i => RoadPiece("road", 40, i == 6 ? 10 : 0, null, RoadStart + 40 * i).gameObject).ToList();
			bg.zombies = zombies;
			bg.items = pickups;
			var park = Add<ParkStage>("parkStage", null, -500, 0);
			park.gameObject.AddComponent<SpriteRenderer>();
			// The park's wall, on the Ground layer so it stops the car: just ahead of the spawn point the park becomes.
			park.gameObject.layer = Layer("Ground");
			var parkBox = park.gameObject.AddComponent<BoxCollider2D>();
			parkBox.size = new Vector2(2, 8);
			parkBox.offset = new Vector2(3, 3);
			parkBox.enabled = false;
			bg.parkStage = park.transform;
			bg.nextstation = Add<NestStation>("nextstation", null, -500, 30);
			bg.nextstation.distanceText = Add<tk2dTextMesh>("distanceText", bg.nextstation.transform);
			Add<SpriteRenderer>("ScenePai", null, CarStartX, 5);

			Add<SpawnPool>("Pool").prefabs = new[] { carExplode, rotateEffect }.Select(p => p.transform).ToList();
			Add<SpawnPool>("RoadPool");

			var ui = Add<GameUI>("GameUI");
			var hud = Obj("HUD", ui.transform).transform;
			ui.ui = hud;
			ui.coinstxt = Add<EasyFontTextMesh>("CoinText", hud, -5, 3.5f, t => t.Text = "0");
			ui.distancetxt = Add<EasyFontTextMesh>("DistanceText", hud, 0, 3.5f, t => t.Text = "0m");
			ui.carStuntText = Add<EasyFontTextMesh>("StuntText", hud, 0, 2);
			ui.boostBarbg = Add<tk2dSprite>("BoostBarBg", hud, -6, 3);
			ui.boostBar = Add<tk2dSprite>("BoostBar", hud, -6, 3);
			ui.BoostEffect = Add<ParticleSystem>("BoostEffect", hud, -6, 3);
			ui.carkillCtrl = Add<CarKillInfoCtrl>("KillInfo", hud, 0, 1.2f);
			ui.carkillCtrl.infos = new System.Collections.Generic.List<tk2dSprite>();
			ui.carkillCtrl.image = Engine.BuildAsset(() => Add<tk2dSprite>("killInfo").gameObject);
			ui.danger = RunPanel("Danger", hud, true).gameObject;
			ui.danger.AddComponent<SpriteRenderer>();
			RunButton("LeftButton", hud, ui.gameObject, null, -6, -3.5f, "OnLeftDown", "OnLeftUp");
			RunButton("RightButton", hud, ui.gameObject, null, -4, -3.5f, "OnRightDown", "OnRightUp");
			RunButton("ShotButton", hud, inGame.gameObject, "Shot", 6, -3.5f, label: "Fire");
			RunButton("PauseButton", hud, inGame.gameObject, "ShowPause", 6, 3.5f, label: "Pause");
			RunButton("SkipButton", null, inGame.gameObject, "Skip", 6, -2, label: "Skip");

			var dark = RunPanel("DarkBg", ui.transform, false);
			ui.darkbg = dark.gameObject.AddComponent<tk2dSprite>();
			var pause = RunPanel("Pause", ui.transform, false);
			RunButton("ResumeButton", pause, inGame.gameObject, "HidePause", 0, 0.5f, label: "Resume");
			RunButton("GarageButton", pause, inGame.gameObject, "OnGarage", 0, -0.5f, label: "Garage");
			var over = RunPanel("gameover", ui.transform, false);
			ui.gameOvertxt = Add<EasyFontTextMesh>("GameOverText", over, 0.5f, 0.3f);
			Obj("Score", over);
			Obj("ShowNewMissionComplete", over).AddComponent<tk2dTextMesh>().text = "Mission complete!";
			ui.submitButton = RunButton("SubmitButton", over, inGame.gameObject, "OnSubmit", 0, -1, label: "Submit").gameObject;
			RunButton("OverGarageButton", over, inGame.gameObject, "OnGarage", 0, -2, label: "Garage");
			ui.sharectrl = Add<ShareCtrl>("Share", over, 3, -2);
			RunButton("ShareFacebook", ui.sharectrl.transform, ui.sharectrl.gameObject, "ShowTF", label: "Share");
			RunButton("ShareTwitter", ui.sharectrl.transform, ui.sharectrl.gameObject, "ShowTw", 0, -0.8f, label: "Tweet");
			RunButton("OverMissionButton", over, inGame.gameObject, "ShowMission", 2, -2, label: "Missions");
			var rate = RunPanel("Rate", ui.transform, false);
			ui.rate = rate.gameObject.AddComponent<ZallalinItemShowCtrl>();
			rate.gameObject.AddComponent<Rate>();
			RunButton("RateButton", rate, rate.gameObject, "OnRate", 0, 0.5f, label: "Rate");
			RunButton("LaterButton", rate, rate.gameObject, "OnLate", 0, -0.5f, label: "Later");
			RunButton("NeverButton", rate, rate.gameObject, "OnNo", 0, -1.5f, label: "Never");
			var removeAd = RunButton("RemoveAd", pause, null, "OnClick", 0, -1.5f, label: "Remove Ads");
			removeAd.sendMessageTarget = removeAd.gameObject;
			removeAd.gameObject.AddComponent<RemoveAd>();

			var change = RunPanel("ChangeCar", ui.transform, false);
			ui.carChangeUi = change.gameObject.AddComponent<CarChangeUI>();
			ui.carChangeUi.sideL = RunSide("Cars", change, -3);
			ui.carChangeUi.sideR = RunSide("Hulls", change, 3);
			ui.carChangeUi.item = Engine.BuildAsset(() =>
			{
				var box = Add<CarBox>("partItem");
				box.image = Add<SpriteRenderer>("image", box.transform);
				box.gameObject.AddComponent<PartLabel>();
				var item = box.gameObject.AddComponent<tk2dUIItem>();
				item.sendMessageTarget = box.gameObject;
				item.SendMessageOnClickMethodName = "OnChoose";
				return box.gameObject;
			});
			RunButton("ExitParkButton", change, inGame.gameObject, "CarExitPark", 0, -3, label: "Go");

			foreach (var (name, text) in new[] { ("jiaocheng0", "Hold left or right to tilt the car. Tap to go on."), ("jiaocheng1", "Flip in the air to fill the boost bar. Tap to go on.") })
			{
				var panel = Obj(name, ui.transform);
				panel.AddComponent<SpriteRenderer>().enabled = false;
				panel.AddComponent<BoxCollider>().enabled = false;
				panel.AddComponent<tk2dTextMesh>().text = text;
			}

			inGame.sceneCtrl = bg;
			inGame.gameCamera = rig;
			inGame.worm = worm.gameObject;
			inGame.ui = ui;
		});
	}

	/// <summary>A panel a UITween of that name shows and hides.</summary>
	static Transform RunPanel(string name, Transform parent, bool shown) =>
		Add<UITween>(name, parent, 0, 0, t => { t.showPosition = Vector3.zero; t.hidePosition = new Vector3(0, 20, 0); t.startShown = shown; }).transform;

	/// <summary>A tk2d button sending its click (and, for held buttons, its finger down and up) to the target.</summary>
	static tk2dUIItem RunButton(string name, Transform parent, GameObject target, string click, float x = 0, float y = 0, string down = null, string up = null, string label = null)
	{
		var item = Add<tk2dUIItem>(name ?? "button", parent, x, y, i =>
		{
			i.sendMessageTarget = target;
			i.SendMessageOnClickMethodName = click ?? "";
			i.SendMessageOnDownMethodName = down ?? "";
			i.SendMessageOnReleaseMethodName = up ?? "";
		});
		if (label != null) item.gameObject.AddComponent<tk2dTextMesh>().text = label;
		return item;
	}

	/// <summary>One column of the swap screen: its page of items and its up and down buttons (Cars, Hulls).</summary>
	static ChooseSide RunSide(string name, Transform parent, float x)
	{
		var side = Add<ChooseSide>(name + "Side", parent, x);
		side.page = Obj(name + "Page", side.transform).transform;
		side.ItemList = new System.Collections.Generic.List<GameObject>();
		side.upButton = RunButton(name + "Up", side.transform, side.gameObject, "OnUp", 0, 2.5f).transform;
		side.downButton = RunButton(name + "Down", side.transform, side.gameObject, "OnDown", 0, -2.5f).transform;
		return side;
	}
}

/// <summary>Names a swap screen item after its part ("car2Box", "hull3Box"), so `tap` can pick it as a finger would.</summary>
public class PartLabel : MonoBehaviour
{
	void Update()
	{
		gameObject.name = GetComponent<CarBox>().resouceName + "Box";
	}
}

/// <summary>What the worm's skeleton data holds for its "eat" animation: the bite event half a second in.</summary>
public class SpineEvent : MonoBehaviour
{
	public string animationName = "eat", eventName = "bite";
	public float at = 0.5f;
	bool raised;

	void Update()
	{
		var state = GetComponent<SkeletonAnimation>().state;
		var entry = state.GetCurrent(0);
		if (entry == null || entry.Animation.Name != animationName) raised = false;
		else if (!raised && entry.Time >= at)
		{
			raised = true;
			state.RaiseEvent(eventName);
		}
	}
}
