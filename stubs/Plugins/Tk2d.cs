// Stand-in for the 2D Toolkit plug-in: tk2dSprite and tk2dTextMesh hold their values (nothing is
// drawn); tk2dUIItem raises its events and sends the messages it is wired to, and tk2dButton raises
// its press event, as tk2d does, when the host simulates a finger on them (SimulateDown,
// SimulateRelease, SimulateClick).
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    [SerializeField] Color _color = Color.white;

    public Color color { get { return _color; } set { _color = value; } }

    /// <summary>Shows another sprite of the collection; nothing is drawn here.</summary>
    public bool SetSprite(string newSpriteName) { return true; }
}

public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";
    [SerializeField] Color _color = Color.white;
    [SerializeField] TextAnchor _anchor = TextAnchor.LowerLeft;

    public string text { get { return _text; } set { _text = value; } }
    public Color color { get { return _color; } set { _color = value; } }
    public TextAnchor anchor { get { return _anchor; } set { _anchor = value; } }

    /// <summary>Builds the mesh from the text at once; here the text is already what is shown.</summary>
    public void Commit() { }
}

/// <summary>The finger on a tk2dUIItem.</summary>
public struct tk2dUITouch
{
    public Vector2 position;
}

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnDownMethodName = "";
    public string SendMessageOnReleaseMethodName = "";
    public string SendMessageOnClickMethodName = "";

    public event Action OnClick;
    public event Action<tk2dUIItem> OnClickUIItem;

    bool pressed;

    /// <summary>The finger pressing the item: it follows the mouse or touch position.</summary>
    public tk2dUITouch Touch
    {
        get { Vector3 p = Input.mousePosition; return new tk2dUITouch { position = new Vector2(p.x, p.y) }; }
    }

    public void SimulateDown()
    {
        pressed = true;
        Send(SendMessageOnDownMethodName);
    }

    /// <summary>The finger lifts off the item: a click, then the release.</summary>
    public void SimulateRelease()
    {
        if (!pressed) return;
        pressed = false;
        if (OnClick != null) OnClick();
        if (OnClickUIItem != null) OnClickUIItem(this);
        Send(SendMessageOnClickMethodName);
        Send(SendMessageOnReleaseMethodName);
    }

    public void SimulateClick()
    {
        SimulateDown();
        SimulateRelease();
    }

    void Send(string methodName)
    {
        if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName)) sendMessageTarget.SendMessage(methodName);
    }
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonPressedEvent;

    /// <summary>A finger down and up on the button: its press event.</summary>
    public void SimulateClick()
    {
        if (ButtonPressedEvent != null) ButtonPressedEvent(this);
    }
}
