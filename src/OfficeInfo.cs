/// <summary>
/// Just an integer id paired with the integer exp_OfficeUp, with no methods.
/// </summary>
public class OfficeInfo 
{
	public int id;   
	public int exp_OfficeUp;  
}
