// A mouth pose: the animation state FacialSystem fades in and the weight it fades to.
public class Viseme
{
	public string clip;
	public float weight;
}
