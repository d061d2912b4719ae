using UnityEngine;

/// <summary>
/// The one game-wide object. Sington() makes it on first use from the "Main" prefab in Resources,
/// whose DataList holds the car, body shell, gun, scene and mission records; it is kept across
/// scene loads, reads the saved wallet, selections and sound settings, then imports gde_data.
/// </summary>
public class Main : MonoBehaviour
{
	static Main single;

	public string nowCar;
	public string nowHull;
	public string nowGun;
	public string nowScene;

	/// <summary>
	/// The wallet; the prefab's value is the starting amount before anything is saved.
	/// </summary>
	public int coins;

	/// <summary>
	/// Pet chosen for the next run, -1 for none. Not saved: InGame uses it up.
	/// </summary>
	public int pet = -1;

	public bool isSoundOn = true;
	public bool isMuiscOn = true;

	DataList data;

	public static Main Sington()
	{
		if (single == null)
		{
			GameObject obj = (GameObject)Instantiate(Resources.Load("Main"));
			obj.name = "Main";
			DontDestroyOnLoad(obj);
			single = obj.GetComponent<Main>();
			single.Load();
			ImportExcelDate.ImportDate();
		}
		return single;
	}

	public DataList GetData()
	{
		if (data == null)
		{
			data = GetComponentInChildren<DataList>();
		}
		return data;
	}

	/// <summary>
	/// A saved name that no record carries any more falls back to the first record.
	/// </summary>
	void Load()
	{
		DataList d = GetData();
		coins = PlayerPrefs.GetInt("coins", coins);
		nowCar = PlayerPrefs.GetString("nowCar", string.Empty);
		if (d.GetCarDateByName(nowCar) == null)
		{
			nowCar = d.carDateList[0].resouceName;
		}
		nowHull = PlayerPrefs.GetString("nowHull", string.Empty);
		if (d.GetHullDateByName(nowHull) == null)
		{
			nowHull = d.hullDateList[0].resouceName;
		}
		nowGun = PlayerPrefs.GetString("nowGun", string.Empty);
		if (d.GetGunDateByName(nowGun) == null)
		{
			nowGun = d.gunDateList[0].resouceName;
		}
		nowScene = d.sceneDateList[0].roadName;
		isSoundOn = PlayerPrefs.GetInt("sound", 1) == 1;
		isMuiscOn = PlayerPrefs.GetInt("music", 1) == 1;
	}

	public void ChangeCoin(int delta)
	{
		coins += delta;
		PlayerPrefs.SetInt("coins", coins);
	}

	public void Save()
	{
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.SetString("nowCar", nowCar);
		PlayerPrefs.SetString("nowHull", nowHull);
		PlayerPrefs.SetString("nowGun", nowGun);
	}

	public void SaveSetting()
	{
		PlayerPrefs.SetInt("sound", isSoundOn ? 1 : 0);
		PlayerPrefs.SetInt("music", isMuiscOn ? 1 : 0);
	}

	/// <summary>
	/// Returns null while sound is off.
	/// </summary>
	public AudioObject Play2DSound(string name, float volume = 1, float pitch = 1, float delay = 0, float startTime = 0)
	{
		if (!isSoundOn)
		{
			return null;
		}
		AudioObject sound = AudioController.Play(name, volume, delay, startTime);
		if (sound != null)
		{
			sound.pitch = pitch;
		}
		return sound;
	}

	/// <summary>
	/// The motor sound: callers keep and stop the result (InGame.Gameover stops it unchecked), so
	/// while sound is off it still starts, at volume 0.
	/// </summary>
	public AudioObject PlaySound(string name, Vector3 position, Transform parent, float volume = 1, float pitch = 1, float delay = 0, float startTime = 0)
	{
		AudioObject sound = AudioController.Play(name, position, parent, isSoundOn ? volume : 0, delay, startTime);
		if (sound != null)
		{
			sound.pitch = pitch;
		}
		return sound;
	}

	public void PlayMusic(string name)
	{
		if (isMuiscOn)
		{
			AudioController.PlayMusic(name);
		}
	}
}
