using UnityEngine.SceneManagement;

/// <summary>
/// A scene change: the scene's build index, how it loads, and the loading progress reached so far.
/// </summary>
public class SceneArgs
{
	public int SceneIndex;
	public LoadSceneMode load;
	public int displayProgress;
}
