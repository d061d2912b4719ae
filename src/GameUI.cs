using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// HUD: coins, distance, boost bar, stunt combo text, game over, and left/right input direction.
/// </summary>
public class GameUI : MonoBehaviour
{

    /// <summary>
    /// 玩家按键方向    -1=左边  1=右侧 
    /// </summary>
    public int dir;

    /// <summary>
    /// 屏幕上的提交所有任务全体按钮
    /// </summary>
    public GameObject submitButton;



    /// <summary>
    /// 加速前进条
    /// </summary>
    public tk2dSprite boostBar;

    /// <summary>
    /// 背景加速前进条
    /// </summary>
    public tk2dSprite boostBarbg;


    /// <summary>
    /// 危险信号
    /// </summary>
    public GameObject danger;


    /// <summary>
    /// 文字表示机器人技巧数据
    /// </summary>
    public EasyFontTextMesh carStuntText;

    /// <summary>
    /// 满后开启使用加速特效
    /// </summary>
    public ParticleSystem BoostEffect;

    /// <summary>
    /// 机器人的显示杀戮技巧统计等 
    /// </summary>
    public CarKillInfoCtrl carkillCtrl;

    /// <summary>
    /// 表示硬币的个数
    /// </summary>
    public EasyFontTextMesh coinstxt;
    /// <summary>
    /// 表示距离的里数字 
    /// </summary>
    public EasyFontTextMesh distancetxt;
    /// <summary>
    /// gameover显示文字 
    /// </summary>
    public EasyFontTextMesh gameOvertxt;

    public CarChangeUI carChangeUi;

    public Transform ui;

    public tk2dSprite darkbg;

    public ShareCtrl sharectrl;

    public ZallalinItemShowCtrl rate;


    /// <summary>
    /// 表示玩家是否按住左侧
    /// </summary>
    bool left;
    /// <summary>
    /// 表识玩家是否按住右侧
    /// </summary>
    bool right;
    /// <summary>
    /// 计算前滚翻次数
    /// </summary>
    int frontFlip;

    /// <summary>
    /// 计算后滚翻次数
    /// </summary>
    int backFilp;

    /// <summary>
    /// 计算时间漂浮时间
    /// </summary>
    private int hangTime;


    void Start () {
        // Fades the stunt text out at start so it stays hidden until the first stunt.
        HOTween.To(carStuntText, 0.3f, new TweenParms().Prop("FontColorTop", new Color(1, 1, 1, 0)).Ease(EaseType.Linear));
        HOTween.To(carStuntText, 0.3f, new TweenParms().Prop("FontColorBottom", new Color(1, 1, 1, 0)).Ease(EaseType.Linear));
        HOTween.To(carStuntText, 0.3f, new TweenParms().Prop("OutlineColor", new Color(0, 0, 0, 0)).Ease(EaseType.Linear));
        SetBar(0);
    }

    /// <summary>
    /// 改变所有部件显示
    /// </summary>
    public void ShowChangeCar()
    {
        UITweenCtrl.SingTon().Show("ChangeCar");
    }
    /// <summary>
    /// 隐藏所有部件显示
    /// </summary>
    public void HideChangeCar() {
        UITweenCtrl.SingTon().Hide("ChangeCar");
        carChangeUi.sideR.nowPage = 0;
        carChangeUi.sideL.nowPage = 0;
    }

    /// <summary>
    /// 隐藏所有ui
    /// </summary>
    public void HideUI()
    {
        ui.localScale = Vector3.zero;
    }

    /// <summary>
    /// 显示所有ui
    /// </summary>
    public void ShowUI() {
        ui.localScale = Vector3.one;
    }

    /// <summary>
    /// 游戏结束面板显示
    /// </summary>
    public void ShowGamover(string txt,bool showmission=false)
    {
        ScreeDark();
        gameOvertxt.Text = txt;
        UITweenCtrl.SingTon().Show("gameover");
    }

    /// <summary>
    /// 面板上硬币数量设置 
    /// </summary>
    /// <param name="coin"></param>
    public void SetCoinTxt(int coin)
    {
        this.coinstxt.Text = "" + coin;
    }

    /// <summary>
    /// 面板上距离数值设定
    /// </summary>
    /// <param name="dis"></param>
    public void SetDistanceTxt(int dis)
    {
        this.distancetxt.Text = "" + dis + "m";
    }

    /// <summary>
    /// 屏幕黑屏显示
    /// </summary>
    public void ScreeDark()
    {
        UITweenCtrl.SingTon().Show("DarkBg");
    }

    /// <summary>
    /// 屏幕显示正常状态
    /// </summary>
    public void ScreeLight()
    {
        UITweenCtrl.SingTon().Hide("DarkBg");
    }

    /// <summary>
    /// 改变加速bar 
    /// </summary>
    public void SetBar(float value, float time = 0.5f, bool useAnimate = false)
    {
        if (value >= 1)
        {
            // At 1 or more the bar snaps into place with no tween, and a running one is stopped so
            // it cannot move it back. Its x offset is value times 1.28064, e.g. 0.5 gives 0.64032.
            HOTween.Kill(boostBar.transform);
            boostBarbg.transform.localPosition = new Vector3(value * 1.28064f, boostBar.transform.localPosition.y, boostBarbg.transform.localPosition.z);
            boostBar.transform.localPosition = new Vector3(value * 1.28064f, boostBar.transform.localPosition.y, boostBar.transform.localPosition.z);
        }
        else
        {
            boostBarbg.transform.localPosition = new Vector3(value * 1.28064f, boostBar.transform.localPosition.y, boostBarbg.transform.localPosition.z);
            // MoverOver runs at the end of the tween and stops the flashing color loop started
            // below.
            HOTween.To(boostBar.transform, time, new TweenParms().Prop("localPosition", new Vector3(value * 1.28064f, boostBar.transform.localPosition.y, boostBar.transform.localPosition.z)).Ease(EaseType.Linear).OnComplete(MoverOver));
            if (useAnimate)
            {
                BoostEffect.Play();
                // Loops(-1) repeats forever, so only HOTween.Kill in MoverOver ends it.
                HOTween.To(boostBar, 0.5f, new TweenParms().Prop("color", new Color(0f, 0.874f, 1f)).Ease(EaseType.EaseInOutSine).Loops(-1, LoopType.YoyoInverse));
            }
        }
    }

    /// <summary>
    /// 关闭Flash效果动画
    /// </summary>
    void MoverOver()
    {
        HOTween.Kill(boostBar);
        BoostEffect.Stop();
        boostBar.color = Color.white;
    }

    /// <summary>
    /// 刷新output上的记录字符 
    /// </summary>
    /// <param name="info"></param>
    public void AddKillInfo(string info)
    {
        carkillCtrl.AddKillInfo(info);
    }


    /// <summary>
    /// 增加滚一圈次数 
    /// </summary>
    public void AddFrontFlip()
    {
        frontFlip++;
        //显示滚一圈Text
        ShowText();
    }
    /// <summary>
    /// 增加倒翻次数 
    /// </summary>
    public void AddBackFlip()
    {
        backFilp++;
        ShowText();
    }

    /// <summary>
    /// 增加车辆滞空时间 
    /// </summary>
    public void AddHangTime()
    {
        hangTime++;
        ShowText();
    }

    /// <summary>
    /// 清空所有统计技巧依次开从0开始进行统计技巧 
    /// </summary>
    public void ClearTextInfo()
    {
        hangTime = 0;
        frontFlip = 0;
        backFilp = 0;
    }


    /// <summary>
    /// 尾行式显示时间
    /// </summary>
    void ShowText()
    {
        //播放显示文字时出现的声音 
        Main.Sington().Play2DSound("shutter");
        //杀掉动画过程
        HOTween.Kill(carStuntText);
        // Each new stunt restarts the 0.8 second display, so combos keep the text visible.
        CancelInvoke("ShowOver");
        carStuntText.FontColorTop = new Color(1, 1, 1, 1);
        carStuntText.FontColorBottom = new Color(1, 1, 1, 1);
        carStuntText.OutlineColor = new Color(0, 0, 0, 1);
        string TextString = "";
        // Builds text like "Frontflip(x2)+HangTime". A count of 1 has no suffix and zero counts
        // are left out.
        if (frontFlip > 0)
        {
            if (frontFlip == 1)
            {
                TextString += "Frontflip";
            }
            else
            {
                TextString += "Frontflip" + "(x" + frontFlip + ")";
            }
        }
        if (backFilp > 0)
        {
            if (TextString != "")
            {
                TextString += "+";
            }
            if (backFilp == 1)
            {
                TextString += "Backfilp";
            }
            else
            {
                TextString += "Backfilp" + "(x" + backFilp + ")";
            }
        }
        if (hangTime > 0)
        {
            if (TextString != "")
            {
                TextString += "+";
            }
            if (hangTime == 1)
            {
                TextString += "HangTime";
            }
            else
            {
                TextString += "HangTime" + "(x" + hangTime + ")";
            }
        }
        carStuntText.Text = TextString;
        Invoke("ShowOver", 0.8f);
    }

    /// <summary>
    /// 显示完毕一句话后播放消失动画
    /// </summary>
    void ShowOver()
    {
        HOTween.To(carStuntText, 0.3f, new TweenParms().Prop("FontColorTop", new Color(1, 1, 1, 0)).Ease(EaseType.Linear));
        HOTween.To(carStuntText, 0.3f, new TweenParms().Prop("FontColorBottom", new Color(1, 1, 1, 0)).Ease(EaseType.Linear));
        HOTween.To(carStuntText, 0.3f, new TweenParms().Prop("OutlineColor", new Color(0, 0, 0, 0)).Ease(EaseType.Linear));
    }


    /// <summary>
    /// 车辆控制方向 Update
    /// </summary>
    void Update()
    {
        // If both sides are held, dir keeps its last value.
        if (left && !right)
        {
            dir = -1;
        }
        if (!left && right)
        {
            dir = 1;
        }
        if (!left && !right)
        {
            dir = 0;
        }

    }

    /// <summary>
    /// 控制左边按钮按下 
    /// </summary>
    void OnLeftDown()
    {
        left = true;
        // Set right away so input takes effect before the next Update.
        dir = -1;

    }


    /// <summary>
    /// 控制右边按钮按下 
    /// </summary>
    void OnRightDown()
    {
        right = true;
        dir = 1;
    }

    /// <summary>
    /// 控制左边按钮松开 
    /// </summary>
    void OnLeftUp()
    {
        left = false;
    }
    
    /// <summary>
    /// 控制右边按钮松开 
    /// </summary>
    void OnRightUp()
    {
        right = false;
    }
}
