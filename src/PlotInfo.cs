/// <summary>
/// Four public fields, with id, SerialNumber and Victory as integers plus the Dialogue string.
/// </summary>
public class PlotInfo 
{
	public int id;   
	public string Dialogue;   
	public int SerialNumber;   
	public int Victory;  
}
