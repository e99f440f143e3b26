/*
 * Fills one stat row. The key text comes from data.ToString() and the value text from data.value.
 * The value is coloured green or black according to showGreen, and showBg toggles the background.
 * Call Show after these fields are set.
 */
using UnityEngine;
using Model;

/// <summary>
/// Detail status bar of detail panel.
/// </summary>
public class DetailStatusBar : MonoBehaviour {

	/// Property of language script.
	public Property data;
	
	/// 配置背景图是否显示
	public bool showBg;

	/// Whether to show green property.
	public bool showGreen;

	/// Bg sprite.
	public GameObject bg;

	/// Key and value mark.
	public TextMesh key;
	public TextMesh value;

	/// Green color.
	public Color green;
	
	/// Show Status.
	public void Show () {
		key.text = data.ToString();
		value.text = data.value.ToString();
		value.color = showGreen ? green : Color.black;
		bg.SetActive(showBg);
	}
}
