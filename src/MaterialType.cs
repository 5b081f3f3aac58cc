/// <summary>
/// Material kinds, with Unknown as the only value.
/// </summary>
public enum MaterialType
{
	Unknown
}
