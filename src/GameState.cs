/// <summary>
/// The state the Game component shows in the inspector; no state is set yet.
/// </summary>
public enum GameState
{
}
