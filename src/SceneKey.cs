/// <summary>
/// Build indexes of the scenes: 0 start, 1 town, 3 map, 4 the empty scene between loads.
/// </summary>
public enum SceneKey
{
	UIMap = 3
}
