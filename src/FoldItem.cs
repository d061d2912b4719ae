using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A drop-down with its current option in valueText. Each click steps to the next option
/// (wrapping round) and raises onValueChanged, which the scene wires to the handler that reads
/// Value.
/// </summary>
public class FoldItem : MonoBehaviour, IPointerClickHandler
{
	public Text valueText;
	public UnityEvent onValueChanged = new UnityEvent();

	List<string> options = new List<string>();
	int index;

	public string Value
	{
		get { return index < options.Count ? options[index] : string.Empty; }
	}

	/// <summary>
	/// A current value not among the options selects the first one.
	/// </summary>
	public void Init(List<string> options, string current)
	{
		this.options = options;
		index = Mathf.Max(0, options.IndexOf(current));
		Fresh();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (options.Count == 0)
		{
			return;
		}
		index = (index + 1) % options.Count;
		Fresh();
		onValueChanged.Invoke();
	}

	void Fresh()
	{
		if (valueText != null)
		{
			valueText.text = Value;
		}
	}
}
