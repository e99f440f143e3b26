/*
 * One team formation as the scene lists it: its name and what it does.
 */
[System.Serializable]
public class TeamFormationInfo
{
	public string name;
	public string description;
}
