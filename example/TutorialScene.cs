using UnityEngine;

public static partial class Scenes
{
	/// <summary>The tutorial: its six stages, the dialog, and the stage and shop objects they use.</summary>
	static void TutorialScene()
	{
		Obj("Tutorial");
	}
}
