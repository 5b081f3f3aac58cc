/// <summary>
/// The kinds of cutscene track; a group's first track's kind classifies the group.
/// </summary>
public enum CutsceneTrackType
{
	Camera,
	Text,
	Sound,
	Event,
	QTE
}
