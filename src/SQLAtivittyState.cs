/// <summary>
/// The state of one activity reward, a row of the AtivittyState or SevenActivityState table.
/// </summary>
public class SQLAtivittyState
{
	public int ID;
	public int state;
}
