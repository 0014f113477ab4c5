using UnityEngine;

/// <summary>
/// The daily prize as the backend sends it.
/// </summary>
public class PrizeObject
{
	public Texture2D Image;
	public string InfoText;
	public string Name;
}
