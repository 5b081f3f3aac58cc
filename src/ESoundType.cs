/// <summary>
/// Sound categories, with FX as the only value.
/// </summary>
public enum ESoundType
{
	FX
}
