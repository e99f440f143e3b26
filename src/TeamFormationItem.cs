/*
 * One row of the formation list: the formation's name and description.
 */
using UnityEngine;

public class TeamFormationItem : MonoBehaviour
{
	public TeamFormationInfo info;
	public TextMesh tm_name;
	public TextMesh tm_description;

	public void Show()
	{
		tm_name.text = Language.GetString(info.name);
		tm_description.text = Language.GetString(info.description);
	}
}
