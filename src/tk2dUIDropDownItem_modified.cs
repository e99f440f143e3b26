/*
 * A dropdown row with a text label, a height and a hover button. It turns clicks on its uiItem
 * into OnItemSelected, passing itself so the dropdown knows which row was picked.
 */
using UnityEngine;

/// <summary>
/// UI Dropdown item, used by <see cref="tk2dUIDropDown"/>.
/// </summary>
[AddComponentMenu("2D Toolkit/UI/tk2dUIDropDownItem")]
public class tk2dUIDropDownItem_modified : tk2dUIBaseItemControl 
{
    /// <summary>
    /// Text object for the item.
    /// </summary>
    public TextMesh label;

    public float height;

    public tk2dUIUpDownHoverButton_modified upDownHoverBtn;

    // keep track of the assigned index
    int index;

    /// <summary>
    /// Index assigned to this item.
    /// Internal use.
    /// </summary>
    public int Index { 
        get { return index; }
        set { index = value; }
    }

    /// <summary>
    /// Item text
    /// </summary>
    public string LabelText
    {
        // Reads and writes label.text directly, so label must be assigned.
        get { return label.text; }
        set { label.text = value; }
    }

    /// <summary>
    /// This gets fired when the item is selected.
    /// </summary>
    public event System.Action<tk2dUIDropDownItem_modified> OnItemSelected;

    /// <summary>
    /// The click handler is attached only while the row is enabled. A missing uiItem is skipped.
    /// </summary>
    void OnEnable()
    {
        if (uiItem) uiItem.OnClick += ItemSelected;
    }

    void OnDisable()
    {
        if (uiItem) uiItem.OnClick -= ItemSelected;
    }

    private void ItemSelected() {
        // With no subscribers, the click is ignored.
        if (OnItemSelected != null) OnItemSelected(this);
    }
}
