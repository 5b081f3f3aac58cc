/// <summary>
/// The states of a cutscene, including the two tap-tap QTE outcomes.
/// </summary>
public enum CutsceneState
{
	Stopped,
	Playing,
	Paused,
	Qte,
	TapOK,
	TapWrong
}
