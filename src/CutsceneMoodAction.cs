using UnityEngine;

public class CutsceneMoodAction : CutsceneAction
{
}
