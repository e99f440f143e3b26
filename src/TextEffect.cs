/*
 * Sets the text of the assigned 2D Toolkit text mesh.
 */
using UnityEngine;

public class TextEffect : MonoBehaviour {

	public tk2dTextMesh textMesh;

	public void UpdateText(string text)
	{
		textMesh.text = text;
	}

}
