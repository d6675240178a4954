using UnityEngine.UI;

/// <summary>
/// A hero cell chosen on the dismantle screen (EB_HeroDesChoose): its button and data.
/// </summary>
public class HeroDestroySelectArgs
{
	public Button btn;
	public cellDataArgs cellArgs;
}
