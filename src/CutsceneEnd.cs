/// <summary>
/// A parameterless callback type for the end of a cutscene.
/// </summary>
public delegate void CutsceneEnd();
