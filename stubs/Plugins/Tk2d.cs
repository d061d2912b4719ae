// Stand-in for the 2D Toolkit plug-in: tk2dSprite and tk2dTextMesh hold their values (nothing is
// drawn); tk2dUIItem and tk2dButton raise their events and send the message they are wired to, as
// tk2d does, when the host simulates a finger on them (SimulateDown, SimulateRelease, SimulateClick).
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    [SerializeField] Color _color = Color.white;
    /// <summary>The name of the sprite shown, from the sprite collection.</summary>
    public string spriteName = "";

    public Color color { get { return _color; } set { _color = value; } }

    public bool SetSprite(string newSpriteName)
    {
        spriteName = newSpriteName;
        return true;
    }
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

    public event Action OnDown;
    public event Action OnRelease;
    public event Action OnClick;
    public event Action<tk2dUIItem> OnDownUIItem;
    public event Action<tk2dUIItem> OnReleaseUIItem;
    public event Action<tk2dUIItem> OnClickUIItem;

    public bool IsPressed { get; private set; }

    /// <summary>The finger pressing the item: it follows the mouse or touch position.</summary>
    public tk2dUITouch Touch
    {
        get { Vector3 p = Input.mousePosition; return new tk2dUITouch { position = new Vector2(p.x, p.y) }; }
    }

    public void SimulateDown()
    {
        IsPressed = true;
        if (OnDown != null) OnDown();
        if (OnDownUIItem != null) OnDownUIItem(this);
        Send(SendMessageOnDownMethodName);
    }

    /// <summary>The finger lifts off the item: a click, then the release.</summary>
    public void SimulateRelease()
    {
        if (!IsPressed) return;
        IsPressed = false;
        if (OnClick != null) OnClick();
        if (OnClickUIItem != null) OnClickUIItem(this);
        Send(SendMessageOnClickMethodName);
        if (OnRelease != null) OnRelease();
        if (OnReleaseUIItem != null) OnReleaseUIItem(this);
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
    public GameObject targetObject;
    public string messageName = "";

    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;
    public event ButtonHandlerDelegate ButtonPressedEvent;

    bool pressed;

    public void SimulateDown()
    {
        pressed = true;
        if (ButtonDownEvent != null) ButtonDownEvent(this);
    }

    /// <summary>The finger lifts off the button: the press event, then the wired message.</summary>
    public void SimulateRelease()
    {
        if (!pressed) return;
        pressed = false;
        if (ButtonUpEvent != null) ButtonUpEvent(this);
        if (ButtonPressedEvent != null) ButtonPressedEvent(this);
        if (targetObject != null && !string.IsNullOrEmpty(messageName)) targetObject.SendMessage(messageName);
    }

    public void SimulateClick()
    {
        SimulateDown();
        SimulateRelease();
    }
}
