/// <summary>
/// Two severity levels: error and warning.
/// </summary>
public enum ErrorLevel
{
	Error,
	Warning
}
