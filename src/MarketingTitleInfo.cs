/// <summary>
/// Ten public fields; startTime, needTime and intervalTime are integers here, unlike the string
/// times in GeneralActivitiesInfo.
/// </summary>
public class MarketingTitleInfo 
{
	public int id;   
	public string name;   
	public int type;   
	public int order;   
	public string desc;   
	public int startTime;   
	public int needTime;   
	public int intervalTime;   
	public int iconId;   
	public int bgId;  
}
