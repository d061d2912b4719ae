// Stand-in for the Easy Font text plug-in: EasyFontTextMesh holds its text, size and colours
// (nothing is drawn; the host reads Text to show it).
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    [SerializeField] string _text = "";
    [SerializeField] float _size = 16;
    [SerializeField] Color _fontColorTop = Color.white;
    [SerializeField] Color _fontColorBottom = Color.white;
    [SerializeField] Color _outlineColor = Color.black;

    public string Text { get { return _text; } set { _text = value; } }
    public float Size { get { return _size; } set { _size = value; } }
    public Color FontColorTop { get { return _fontColorTop; } set { _fontColorTop = value; } }
    public Color FontColorBottom { get { return _fontColorBottom; } set { _fontColorBottom = value; } }
    public Color OutlineColor { get { return _outlineColor; } set { _outlineColor = value; } }
}
