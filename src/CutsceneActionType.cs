/// <summary>
/// The kinds of cutscene action, reported through each action's Type property.
/// </summary>
public enum CutsceneActionType
{
	CameraAnim,
	Animation,
	Text,
	ConversationText,
	LaunchParticle,
	LipSync,
	PlaySound,
	MoodChange,
	Event
}
