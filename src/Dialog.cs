/*
 * Shows a single modal dialog from the Resources prefab "Dialog" at the tk2dCamera, with either
 * Yes and No buttons or a lone OK button. The static AddInfo methods destroy any dialog still
 * open, fill in the text and callbacks and choose the buttons; Start then plays the pop-in and
 * hooks the buttons. Pressing a button calls a method by name on the target GameObject through
 * SendMessage and destroys the dialog.
 */
using Holoville.HOTween;
using UnityEngine;

public class Dialog : MonoBehaviour
{
    /// <summary>
    /// The dialog now shown; once its GameObject is destroyed Unity's null check treats it as null,
    /// so the next call skips the destroy.
    /// </summary>
    private static Dialog sington;

    public EasyFontTextMesh info;

    public Transform body;

    public GameObject messTarget;
    public string messFunction;

    public string noFunction;

    public tk2dButton yes;
    public tk2dButton no;
    public tk2dButton ok;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        this.body.localScale = new Vector3(0, 0, 0);
        // Scales the body from 0 to 1 in half a second; the time-scale-independent update lets it
        // animate even while Time.timeScale is 0.
        HOTween.To(this.body, 0.5f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutExpo).UpdateType(UpdateType.TimeScaleIndependentUpdate));
        yes.ButtonPressedEvent += OnYes;
        no.ButtonPressedEvent += OnNo;
        // OK shares the No handler, so a tip dialog also calls noFunction when one is given.
        ok.ButtonPressedEvent += OnNo;
    }

    /// <summary>
    /// Ons the yes.
    /// </summary>
    /// <param name="evt">Evt.</param>
    private void OnYes(tk2dButton evt)
    {
        messTarget.SendMessage(messFunction);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Ons the no.
    /// </summary>
    /// <param name="evt">Evt.</param>
    private void OnNo(tk2dButton evt)
    {
        // The default nofunction of "" means no callback, and the dialog just closes.
        if (noFunction != string.Empty)
        {
            messTarget.SendMessage(noFunction);
        }
        Destroy(this.gameObject);
    }

    public static void AddCenterInfo(GameObject target, string info, string yesFunction = "", float txtsize = 0.38f, bool isTip = false, string nofunction = "")
    {
        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
        sington = ((GameObject)GameObject.Instantiate(Resources.Load("Dialog"))).GetComponent<Dialog>();
        var pos = GameObject.Find("tk2dCamera").transform.position;
        pos.z++;
        sington.transform.position = pos;
        sington.info.Text = info;

        // Unlike AddInfo, recentres the body inside the dialog root; otherwise the two methods set
        // the dialog up the same way.
        sington.body.transform.localPosition = Vector3.zero;
        sington.info.Size = txtsize;
        sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;
        if (isTip)
        {
            // Buttons are hidden by scaling to zero rather than deactivating; a tip shows only OK,
            // a question shows only Yes and No.
            sington.ok.transform.localScale = new Vector3(1, 1, 1);
            sington.yes.transform.localScale = new Vector3(0, 0, 0);
            sington.no.transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            sington.ok.transform.localScale = new Vector3(0, 0, 0);
            sington.yes.transform.localScale = new Vector3(1, 1, 1);
            sington.no.transform.localScale = new Vector3(1, 1, 1);

        }
    }

    public static void AddInfo(GameObject target, string info, string yesFunction = "", float txtsize = 0.38f, bool isTip = false, string nofunction = "")
    {
        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
        sington = ((GameObject)GameObject.Instantiate(Resources.Load("Dialog"))).GetComponent<Dialog>();
        var pos = GameObject.Find("tk2dCamera").transform.position;
        pos.z++;
        sington.transform.position = pos;
        sington.info.Text = info;
        sington.info.Size = txtsize;
        sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;

        if (isTip)
        {
            sington.ok.transform.localScale = new Vector3(1, 1, 1);
            sington.yes.transform.localScale = new Vector3(0, 0, 0);
            sington.no.transform.localScale = new Vector3(0, 0, 0);
        }
        else
        {
            sington.ok.transform.localScale = new Vector3(0, 0, 0);
            sington.yes.transform.localScale = new Vector3(1, 1, 1);
            sington.no.transform.localScale = new Vector3(1, 1, 1);

        }
    }

}
