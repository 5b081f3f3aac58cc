/// <summary>
/// A parameterless callback type for the start of a cutscene.
/// </summary>
public delegate void CutsceneStart();
