/*
 * Runs the garage screen: it builds the current car from a chassis, a body shell and a gun prefab,
 * lists parts to pick or buy, sells four upgrade levels, and runs a first-visit tutorial and a
 * daily bonus popup. Picks are written to Main.Sington()'s nowCar, nowHull and nowGun. Each frame
 * ChangePartsDetect compares those names with the ones last built and, on a difference, sets a
 * pending flag and sends the Hand to take the old part. ChangeParts then clears the flag, rebuilds
 * the part at hand.fix and plays the take-out. Purchases pass Dialog.AddInfo this object and a
 * method name, such as BuyNos, BuyItem or ShowCoins.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

public class Garage : MonoBehaviour
{
    public GameObject daliyBouns;
    public ChoosePartsCtrl choosePartsCtrl;
    public ChooseItemCtrl carHullsCtrl;
    public CarParts nowPartChoose;
    public static Garage single;
    public tk2dUIItem rightButton;
    public tk2dUIItem leftButton;
    public GameObject item;
    public GameObject car;
    public GameObject gun;
    public GameObject hull;
    public Hand hand;
    /// <summary>
    /// Upgrade rows, matched by updateName against "Nos", "Tire", "Moto" and "Rotate" in
    /// FreashCarData; rows with any other name are never updated.
    /// </summary>
    public updateItem[] updateList;
    /// <summary>
    /// Upgrade panel, hidden by scaling it to zero and shown by scaling it to one in OnChosePart.
    /// </summary>
    public Transform updateparts;
    /// <summary>
    /// Tutorial step: -1 means no tutorial, 0 means one is about to start, and 1 to 3 mean that
    /// step's panel is showing and waits for its trigger.
    /// </summary>
    public int jiaochengindex = -1;
    /// <summary>
    /// Tutorial panels; ShowJiaocheng uses indices 0 to 2, so at least three entries are needed.
    /// </summary>
    public GameObject[] jiaochengs;
    public enum CarParts
    {
        BodyShells,
        Chassis,
        Guns,
        UpGrades
    }

    public void OpenTopTen()
    {
        GameObject dlg = (GameObject)GameObject.Instantiate(Resources.Load("Top10"));
    }

    public void ShowBar()
    {
        UITweenCtrl.SingTon().Show("BarTween");
        HOTween.To(GameObject.Find("MainButtonImage").GetComponent<SpriteRenderer>(), 0.5f, new TweenParms().Prop("color", new Color(1,1,1,0)));
        Invoke("HideBar", 10f);
    }

    public void HideBar()
    {
        HOTween.To(GameObject.Find("MainButtonImage").GetComponent<SpriteRenderer>(), 0.5f, new TweenParms().Prop("color", new Color(1, 1, 1, 1)));
        UITweenCtrl.SingTon().Hide("BarTween");
        FindObjectOfType<SoundSetting>().SetToHide();
    }

    public void PlayGame()
    {
        Main.Sington().Save();
        Loading.LoadScene("Game");
    }

    public void ShowWalkThroungh()
    {
        GameObject.Instantiate(Resources.Load("WalkThrough"));
        GameObject.Find("Helptrmindpoint").GetComponent<RemindPoint>().CloseType1();
    }

    public void ShowCoins()
    {
        GameObject.Instantiate(Resources.Load("Shop"));
    }

    void ShowPet()
    {
        if (jiaochengindex == 0)
        {
            return;
        }
        UITweenCtrl.SingTon().Show("Pet");
    }

    void Awake()
    {
        
        // The PlayerPrefs key is the scene name plus "jiaocheng" and defaults to 1, so the
        // tutorial starts only on the first visit; writing 0 stops it on every later visit.
        single = this;
        if (PlayerPrefs.GetInt(Application.loadedLevelName + "jiaocheng", 1) == 1)
        {
            jiaochengindex = 0;
            PlayerPrefs.SetInt(Application.loadedLevelName + "jiaocheng", 0);
        }

        if (jiaochengindex == 0)
        {
            Invoke("ShowJiaocheng", 1f);
        }
        // The daily bonus check is skipped whenever the tutorial runs. It fires when today's day
        // of year differs from the stored "NowDay" (default 0); this class never writes "NowDay".
        if (jiaochengindex == -1)
        {
            int nowDay=PlayerPrefs.GetInt("NowDay",0);
            if (DateTime.Now.DayOfYear != nowDay)
            {
                Invoke("ShowDaliyBouns", 2f);
            }
        }
        Resources.UnloadUnusedAssets();
    }

    void ShowDaliyBouns()
    {
        GameObject.Instantiate(daliyBouns);
    }

    void ShowJiaocheng()
    {
        if (jiaochengindex == 0)
        {
            jiaochengs[0].SetActive(true);
            jiaochengindex = 1;
            return;
        }

        if (jiaochengindex == 1)
        {
            jiaochengindex = 2;
            jiaochengs[0].SetActive(false);
            jiaochengs[1].SetActive(true);
            return;
        }

        if (jiaochengindex == 2)
        {
            jiaochengindex = 3;
            jiaochengs[1].SetActive(false);
            jiaochengs[2].SetActive(true);
            return;
        }

        if (jiaochengindex == 3)
        {
            jiaochengindex = -1;
            jiaochengs[2].SetActive(false);
            return;
        }
    }

    public void Jiaocheng3()
    {
        if (jiaochengindex == 3)
        {
            Invoke("ShowJiaocheng", 0.1f);
        }
    }

    void FreashCarData()
    {
        CarDate nowCarDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
        for (int i = 0; i < updateList.Length; i++)
        {
            if (updateList[i].updateName == "Nos")
            {
                updateList[i].SetLevel(nowCarDate.GetNosLevel());
                if (nowCarDate.GetNosLevel() < 4)
                {
                    updateList[i].SetMoney(nowCarDate.nosUp[nowCarDate.GetNosLevel() + 1].money);
                }
            }
            if (updateList[i].updateName == "Tire")
            {
                updateList[i].SetLevel(nowCarDate.GetWheelLevel());
                if (nowCarDate.GetWheelLevel() < 4)
                {
                    updateList[i].SetMoney(nowCarDate.wheelUp[nowCarDate.GetWheelLevel() + 1].money);
                }
            }
            if (updateList[i].updateName == "Moto")
            {
                updateList[i].SetLevel(nowCarDate.GetMotoLevel());
                if (nowCarDate.GetMotoLevel() < 4)
                {
                    updateList[i].SetMoney(nowCarDate.motoUp[nowCarDate.GetMotoLevel() + 1].money);
                }
            }
            if (updateList[i].updateName == "Rotate")
            {
                updateList[i].SetLevel(nowCarDate.GetRotateLevel());
                if (nowCarDate.GetRotateLevel() < 4)
                {
                    updateList[i].SetMoney(nowCarDate.rotateUp[nowCarDate.GetRotateLevel() + 1].money);
                }
            }
        }
    }

    void OnClickUpNos()
    {
        CarDate nowCarDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
        if (nowCarDate.GetNosLevel() == 4)
        {
            return;
        }
        if (nowCarDate.nosUp[nowCarDate.GetNosLevel() + 1].money <= Main.Sington().coins)
        {
            Dialog.AddInfo(gameObject, "Do you want to spend " + nowCarDate.nosUp[nowCarDate.GetNosLevel() + 1].money + "\ncoins upgrading the NOS?", "BuyNos");
        }
        else
        {
            Dialog.AddInfo(gameObject, "Not enough coins.\nDo you want to buy some?", "ShowCoins");
        }
    }

    void BuyNos()
    {
        CarDate nowCarDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
        Main.Sington().ChangeCoin(-nowCarDate.nosUp[nowCarDate.GetNosLevel() + 1].money);
        nowCarDate.SetNosLevel(nowCarDate.GetNosLevel()+1);
        FreashCarData();

        Main.Sington().Play2DSound("buy", 1, 1, 0, 0);
    }

    void OnClickUpTire()
    {
        CarDate nowCarDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
        if (nowCarDate.GetWheelLevel() == 4)
        {
            return;
        }
        if (nowCarDate.wheelUp[nowCarDate.GetWheelLevel() + 1].money <= Main.Sington().coins)
        {
            Dialog.AddInfo(gameObject, "Do you want to spend " + nowCarDate.wheelUp[nowCarDate.GetWheelLevel() + 1].money + "\ncoins upgrading the tyre?", "BuyTire");
        }
        else
        {
            Dialog.AddInfo(gameObject, "Not enough coins.\nDo you want to buy some?", "ShowCoins");
        }
    }

    void BuyTire()
    {
        CarDate nowCarDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
        Main.Sington().ChangeCoin(-nowCarDate.wheelUp[nowCarDate.GetWheelLevel() + 1].money);
        nowCarDate.SetWheelLevel(nowCarDate.GetWheelLevel() + 1);
        FreashCarData();

        Main.Sington().Play2DSound("buy", 1, 1, 0, 0);
    }

    void OnClickUpMoto()
    {
        CarDate nowCarDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
        if (nowCarDate.GetMotoLevel() == 4)
        {
            return;
        }
        if (nowCarDate.motoUp[nowCarDate.GetMotoLevel() + 1].money <= Main.Sington().coins)
        {
            Dialog.AddInfo(gameObject, "Do you want to spend " + nowCarDate.motoUp[nowCarDate.GetMotoLevel() + 1].money + "\ncoins upgrading the engine?", "BuyMoto");
        }
        else
        {
            Dialog.AddInfo(gameObject, "Not enough coins.\nDo you want to buy some?", "ShowCoins");
        }
    }

    void BuyMoto()
    {
        CarDate nowCarDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
        Main.Sington().ChangeCoin(-nowCarDate.motoUp[nowCarDate.GetMotoLevel() + 1].money);
        nowCarDate.SetMotoLevel(nowCarDate.GetMotoLevel() + 1);
        FreashCarData();

        Main.Sington().Play2DSound("buy", 1, 1, 0, 0);
    }

    void OnClickUpRotate()
    {
        CarDate nowCarDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
        if (nowCarDate.GetRotateLevel() == 4)
        {
            return;
        }
        if (nowCarDate.rotateUp[nowCarDate.GetRotateLevel() + 1].money <= Main.Sington().coins)
        {
            Dialog.AddInfo(gameObject, "Do you want to spend " + nowCarDate.rotateUp[nowCarDate.GetRotateLevel() + 1].money + "\ncoins upgrading the 4WD?", "BuyRotate");
        }
        else
        {
            Dialog.AddInfo(gameObject, "Not enough coins.\nDo you want to buy some?", "ShowCoins");
        }
    }

    void BuyRotate()
    {
        CarDate nowCarDate = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar);
        Main.Sington().ChangeCoin(-nowCarDate.rotateUp[nowCarDate.GetRotateLevel() + 1].money);
        nowCarDate.SetRotateLevel(nowCarDate.GetRotateLevel() + 1);
        FreashCarData();

        Main.Sington().Play2DSound("buy", 1, 1, 0, 0);
    }

    /// <summary>
    /// Names of the parts currently built. ChangePartsDetect compares them with Main's current
    /// picks to spot a change.
    /// </summary>
    string oldNowCarBodyName = string.Empty;
    string oldNowCarHullName = string.Empty;
    string oldNowGunName = string.Empty;

    void CreatCar()
    {
        Destroy(car);
        oldNowCarBodyName = Main.Sington().nowCar;
        oldNowCarHullName = Main.Sington().nowHull;
        oldNowGunName = Main.Sington().nowGun;
        UnityEngine.Object carObject = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar).GetResouce();
        car = (GameObject)GameObject.Instantiate(carObject, new Vector3(1.4f, 0, -3), Quaternion.Euler(Vector3.zero));
        UnityEngine.Object hullObject = Main.Sington().GetData().GetHullDateByName(Main.Sington().nowHull).GetResouce();
        hull = (GameObject)GameObject.Instantiate(hullObject, new Vector3(1.4f, 0, -3), Quaternion.Euler(Vector3.zero));
        hull.transform.parent = car.transform;
        hull.transform.localPosition = car.transform.FindChild("HullPoint").transform.localPosition;
        hull.transform.localEulerAngles = Vector3.zero;
        hull.transform.localScale = Vector3.one;
        UnityEngine.Object gunObject = Main.Sington().GetData().GetGunDateByName(Main.Sington().nowGun).GetResouce();
        gun = (GameObject)GameObject.Instantiate(gunObject, new Vector3(1.4f, 0, -3), Quaternion.Euler(Vector3.zero));
        gun.transform.parent = car.transform;
        gun.transform.localPosition = car.transform.FindChild("gunPoint").transform.localPosition;
        gun.transform.localEulerAngles = Vector3.zero;
        gun.transform.localScale = Vector3.one;
    }

    void Start()
    {
        Main.Sington().PlayMusic("GarageBgm");
        FreashCarData();
        CreatCar();
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length - 1
        // can be picked.
        SceneData sceneDate = Main.Sington().GetData().sceneDateList[UnityEngine.Random.Range(0, Main.Sington().GetData().sceneDateList.Length)];
        Main.Sington().nowScene = sceneDate.roadName;
        GameObject.Find("mainscene").GetComponent<SpriteRenderer>().sprite = sceneDate.image;
        GameObject.Find("ScenePai").GetComponent<SpriteRenderer>().sprite = sceneDate.paiimage;
        if (PlayerPrefs.GetInt("PlayerTimes", 0) > 10)
        {
          
        }
    }

    void Update()
    {
        ChangePartsDetect();
    }

    /// <summary>
    /// Pending swap flags. Each is set in ChangePartsDetect and cleared in ChangeParts; while any
    /// is set, no new swap starts.
    /// </summary>
    bool isChangeCarBody = false;
    bool isChangeCarHull = false;
    bool isChangeGun = false;

    void ChangePartsDetect()
    {
        if (isChangeGun == true || isChangeCarHull == true || isChangeCarBody == true || hand.runing)
        {
            return;
        }
        if (oldNowCarHullName != Main.Sington().nowHull)
        {
            hand.target = hull.transform;
            // The hand aims at the car's HullPoint, offset by the negated local position of the
            // hull's "carTop" child.
            hand.moveTarget = this.car.transform.Find("HullPoint").transform;
            hand.offset = -hull.transform.FindChild("carTop").transform.localPosition;
            hand.PlayTakeIn();
            isChangeCarHull = true;
        }

        if (oldNowGunName != Main.Sington().nowGun)
        {
            hand.target = gun.transform;
            hand.moveTarget = this.car.transform.Find("gunPoint").transform;
            hand.offset = Vector3.zero;
            hand.PlayTakeIn();
            isChangeGun = true;
        }

        if (oldNowCarBodyName != Main.Sington().nowCar)
        {
            hand.target = car.transform;
            // A single "CarPosition" object is created on first use and moved on later swaps. It
            // marks where the chassis stands so the hand has a fixed point to return to.
            if (!GameObject.Find("CarPosition"))
            {
                GameObject newObject = new GameObject();
                newObject.transform.position = car.transform.position;
                newObject.name = "CarPosition";
                hand.moveTarget = newObject.transform;
            }
            else
            {
                GameObject.Find("CarPosition").transform.position = car.transform.position;
                hand.moveTarget = GameObject.Find("CarPosition").transform;
            }
            // Every chassis move uses the same offset of half a unit down.
            hand.offset = new Vector3(0, -0.5f, 0);
            hand.PlayTakeIn();
            isChangeCarBody = true;
        }
    }

    public void BackUpMenu()
    {
        UITweenCtrl.SingTon().Show("Parts");
        UITweenCtrl.SingTon().Hide("Items");
        UITweenCtrl.SingTon().Hide("Back");
        choosePartsCtrl.canUse = true;
        carHullsCtrl.canUse = false;
        if (jiaochengindex == 2)
        {
            Invoke("ShowJiaocheng", 0.5f);
        }
    }

    public void DetectCarIsK()
    {
        if (car.rigidbody2D.isKinematic)
        {
            car.rigidbody2D.isKinematic = false;
        }
    }

    public void ChangeParts()
    {
        if (isChangeCarHull)
        {
            Vector3 oldGunPosition = gun.transform.localPosition;
            isChangeCarHull = false;
            oldNowCarHullName = Main.Sington().nowHull;
            Destroy(hull);
            UnityEngine.Object hullObject = Main.Sington().GetData().GetHullDateByName(Main.Sington().nowHull).GetResouce();
            hull = (GameObject)GameObject.Instantiate(hullObject, hand.fix.position, Quaternion.Euler(Vector3.zero));
            hull.transform.parent = car.transform;
            hull.transform.localScale = Vector3.one;
            hull.transform.localEulerAngles = Vector3.zero;
            hand.target = hull.transform;
            hand.moveTarget = car.transform.Find("HullPoint").transform;
            hand.offset = -hull.transform.FindChild("carTop").transform.localPosition;
            oldNowGunName = Main.Sington().nowGun;
            UnityEngine.Object gunObject = Main.Sington().GetData().GetGunDateByName(Main.Sington().nowGun).GetResouce();
            gun = (GameObject)GameObject.Instantiate(gunObject, hand.fix.position, Quaternion.Euler(Vector3.zero));
            gun.transform.parent = hull.transform;
            gun.transform.localEulerAngles = Vector3.zero;
            car.GetComponent<Car>().gun=gun.GetComponent<Gun>();
            gun.transform.localPosition = oldGunPosition;
            hand.PlayTakeOut();
        }

        if (isChangeGun)
        {
            isChangeGun = false;
            oldNowGunName = Main.Sington().nowGun;
            Destroy(gun);
            UnityEngine.Object gunObject = Main.Sington().GetData().GetGunDateByName(Main.Sington().nowGun).GetResouce();
            gun = (GameObject)GameObject.Instantiate(gunObject, hand.fix.position, Quaternion.Euler(Vector3.zero));
            gun.transform.parent = car.transform;
            gun.transform.localEulerAngles = Vector3.zero;
            hand.target = gun.transform;
            hand.moveTarget = car.transform.FindChild("gunPoint").transform;
            hand.offset = Vector3.zero;
            car.GetComponent<Car>().gun=gun.GetComponent<Gun>();
            hand.PlayTakeOut();
        }

        if (isChangeCarBody)
        {
            isChangeCarBody = false;
            oldNowCarBodyName = Main.Sington().nowCar;
            Destroy(car);
            UnityEngine.Object carObject = Main.Sington().GetData().GetCarDateByName(Main.Sington().nowCar).GetResouce();
            car = (GameObject)GameObject.Instantiate(carObject, hand.fix.position, Quaternion.Euler(Vector3.zero));
            // If the chosen hull cannot be used on the new chassis, it falls back to the first
            // hull in the list. The recorded hull name is updated as well, so ChangePartsDetect
            // does not start a second swap for that change.
            bool isNowHullInNewCarLayout= Main.Sington().GetData().GetHullDateByName(Main.Sington().nowHull).isCanUse(Main.Sington().nowCar);
            if (!isNowHullInNewCarLayout)
            {
                Main.Sington().nowHull = Main.Sington().GetData().hullDateList[0].resouceName;
                oldNowCarHullName = Main.Sington().nowHull;
            }
            UnityEngine.Object hullObject = Main.Sington().GetData().GetHullDateByName(Main.Sington().nowHull).GetResouce();
            hull = (GameObject)GameObject.Instantiate(hullObject, hand.fix.position, Quaternion.Euler(Vector3.zero));
            hull.transform.parent = car.transform;
            hull.transform.localPosition = car.transform.FindChild("HullPoint").transform.localPosition;
            hull.transform.localEulerAngles = Vector3.zero;
            hull.transform.localScale = Vector3.one;
            UnityEngine.Object gunObject = Main.Sington().GetData().GetGunDateByName(Main.Sington().nowGun).GetResouce();
            gun = (GameObject)GameObject.Instantiate(gunObject, hand.fix.position, Quaternion.Euler(Vector3.zero));
            gun.transform.parent = car.transform;
            gun.transform.localPosition = car.transform.FindChild("gunPoint").transform.localPosition;
            gun.transform.localEulerAngles = Vector3.zero;
            gun.transform.localScale = Vector3.one;
            // The new chassis stays kinematic while the hand carries it. DetectCarIsK turns
            // physics back on.
            car.rigidbody2D.isKinematic = true;
            hand.target = car.transform;
            // Raises the CarPosition target by one unit before the hand carries the car back.
            hand.moveTarget.Translate(0, 1, 0);
            hand.offset = new Vector3(0, -0.5f, 0);
            hand.PlayTakeOut();
        }
    }

    public void OnChosePart()
    {
        if (jiaochengindex == 1)
        {
            Invoke("ShowJiaocheng", 0.5f);
        }

        // Page 0 lists chassis, 1 body shells, 2 guns and 3 upgrades. The upgrade panel is hidden
        // first and shown again only for page 3.
        updateparts.localScale = Vector3.zero;
        if (choosePartsCtrl.page == 1)
        {
            this.CreatCarHull();
        }
        if (choosePartsCtrl.page == 0)
        {
            this.CreatCarBody();
        }
        if (choosePartsCtrl.page == 2)
        {
            this.CreatGun();
        }
        if (choosePartsCtrl.page == 3)
        {
            // On the upgrades page the item list is emptied and given a max page of 0.
            carHullsCtrl.ClearItems();
            carHullsCtrl.SetNowPage(0);
            carHullsCtrl.maxPage = 0;
            updateparts.transform.localScale=Vector3.one;
        }
        UITweenCtrl.SingTon().Show("Back");
        UITweenCtrl.SingTon().Hide("Parts");
        UITweenCtrl.SingTon().Show("Items");
        // Input moves from the part menu to the item list until BackUpMenu reverses it.
        choosePartsCtrl.canUse = false;
        carHullsCtrl.canUse = true;
        carHullsCtrl.SetNowPage(0);
    }

    public void CreatCarHull()
    {
        carHullsCtrl.ClearItems();
        for (int i = 0; i < Main.Sington().GetData().hullDateList.Length; i++)
        {
            if (Main.Sington().GetData().hullDateList[i].isCanUse(Main.Sington().nowCar) == false)
                continue;
            // Rows are spawned at (0, 1000, 0) before they are added to ItemList.
            GameObject chooseObj = (GameObject)GameObject.Instantiate(item, new Vector3(0f, 1000f, 0f), Quaternion.Euler(0, 0, 0));
            ChooseItem chooseItem = chooseObj.GetComponent<ChooseItem>();
            HullItemDate hullDate = Main.Sington().GetData().hullDateList[i];
            chooseItem.resouceName = hullDate.resouceName;
            chooseItem.chooseImage = hullDate.choseImage;
            chooseItem.noChooseImage = hullDate.noChoseImage;
            chooseItem.moneyTxt.text = hullDate.money.ToString();
            chooseItem.moneyTxt.Commit();
            chooseItem.infotext.text = hullDate.info;
            chooseItem.infotext.Commit();
            chooseItem.SetNoChoose();
            if (hullDate.GetIsUnLock())
            {
                chooseItem.SetNoLock();
            }
            else
            {
                chooseItem.SetLock();
            }
            if (chooseItem.resouceName == Main.Sington().nowHull)
            {
                chooseItem.SetChoose();
            }
            carHullsCtrl.ItemList.Add(chooseItem.gameObject);
        }
        carHullsCtrl.CreatByItemList();
    }
    /// <summary>
    /// Item waiting for a purchase confirmation. ClickButton sets it and BuyItem reads it.
    /// </summary>
    ChooseItem chooseItem;
    public void ClickButton(ChooseItem titem)
    {
        if (choosePartsCtrl.page == 1)
        {
            if (Main.Sington().GetData().GetHullDateByName(titem.resouceName).GetIsUnLock())
            {
                SetAllNoChoose();
                titem.SetChoose();
                Main.Sington().nowHull = titem.resouceName;
            }
            else if (Main.Sington().GetData().GetHullDateByName(titem.resouceName).money <= Main.Sington().coins)
            {
                chooseItem = titem;
                Dialog.AddInfo(gameObject, "Do you want to spend " + Main.Sington().GetData().GetHullDateByName(titem.resouceName).money + "\ncoins buying this body shell?", "BuyItem");
            }
            else
            {
                Dialog.AddInfo(gameObject, "Not enough coins.\nDo you want to buy some?", "ShowCoins");
            }
        }
        if (choosePartsCtrl.page == 0)
        {
            if (Main.Sington().GetData().GetCarDateByName(titem.resouceName).GetIsUnLock())
            {
                SetAllNoChoose();
                titem.SetChoose();
                Main.Sington().nowCar = titem.resouceName;
                // A chassis change also refreshes the upgrade rows, because upgrade levels are
                // stored per chassis.
                FreashCarData();
            }
            else if (Main.Sington().GetData().GetCarDateByName(titem.resouceName).money <= Main.Sington().coins)
            {
                chooseItem = titem;
                Dialog.AddInfo(gameObject, "Do you want to spend " + Main.Sington().GetData().GetCarDateByName(titem.resouceName).money + "\ncoins buying this chassis?", "BuyItem");
            }
            else
            {
                Dialog.AddInfo(gameObject, "Not enough coins.\nDo you want to buy some?", "ShowCoins");
            }
        }
        if (choosePartsCtrl.page == 2)
        {
            if (Main.Sington().GetData().GetGunDateByName(titem.resouceName).GetIsUnLock())
            {
                SetAllNoChoose();
                titem.SetChoose();
                Main.Sington().nowGun = titem.resouceName;
            }
            else if (Main.Sington().GetData().GetGunDateByName(titem.resouceName).money <= Main.Sington().coins)
            {
                chooseItem = titem;
                Dialog.AddInfo(gameObject, "Do you want to spend " + Main.Sington().GetData().GetGunDateByName(titem.resouceName).money + "\ncoins buying this gun?", "BuyItem");
            }
            else
            {
                Dialog.AddInfo(gameObject, "Not enough coins.\nDo you want to buy some?", "ShowCoins");
            }
        }
    }

    void BuyItem()
    {
        if (choosePartsCtrl.page == 1)
        {
            Main.Sington().ChangeCoin(-Main.Sington().GetData().GetHullDateByName(chooseItem.resouceName).money);
            Main.Sington().GetData().GetHullDateByName(chooseItem.resouceName).SetIsUnLock();
            SetAllNoChoose();
            chooseItem.SetNoLock();
            chooseItem.SetChoose();

            Main.Sington().Play2DSound("buy", 1, 1, 0, 0);
            Main.Sington().nowHull = chooseItem.resouceName;
        }
        if (choosePartsCtrl.page == 0)
        {
            Main.Sington().ChangeCoin(-Main.Sington().GetData().GetCarDateByName(chooseItem.resouceName).money);
            Main.Sington().GetData().GetCarDateByName(chooseItem.resouceName).SetIsUnLock();
            SetAllNoChoose();
            chooseItem.SetNoLock();
            chooseItem.SetChoose();
            Main.Sington().Play2DSound("buy", 1, 1, 0, 0);
            Main.Sington().nowCar = chooseItem.resouceName;
            FreashCarData();
        }
        if (choosePartsCtrl.page == 2)
        {
            Main.Sington().ChangeCoin(-Main.Sington().GetData().GetGunDateByName(chooseItem.resouceName).money);
            Main.Sington().GetData().GetGunDateByName(chooseItem.resouceName).SetIsUnLock();
            SetAllNoChoose();
            chooseItem.SetNoLock();
            chooseItem.SetChoose();
            Main.Sington().Play2DSound("buy", 1, 1, 0, 0);
            Main.Sington().nowGun = chooseItem.resouceName;
        }
    }

    void SetAllNoChoose()
    {
        for (int i = 0; i < carHullsCtrl.ItemList.Count; i++)
        {
            ChooseItem chooseItem = carHullsCtrl.ItemList[i].GetComponent<ChooseItem>();
            chooseItem.SetNoChoose();
        }
    }

    public void CreatCarBody()
    {
        carHullsCtrl.ClearItems();
        for (int i = 0; i < Main.Sington().GetData().carDateList.Length; i++)
        {
            GameObject chooseObj = (GameObject)GameObject.Instantiate(item, new Vector3(0f, 1000f, 0f), Quaternion.Euler(0, 0, 0));
            ChooseItem chooseItem = chooseObj.GetComponent<ChooseItem>();
            CarDate carDate = Main.Sington().GetData().carDateList[i];
            chooseItem.image.transform.localScale = Vector3.one * 0.75f;
            chooseItem.resouceName = carDate.resouceName;
            chooseItem.chooseImage = carDate.choseImage;
            chooseItem.noChooseImage = carDate.noChoseImage;
            chooseItem.moneyTxt.text = carDate.money.ToString();
            chooseItem.moneyTxt.Commit();
            chooseItem.SetNoChoose();
            for (int j = 0; j < carDate.scenes.Length; j++)
            {
                if (carDate.scenes[j].sceneName == Main.Sington().nowScene)
                {
                    chooseItem.SetCarInfo(carDate.scenes[j].level);
                    chooseItem.infotext.text = Main.Sington().nowScene.ToUpper();
                    chooseItem.infotext.Commit();
                }
            }
            if (carDate.GetIsUnLock())
            {
                chooseItem.SetNoLock();
            }
            else
            {
                chooseItem.SetLock();
            }
            if (chooseItem.resouceName == Main.Sington().nowCar)
            {
                chooseItem.SetChoose();
            }
            carHullsCtrl.ItemList.Add(chooseItem.gameObject);
        }
        carHullsCtrl.CreatByItemList();
    }

    public void CreatGun()
    {
        carHullsCtrl.ClearItems();
        for (int i = 0; i < Main.Sington().GetData().gunDateList.Length; i++)
        {
            GameObject chooseObj = (GameObject)GameObject.Instantiate(item, new Vector3(0f, 1000f, 0f), Quaternion.Euler(0, 0, 0));
            ChooseItem chooseItem = chooseObj.GetComponent<ChooseItem>();
            GunDate gundate = Main.Sington().GetData().gunDateList[i];
            chooseItem.resouceName = gundate.resouceName;
            chooseItem.chooseImage = gundate.choseImage;
            chooseItem.noChooseImage = gundate.noChoseImage;
            chooseItem.moneyTxt.text = gundate.money.ToString();
            chooseItem.moneyTxt.Commit();
            chooseItem.SetNoChoose();
            chooseItem.infotext.text = gundate.info;
            chooseItem.infotext.Commit();
            if (gundate.GetIsUnLock())
            {
                chooseItem.SetNoLock();
            }
            else
            {
                chooseItem.SetLock();
            }
            if (chooseItem.resouceName == Main.Sington().nowGun)
            {
                chooseItem.SetChoose();
            }
            carHullsCtrl.ItemList.Add(chooseItem.gameObject);
        }
        carHullsCtrl.CreatByItemList();
    }

    void ShowMission()
    {
        GameObject.Instantiate(Resources.Load("Achievements"), new Vector3(0, 0, -4.88f), Quaternion.Euler(0, 0, 0));
    }

    #region 公开方法
    public void SetRightButtonVisible(bool isVisible)
    {
        if (isVisible)
        {
            rightButton.gameObject.SetActive(true);
        }
        else
        {
            rightButton.gameObject.SetActive(false);
        }
    }

    public void SetLeftButtonVisible(bool isVisible)
    {
        if (isVisible)
        {
            leftButton.gameObject.SetActive(true);
        }
        else
        {
            leftButton.gameObject.SetActive(false);
        }
    }
    #endregion
}
