/*
 * Fires bursts of bullets: StartShot, called from outside or by pressing A, begins a repeating
 * Shot that every shotinterval spawns one bullet per creatPosition entry, seeded with the gun's
 * measured velocity, and plays a recoil tween, muzzle flash and sound. Once shotTimes shots have
 * fired, the repeat is cancelled and isCanShot stays false for shotTime seconds until CDOver.
 */
using UnityEngine;
using Holoville.HOTween;
public class Gun : MonoBehaviour
{
    #region 公开变量

    [Header("枪声:")]
    public string shotSoundName = "gun1";
    [Header("射击完冷却时间:")]
    public float shotTime = 1;
    [Header("单次射击的次数:")]
    public float shotTimes = 2;
    [Header("单次射击每发子弹之间的时间间隔:")]
    public float shotinterval = 0.1f;


    /// <summary>
    /// 子弹预设
    /// </summary>
    public GameObject bullet;

    /// <summary>
    /// 子弹发射位置数组
    /// </summary>
    public Transform[] creatPosition;

    /// <summary>
    /// 当前相对地面的运动速度
    /// </summary>
    public Vector2 speedVec;

    public Transform gunbody;
    public Transform shotEffext;
    #endregion

    #region 私有属性

    /// <summary>
    /// 记录已经发射子弹次数
    /// </summary>
    int nowShotCount;

    /// <summary>
    /// 是否允许开枪 
    /// </summary>
    bool isCanShot = true;

    /// <summary>
    /// 油门的运动方向和速度 
    /// </summary>
    Vector3 oldPosition;
    #endregion
    void Start() {
        shotEffext.gameObject.SetActive(false);
    }
    void ShotAnimate()
    {
        gunbody.localPosition = Vector3.zero;
        // The 0.05 second tween to -0.1 in x yoyos twice, kicking the body back and returning it.
        HOTween.To(gunbody,0.05f,new TweenParms().Prop("localPosition",new Vector3(-0.1f,0,0)).Delay(0).UpdateType(UpdateType.Update).Loops(2,LoopType.YoyoInverse).Ease(EaseType.EaseOutExpo));
        shotEffext.gameObject.SetActive(true);
        Invoke("EndShowEffect",0.05f);
    }

    void EndShowEffect()
    {
        shotEffext.gameObject.SetActive(false);
    }

    void Update()
    {
        //计算油门的运动方向和速度
        speedVec = (this.transform.position - oldPosition) / Time.deltaTime;
        oldPosition = this.transform.position;

        if (Input.GetKeyDown(KeyCode.A))
        {
            StartShot();
        }
    }

    /// <summary>
    /// 开始重复射击
    /// </summary>
    public void StartShot()
    {
        // Requiring a zero count and no cooldown keeps a second call during a burst from starting
        // another repeat.
        if (nowShotCount == 0 && isCanShot)
        {
            InvokeRepeating("Shot", 0.01f, shotinterval);
        }
    }
    

    /// <summary>
    /// 发射子弹
    /// </summary>
    void Shot()
    {
        // The check runs on the call after the last shot, so with shotTimes 2 the third call ends
        // the burst, one interval after the second bullet.
        if (nowShotCount >= shotTimes)
        {
            //本次射击结束
            CancelInvoke("Shot");

            //重置已经开的枪数
            nowShotCount = 0;

            //开始CD
            isCanShot = false;
            Invoke("CDOver", shotTime);
            return;
        }

        ++nowShotCount;

        //有射击动作 
        ShotAnimate();

        for (int i = 0; i < creatPosition.Length; i++)
        {
            //生成子弹
            GameObject newBullet = (GameObject)Instantiate(bullet, creatPosition[i].position, creatPosition[i].rotation);
            newBullet.GetComponent<Bullet>().SetBullet(speedVec);
        }
        Main.Sington().Play2DSound(shotSoundName);
    }


    /// <summary>
    /// 冷却结束 
    /// </summary>
    void CDOver()
    {
        isCanShot = true;
    }
}
