/// <summary>
/// A parameterless callback type for pausing a cutscene.
/// </summary>
public delegate void CutscenePause();
