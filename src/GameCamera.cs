/*
 * Follows either the car or the worm: each LateUpdate the rig moves toward the chosen target while
 * cameraTransfrom's local position shifts between observation points. yOffset below -5 is the far
 * state, where the camera pulls back and is placed so the target sits at a fixed viewport point.
 * useNestCamera switches to the nest point for a while, and isForceCar overrides both with
 * superFarst. After moving, the rig's x and y speeds are stored in xSpeed and ySpeed.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{


    #region 公开成员变量

    /// <summary>
    /// 车辆(镜头跟随目标)
    /// </summary>
    public Transform carTarget;

    /// <summary>
    /// 虫虫(镜头跟随目标)
    /// </summary>
    public Transform wormTarget;

    /// <summary>
    /// 相机镜头的缓存坐标X
    /// </summary>
    float oldx = 0;

    /// <summary>
    /// 相机镜头的缓存坐标Y
    /// </summary>

    float oldy = 0;

    /// <summary>
    /// 相机X方向的移动速度
    /// </summary>
    public float xSpeed;

    /// <summary>
    /// 相机Y方向的移动速度
    /// </summary>
    public float ySpeed;

    /// <summary>
    /// 相机镜头
    /// </summary>
    public Transform cameraTransfrom;

    /// <summary>
    /// 摄像机
    /// </summary>
    public Camera theCamera;

    /// <summary>
    /// 普通观察点
    /// </summary>
    public Transform nest;

    /// <summary>
    /// 远视观察点
    /// </summary>
    public Transform farst;

    /// <summary>
    /// 超级观察点
    /// </summary>
    public Transform superFarst;

    /// <summary>
    /// 加速时调整视野数值
    /// </summary>
    public float value;

    /// <summary>
    /// 视野上下调整数值
    /// </summary>
    public float yOffset;

    /// <summary>
    /// 碰撞设定镜头移动偏移
    /// </summary>
    public Vector3 hitPoint;

    /// <summary>
    /// 是否强制专注与车辆
    /// </summary>
    public bool isForceCar;

    /// <summary>
    /// 镜头跟踪速度
    /// </summary>
    public float followSpeed = 100;

    /// <summary>
    ///是否已经完成虫虫特殊时机的镜头播放 
    /// </summary>
    private bool useNest;

    /// <summary>
    /// 是否注视车辆
    /// </summary>
    public bool isLookCar =true;

    /// <summary>
    /// 是否震动屏幕
    /// </summary>
    private bool isShake;

    /// <summary>
    /// 镜头目标
    /// </summary>
    private Transform target;
    #endregion
    void Start()
    {
        
    }



    /// <summary>
    /// 播放大范围震动特效
    /// </summary>
    public void BigShake() {
        iTween.ShakePosition(theCamera.gameObject, iTween.Hash("x",0.5f,"y",0.5f,"islocal",true,"time",0.5f));
    }




    /// <summary>
    /// 使用网观察点 
    /// </summary>
    /// <param name="useTime">Use time.</param>
    public void useNestCamera(float useTime) {
        useNest = true;
        // Cancelling the pending NestOver first means a repeat call restarts the timer instead of
        // letting an earlier one end the nest view early.
        CancelInvoke("NestOver");
        Invoke("NestOver", useTime);
    }

    /// <summary>
    /// 如果当前是拉远状态就返回真
    /// </summary>
    /// <returns><c>true</c>, if far state was ised, <c>false</c> otherwise.</returns>
    public bool IsFarState()
    {
        if (yOffset < -5)
        {
            return true;
        }
        return false;
    }


    void NestOver() {
        useNest = false;
    }

    //镜头控制
    void LateUpdate()
    {

    if (Vector3.Distance(wormTarget.position, transform.position) < 20)
    {
        if (!isShake)
        {
        }
    }
    else
    {
        if (isShake)
        {
        }
    }

    // While TimeManager.scale is zero, the shake named shake is stopped and the camera's local
    // offset is reset to zero.
    if (TimeManager.scale == 0)
    {
        isShake = false;
        theCamera.transform.localPosition = Vector3.zero;
        iTween.StopByName("shake");
    }
    
    if (isLookCar)
    {
        target = carTarget;
    }
    else
    {
        target = wormTarget;
    }
    // value eases toward a tenth of the last frame's x speed, e.g. 30 units per second gives a
    // goal of 3.
    value = Mathf.Lerp(value, (xSpeed * 0.1f), Time.deltaTime);
    // yOffset is floored at -9, so the far state covers -9 up to just under -5.
    if (yOffset < -9) {
        yOffset = -9;
    }
    if (!isForceCar)
    {
        Vector3 baseVec;
        if (yOffset < -5)
        {
            // Pulls the camera back 5 units per second until its z reaches -10.7.
            if (cameraTransfrom.position.z > -10.7f){
                cameraTransfrom.Translate(0, 0, -5 * Time.deltaTime);
            }
            // The world point at viewport (0.25, 0.75) on the target's depth is subtracted from
            // the camera position, and the local position eases toward that difference.
            baseVec = theCamera.ViewportToWorldPoint(new Vector3(0.25f, 0.75f, target.position.z - cameraTransfrom.position.z));
            baseVec = cameraTransfrom.position - baseVec;
            cameraTransfrom.localPosition = Vector3.Lerp(cameraTransfrom.localPosition, baseVec, 5 * Time.deltaTime);

        }
        else
        {
            if (!useNest)
            {
                baseVec = farst.localPosition;
                // Farther than 3 units from the target, the camera moves toward a point 6 units
                // behind farst in z at 10 units per second; closer, it eases onto farst.
                if (Vector3.Distance(transform.position, target.position) > 3)
                {
                    cameraTransfrom.localPosition = Vector3.MoveTowards(cameraTransfrom.localPosition, new Vector3(farst.localPosition.x, farst.localPosition.y, farst.localPosition.z - 6), 10 * Time.deltaTime);
                }
                else
                {
                    cameraTransfrom.localPosition = Vector3.Lerp(cameraTransfrom.localPosition, farst.localPosition, 3 * Time.deltaTime);
                }
            }
            else
            {
                baseVec = nest.localPosition;
                cameraTransfrom.localPosition = Vector3.MoveTowards(cameraTransfrom.localPosition, nest.localPosition, 1 * Time.deltaTime);
            }
        }
    }
    else
    {
        cameraTransfrom.localPosition = Vector3.MoveTowards(cameraTransfrom.localPosition, superFarst.localPosition, 5 * Time.deltaTime);
    }

    transform.position = Vector3.MoveTowards(transform.position, target.position, followSpeed * Time.deltaTime);
    // Speeds come from the change since last frame, e.g. moving 0.5 in x over 0.02 seconds gives
    // xSpeed 25; oldx and oldy start at 0.
    xSpeed = (transform.position.x - oldx) / Time.deltaTime;
    oldx = transform.position.x;

    ySpeed = (transform.position.y - oldy) / Time.deltaTime;
    oldy = transform.position.y;
    }
}
