using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One road scene. Road pieces start at their own position and end at their "end" child, where the
/// next piece is laid; pooled pieces are reskinned with roadSkin each time they are spawned.
/// </summary>
[Serializable]
public class SceneData
{
	public string roadName = string.Empty;
	public Sprite image;
	public Sprite paiimage;
	public Texture bgTexture;
	public bool moveBg;
	public Ferr2DT_TerrainMaterial roadSkin;
	public GameObject groundEffect;
	public Sprite[] topView;

	public Transform[] roads;
	public Transform flatRoad;

	public Sprite[] bg1;
	public Sprite[] bg2;
	public Sprite[] bg3;
	public float bgLength = 40f;

	public void CreatNormalRoad(BgCtrl bg)
	{
		Transform piece = PathologicalGames.PoolManager.Pools["RoadPool"].Spawn(roads[UnityEngine.Random.Range(0, roads.Length)], RoadEnd(bg), Quaternion.Euler(0, 0, 0));
		AddRoad(bg, piece);
	}

	/// <summary>
	/// The flat piece is stretched in x so its end child lands length units after its start.
	/// </summary>
	public GameObject CreatFlatRoad(BgCtrl bg, float length)
	{
		Transform piece = PathologicalGames.PoolManager.Pools["RoadPool"].Spawn(flatRoad, RoadEnd(bg), Quaternion.Euler(0, 0, 0));
		piece.localScale = new Vector3(length / piece.FindChild("end").localPosition.x, 1, 1);
		AddRoad(bg, piece);
		return piece.gameObject;
	}

	public void CreatBgs(BgCtrl bg)
	{
		AddBg(bg.bg1s, bg1);
		AddBg(bg.bg2s, bg2);
		AddBg(bg.bg3s, bg3);
	}

	Vector3 RoadEnd(BgCtrl bg)
	{
		return bg.road[bg.road.Count - 1].transform.FindChild("end").position;
	}

	void AddRoad(BgCtrl bg, Transform piece)
	{
		piece.GetComponent<Ferr2DT_PathTerrain>().SetMaterial(roadSkin);
		bg.road.Add(piece.gameObject);
	}

	/// <summary>
	/// Copies the last background of the layer bgLength further on and gives it one of this
	/// scene's sprites for that layer.
	/// </summary>
	void AddBg(List<SpriteRenderer> list, Sprite[] sprites)
	{
		Transform last = list[list.Count - 1].transform;
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(last.gameObject, last.position + new Vector3(bgLength, 0, 0), last.rotation);
		obj.name = last.gameObject.name;
		obj.transform.parent = last.parent;
		SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
		if (sprites != null && sprites.Length > 0)
		{
			sr.sprite = sprites[UnityEngine.Random.Range(0, sprites.Length)];
		}
		list.Add(sr);
	}
}
