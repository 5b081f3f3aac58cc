public class Viseme
{
	public string clip;
	public float weight;
}
