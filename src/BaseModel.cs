/// <summary>
/// Serializable base type whose only field is an integer Id.
/// </summary>
[System.Serializable]
public class BaseModel {
	public int Id;
}
