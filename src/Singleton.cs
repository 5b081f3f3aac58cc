/// <summary>
/// One shared instance per type, made on first use. It is made here with new T(), in the game's
/// assembly, because CheckManager looks for the checks in the assembly that creates it.
/// </summary>
public class Singleton<T> where T : new()
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = new T();
			return instance;
		}
	}
}
